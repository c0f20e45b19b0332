/// <summary>
/// Hero upgrade levels (fcCharacterObject.p_iUpgradeLevel); 5 is the highest.
/// </summary>
public enum fcE_HERO_UPGRADE
{
	Max = 5,
}
