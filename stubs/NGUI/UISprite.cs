// Stand-in for NGUI's UISprite: a widget that shows one sprite of an atlas. It keeps the sprite
// name and atlas; a sprite with no atlas set answers a blank atlas (the unwritten art's).
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas
	{
		get { if (mAtlas == null) mAtlas = UIAtlas.Blank; return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? ""; }
	}
}
