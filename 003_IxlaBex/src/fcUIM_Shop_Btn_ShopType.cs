/*
 * Category tab: a click switches the shop to this button's category and plays the sound. Clicking
 * the category already shown does nothing, not even the sound.
 */
using UnityEngine;

public class fcUIM_Shop_Btn_ShopType : MonoBehaviour
{
  public fcE_SHOPITEM_CATEGORY m_eType ;

  void OnClick()
  {
    if(fcUIManager.m_ShopUI.p_ePart == m_eType)
      return;

    fcUIManager.m_ShopUI.ChangeBuyType(m_eType);

    fcSoundManager.Instance.PlaySound("ButtonSound");
  }
}
