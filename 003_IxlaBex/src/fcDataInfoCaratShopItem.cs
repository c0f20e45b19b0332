using UnityEngine;

/// <summary>
/// One carat (real money) shop product. The name is the store product id; the key minus one is
/// the product type sent to the server.
/// </summary>
public class fcDataInfoCaratShopItem : fcDataInfoBase
{
	public fcE_SHOPITEM_CATEGORY	m_eShopItemCategory	= fcE_SHOPITEM_CATEGORY.Carat;
	public fcE_Carat_Event_Type		m_eCaratEventType	= fcE_Carat_Event_Type.None;
	public int						m_iCaratCount		= 0;
	public int						m_iOrder			= 0;
	public int						m_iParam1			= 0;
	public string					m_strIcon			= string.Empty;
	public string					m_strDesc			= string.Empty;

	private string					_strPrice			= string.Empty;
	private string					_strCashIcon		= string.Empty;

	public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
	{
		fcE_DATA_LOAD_RESULT eResult = base.Load(dataSheet);
		if(eResult != fcE_DATA_LOAD_RESULT.Ok)
			return eResult;

		if(!dataSheet.GetData("Name", ref m_strName))
			return fcE_DATA_LOAD_RESULT.Fail;

		string strTemp = string.Empty;
		if(!dataSheet.GetData("Category", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eShopItemCategory = fcDataType.GetShopItemCategory(strTemp);

		if(!dataSheet.GetData("EventType", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;
		m_eCaratEventType = fcDataType.GetCaratEventType(strTemp);

		if(!dataSheet.GetData("CaratCount", ref m_iCaratCount))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Order", ref m_iOrder))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Param1", ref m_iParam1))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Price", ref _strPrice))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("CashIcon", ref _strCashIcon))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Icon", ref m_strIcon))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Desc", ref m_strDesc))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}

	/// <summary>
	/// Package products are kept by their buy step (Param1); the bonus hero product is kept alone.
	/// Both setters ignore other event types.
	/// </summary>
	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.SetPackageShopItem(m_iParam1, this);
		fcSingleton<fcDataManager>.Instance.SetBonusHeroShopItem(this);
		return true;
	}

	public string GetCaratShopItemPrice()
	{
		return _strPrice;
	}

	public string GetCaratshopItemCashIcon()
	{
		return _strCashIcon;
	}
}
