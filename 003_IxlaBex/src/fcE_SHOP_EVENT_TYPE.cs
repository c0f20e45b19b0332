/// <summary>
/// Kind of a shop event (ShopEventInfo.event_type); only values between NONE and SHOP_EVENT_MAX are
/// valid.
/// </summary>
public enum fcE_SHOP_EVENT_TYPE
{
	NONE,
	SHOP_EVENT_NO_LIMIT_BIT,
	SHOP_EVENT_LIMIT_BIT,
	SHOP_EVENT_MAX,
}
