/*
 * Holds one shop item row: name, category and type, two parameters, cash and honor prices, display
 * order, term, purchase limits, a daily reset type, a cost setting, an icon and a description.
 * Load reads the base columns and then each column in a fixed order. It returns Fail at the first
 * column it cannot read. The category and type arrive as text and are turned into enums.
 */
using UnityEngine;
using System;

public class fcDataInfoShopItem : fcDataInfoBase
{
	/// <summary>
	/// Count is the unset value. Load logs an error if the category is still Count after
	/// conversion.
	/// </summary>
	public fcE_SHOPITEM_CATEGORY	m_eShopItemCategory	= fcE_SHOPITEM_CATEGORY.Count;
	public fcE_SHOPITEM_TYPE		m_eShopItemType		= fcE_SHOPITEM_TYPE.Count;

	public int						m_iParam1			= 0;
	public int						m_iParam2			= 0;

	public int						m_iCash				= 0;
	public int						m_iHonor			= 0;
	public int						m_iOrder			= 0;
	public int						m_iTerm				= 0;
	public int						m_iFreeBuyCount		= 0;
	public int						m_iDailyBuyCount	= 0;

	public int						m_iResetDailyCountType= 0;

	public int						m_iUseOtherTypeCostData	= 0;

	public string					m_strIcon			= string.Empty;
	public string					m_strDesc			= string.Empty;
	
	public fcDataInfoShopItem()
	{

	}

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

		// The buffer is cleared before the second read because it still holds the category text.
		strTemp = string.Empty;
		if(!dataSheet.GetData("Type", ref strTemp))
			return fcE_DATA_LOAD_RESULT.Fail;

		m_eShopItemType = fcDataType.GetShopItemType(strTemp);

		// A Count category is only logged, with the item name, and loading goes on to the
		// remaining columns.
		if(m_eShopItemCategory == fcE_SHOPITEM_CATEGORY.Count)
			fcDebug.LogError("Error ShoptItem Category : " + m_strName, "None");
		
		// The two parameters are read as plain integers. Their meaning depends on the item type
		// and is not checked here.
		if(!dataSheet.GetData("Param1",	ref m_iParam1))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Param2",	ref m_iParam2))
			return fcE_DATA_LOAD_RESULT.Fail;
		
		if(!dataSheet.GetData("Order",	ref m_iOrder))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Cash",	ref m_iCash))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Honor",	ref m_iHonor))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Term", ref m_iTerm))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("FreeBuyCount", ref m_iFreeBuyCount))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("DailyBuyCount", ref m_iDailyBuyCount))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("ResetDailyCountType", ref m_iResetDailyCountType))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("UseOtherTypeCostData", ref m_iUseOtherTypeCostData))
			return fcE_DATA_LOAD_RESULT.Fail;
		
		// The icon and description are read last, so a row missing only these still fails after
		// all the numeric fields have been filled.
		if(!dataSheet.GetData("Icon", ref m_strIcon))
			return fcE_DATA_LOAD_RESULT.Fail;

		if(!dataSheet.GetData("Desc", ref m_strDesc))
			return fcE_DATA_LOAD_RESULT.Fail;

		return fcE_DATA_LOAD_RESULT.Ok;
	}
}
