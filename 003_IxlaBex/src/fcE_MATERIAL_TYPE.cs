/// <summary>
/// Index of a material in fcPlayerBaseData.m_iMaterial, in the order of
/// fcGAME_TYPE.GetAwakeningResourceName (1 HardniumDark ... 6 TranscendStone).
/// </summary>
public enum fcE_MATERIAL_TYPE
{
	HARDNIUM_DARK = 1,
	HARDNIUM_GREEN = 2,
	DARK_COIN = 3,
	D_COIN = DARK_COIN,
	STRONG = 4,
	UNKNOWN = 5,
	TRANSCEND = 6,
}
