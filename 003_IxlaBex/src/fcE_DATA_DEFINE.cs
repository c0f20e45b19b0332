/// <summary>
/// Indices into fcDataManager.m_DataList, which follow fcE_DATAINFO_TYPE.
/// </summary>
public enum fcE_DATA_DEFINE
{
	_10_SHOP_ITEM = (int)fcE_DATAINFO_TYPE.ShopItem,
	_11_SHOP_ITEM_CARAT = (int)fcE_DATAINFO_TYPE.CaratShopItem,
}
