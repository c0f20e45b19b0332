/*
 * Display record for one carat product, copied from fcDataInfoCaratShopItem in the constructor. It
 * is always marked as cash and has a buy time term of 0.
 */
using UnityEngine;

public class fcUIM_Shop_Carat : fcUIM_Shop_ItemInfo
{

  public fcDataInfoCaratShopItem m_ItemData;

  public bool m_bPurfchasable = true;

  public fcUIM_Shop_Carat(fcDataInfoCaratShopItem itemData)
  {
    m_ItemData = itemData;

    m_iKey = m_ItemData.m_iKey;

    // The count is joined directly to the localized "Carat" text, for example 100 followed by that
    // text.
    m_strName = m_ItemData.m_iCaratCount.ToString() + fcGameText.Instance.GetText("Carat");
    m_strDesc = fcGameText.Instance.GetText("Shop_Item_Carat_Desc");
    m_strDesc = m_strDesc.Replace("{value}", m_ItemData.m_iCaratCount.ToString());


    // The data's own description is appended on a new line only when it is non-empty.
    if(m_ItemData.m_strDesc.Length > 0)
    {
      m_strDesc += "\n";
      m_strDesc += m_ItemData.m_strDesc;
    }

    m_strSprName = itemData.m_strIcon;

    m_bCash = true;

    m_eCaratEventType = m_ItemData.m_eCaratEventType;

    m_eShopPart = itemData.m_eShopItemCategory ;

    m_iParam = itemData.m_iParam1;

    m_iBuyTimeTerm = 0;

  }
}
