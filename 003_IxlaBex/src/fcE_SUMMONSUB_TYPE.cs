/// <summary>
/// Shop parts as fcMainSceneObject names them (fcE_SHOPITEM_CATEGORY); heroes are summoned in the
/// hero shop.
/// </summary>
public enum fcE_SUMMONSUB_TYPE
{
	Summon = (int)fcE_SHOPITEM_CATEGORY.Hero,
}
