// Stand-in for NGUI's UIAtlas: a sprite atlas. Without art it holds no sprite data: the list is
// empty and GetSprite answers null for a name it does not hold.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public List<UISpriteData> spriteList { get { return mSprites; } set { mSprites = value ?? new List<UISpriteData>(); } }

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
			if (mSprites[i] != null && mSprites[i].name == name) return mSprites[i];
		return null;
	}

	static UIAtlas s_blank;

	// The atlas a sprite answers when none was set (it stands for the unwritten prefab's atlas).
	internal static UIAtlas Blank
	{
		get
		{
			if (s_blank == null)
			{
				GameObject go = new GameObject("Blank Atlas");
				Object.DontDestroyOnLoad(go);
				s_blank = go.AddComponent<UIAtlas>();
			}
			return s_blank;
		}
	}
}
