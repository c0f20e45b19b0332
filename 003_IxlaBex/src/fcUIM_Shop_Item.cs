/*
 * Shared display record for shop entries, consumed by the shop UI. fcUIM_Shop_Item fills it from
 * fcDataInfoShopItem, copying fields one to one, so the current and original prices start equal.
 * m_iDiscount is left at its default of 0.
 */
using UnityEngine;

public class fcUIM_Shop_ItemInfo
{
  public int m_iKey;

  //현재 구매가
  public int m_iPrice;
  public int m_iHonor;

  //원래 구매가
  public int m_iOrginalPrice;
  public int m_iOrginalHonor;

  public bool m_bCash;

  public int m_iDiscount;

  public int m_iParam;
  public int m_iParam2;

  public int m_iBuyTimeTerm;

  public int m_iFreeBuyCountMax;
  public int m_iDailyBuyCountMax;

  public bool m_bResetDailyCount;
  public bool m_bUseOtherTypeCostData;

  public string m_strName = string.Empty;
  public string m_strDesc = string.Empty;
  public string m_strSprName = string.Empty;
  public string m_strPrice = string.Empty;

  public fcE_SHOPITEM_TYPE m_eType;
  public fcE_Carat_Event_Type m_eCaratEventType;

  public fcE_SHOPITEM_CATEGORY m_eShopPart;

}


public class fcUIM_Shop_Item : fcUIM_Shop_ItemInfo
{

  public fcDataInfoShopItem m_ItemData;

  public fcUIM_Shop_Item(fcDataInfoShopItem itemData)
  {
    m_ItemData = itemData;

    m_eType = itemData.m_eShopItemType;

    m_iPrice = itemData.m_iCash;
    m_iHonor = itemData.m_iHonor;

    // The original price and honor copy the same data as the current ones, so they only differ if
    // other code changes the current values.
    m_iOrginalPrice = itemData.m_iCash;
    m_iOrginalHonor = itemData.m_iHonor;

    m_strName = itemData.m_strName;
    m_strDesc = itemData.m_strDesc;

    m_strSprName = itemData.m_strIcon;

    m_iKey = itemData.m_iKey;

    m_iParam = itemData.m_iParam1;

    m_iParam2 = itemData.m_iParam2;

    m_iBuyTimeTerm = itemData.m_iTerm;

    m_iFreeBuyCountMax = itemData.m_iFreeBuyCount;

    m_iDailyBuyCountMax = itemData.m_iDailyBuyCount;

    // Only a data value of 1 gives true. A value of 0, 2 or anything else gives false.
    m_bResetDailyCount = (itemData.m_iResetDailyCountType == 1 ? true : false);

    // The same rule applies here: only 1 means true.
    m_bUseOtherTypeCostData = (itemData.m_iUseOtherTypeCostData == 1 ? true : false);

    m_eShopPart = itemData.m_eShopItemCategory ;

  }
}
