// Stand-in for NGUI's UIButton: a button's enabled state and the sprite names it shows. It keeps
// them; isEnabled also switches a collider already on the button, and normalSprite is shown by a
// sprite already on the button.
using UnityEngine;

public class UIButton : UIButtonColor
{
	[SerializeField] bool mIsEnabled = true;
	[SerializeField] string mNormalSprite;
	[SerializeField] string mHoverSprite;

	public bool isEnabled
	{
		get { return mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider col = NGUITools.Peek<Collider>(gameObject);
			if (col != null) col.enabled = value;
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sp = NGUITools.Peek<UISprite>(tweenTarget != null ? tweenTarget : gameObject);
			if (sp != null) sp.spriteName = value;
		}
	}

	public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; } }
}
