/// <summary>
/// Hero screen parts as fcMainSceneObject names them (fcE_HERO_PART); the upgrade opens from the
/// hero list.
/// </summary>
public enum fcE_HEROUI_SUBSTATE
{
	HeroUpgrade = (int)fcE_HERO_PART.List,
}
