// Stand-in for NGUI's UIFont: a font a label uses (a bitmap font, or a dynamic font, or a
// replacement font). Without font files the bitmap font is the stand-in BMFont.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	[SerializeField] BMFont mFont = new BMFont();
	[SerializeField] Font mDynamicFont;
	[SerializeField] UIFont mReplacement;

	public BMFont bmFont
	{
		get { return mReplacement != null ? mReplacement.bmFont : mFont; }
		set { mFont = value; }
	}

	public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }

	public UIFont replacement
	{
		get { return mReplacement; }
		set { mReplacement = (value == this) ? null : value; }
	}

	static UIFont s_default;

	// The font a label answers when none was set (it stands for the unwritten prefab's font).
	internal static UIFont Default
	{
		get
		{
			if (s_default == null)
			{
				GameObject go = new GameObject("Default Font");
				Object.DontDestroyOnLoad(go);
				s_default = go.AddComponent<UIFont>();
			}
			return s_default;
		}
	}
}
