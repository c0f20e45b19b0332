/// <summary>
/// Bit positions of the shop flags in fcPlayerInfo.p_iUINotify (fcE_NOTIFYUI.Shop_Hero is 1 &lt;&lt; 9, ...).
/// </summary>
public enum fcE_UINotify
{
	firstOpenHeroShop = 9,
	firstOpenEquipmentShop = 10,
	firstOpenCaratShop = 11,
	firstOpenSourceShop = 13,
	enableTodayBuyFreeEtcShop = 14,
}
