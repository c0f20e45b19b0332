// Stand-in for NGUI's UISpriteData: one sprite's entry in an atlas (its name).
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
}
