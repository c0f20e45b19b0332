/*
 * A pop-up shop that offers three fixed items. Awake binds each child named ShopDragItem_01,
 * ShopDragItem_02 and so on to shop item data, sets the title and then hides the panel. Update
 * keeps the inner panel hidden while the current UI is the shop screen and shown otherwise. Show
 * opens or closes the panel as a popup, and always closes it while the tutorial runs.
 * IsPossibleBuyRecommendShopItem decides whether the offer may be recommended, and the close
 * button records a per-account setting as well as hiding the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Shop30CaratProduct : MonoBehaviour
{
  const int  _SHOPITEM_SPEED4X_KEY   = 21 ;
  const int  _SHOPITEM_EXPBOOST_KEY  = 13;
  const int  _SHOPITEM_GOLDCHARGE_KEY  = 1 ;
  public const string _strBtnClose = "X_Button";

  /// <summary>
  /// Filled in slot order by Awake. IsPossibleBuyRecommendShopItem reads it to compare each slot's
  /// price with the player's carats.
  /// </summary>
  List<fcUIM_Shop_DragItemInfo> _lstShopItems = new List<fcUIM_Shop_DragItemInfo>();

  GameObject _goParent;
  GameObject _goChildPanel;

  void Awake()
  {
    // Kept so that hiding can hand the parent back to ShowPopupUI.
    _goParent = gameObject.transform.parent.gameObject;
    
    gameObject.GetComponent<UIPanel>().sortingOrder = 1;

    _goChildPanel = fcUIManager.Instance.FindChild(gameObject, "30caratShopPanel");
    fcUIEventButtonClick.AddCompoent(gameObject, _strBtnClose, true , null );
    // Slot numbers start at 1 and are formatted with two digits, so the first name looked up is
    // "ShopDragItem_01". The loop stops at the first missing number, so later slots after a gap
    // are never bound.
    int iNum = 1;
    //찬스아이템

    while(true)
    {
      GameObject go = fcUIManager.Instance.FindChild(gameObject, "ShopDragItem_" + iNum.ToString("00"));
      
      if(go == null)
      {
        break;
      }

      fcUIM_Shop_DragItemInfo scance = go.AddComponent<fcUIM_Shop_DragItemInfo>();
      
      fcUIM_Shop_Item itemInfo = null;
      
      // Slot 1 gets the speed item key, slot 2 the exp boost key and slot 3 the gold charge key. A
      // slot numbered 4 or higher matches no case, so SetData receives null.
      switch(iNum)
      {
      case 1 :
          
          itemInfo = new fcUIM_Shop_Item( fcDataManager.Instance.GetDataInfo<fcDataInfoShopItem>(_SHOPITEM_SPEED4X_KEY , fcE_DATAINFO_TYPE.ShopItem) );
          
          break;
      case 2 :
          itemInfo = new fcUIM_Shop_Item( fcDataManager.Instance.GetDataInfo<fcDataInfoShopItem>(_SHOPITEM_EXPBOOST_KEY, fcE_DATAINFO_TYPE.ShopItem) );
          break;    
      case 3 :
          itemInfo = new fcUIM_Shop_Item( fcDataManager.Instance.GetDataInfo<fcDataInfoShopItem>(_SHOPITEM_GOLDCHARGE_KEY , fcE_DATAINFO_TYPE.ShopItem) );
          break;     
      }
      
      scance.SetData(itemInfo);
      
      _lstShopItems.Add(scance);
      
      iNum ++;
      
    }

    fcUIManager.Instance.SetUILabel(gameObject, "Name", fcGameText.Instance.GetText("UI_30CaratShop_Title"));

    // The panel is hidden right after setup and only becomes visible through Show.
    gameObject.SetActive(false);
  }
  
  void Update()
  {
    // Runs every frame. SetActive is called only when the inner panel's state differs from the one
    // wanted for the current UI type.
    if(_goChildPanel.activeInHierarchy == true && fcUIManager.Instance.m_iCurUI == fcUIManager.UIType.Shop)
    {
      fcUIManager.Instance.SetActive(_goChildPanel, false);
    }
    else if(_goChildPanel.activeInHierarchy == false && fcUIManager.Instance.m_iCurUI != fcUIManager.UIType.Shop)
    {
      fcUIManager.Instance.SetActive(_goChildPanel, true);
    }
  }

  public void Show(bool isShow)
  {
    if (fcTutorialManager.Instance.IsRun()) {
      isShow = false;
    }

    // Asking an already inactive panel to hide returns early, so the chat button state is left
    // untouched.
    if(gameObject.activeInHierarchy == false && isShow == false)
      return;

    // The chat button is shown while this shop is closed and hidden while it is open.
    fcUIManager.m_ChatUI.ShowChattingButton(!isShow);

    fcUIManager.Instance.ShowPopupUI(gameObject, isShow, true, (isShow == true)? null:_goParent);

    if (!isShow)
      fcUIManager.Instance.SetActive(gameObject,false);
    else
    {
      fcUIManager.Instance.SetActive(gameObject,true);
      // The inner panel is switched on when the shop opens, but Update hides it again on the next
      // frame if the current UI is the shop screen.
      fcUIManager.Instance.SetActive(_goChildPanel,true);
    }
  }
  
  /// <summary>
  /// Returns true only if every check passes: the offer is enabled for this account hash, the level
  /// is not above the limit (a level equal to the limit passes), none of the five remaining-item
  /// counters is positive, and the carats cover every slot's price. For example, 30 carats against
  /// prices 10, 20 and 30 passes, but a price of 40 fails.
  /// </summary>
  public bool IsPossibleBuyRecommendShopItem()
  {
    // 해당 계정에 30캐럿샵이 비활성화 되었다면
    if (!fcUserConfig.Instance.IsEnableRecommend30CaratShopProduct(fcPlayerInfo.Instance.p_strIDHash))
    {
      return false;
    }

    // 제한 레벨보다 높으면 비활성
    if (fcPlayerInfo.Instance.p_iPlayerLevel > fcDataManager.Instance.m_OtherData.m_iRecommendCaratShopItemLimitLevel)
    {
      return false;
    }

    // 아이템을 갖고 있으면 비활성
    if (fcPlayerInfo.Instance.m_iRemainSpeed4X > 0 || 
        fcPlayerInfo.Instance.m_iRemainExtraExp > 0 || 
        fcPlayerInfo.Instance.m_iRemainExtraExp100 > 0 ||
        fcPlayerInfo.Instance.m_iRemainExtraExp200 > 0 ||
        fcPlayerInfo.Instance.m_iRemainExtraExp400 > 0)
    {
      return false;
    }

    // 캐럿 부족하면 비활성
    foreach (fcUIM_Shop_DragItemInfo item in _lstShopItems)
    {
      if (fcPlayerInfo.Instance.m_BaseData.p_iCarat < item.p_info.m_iPrice)
      {
        return false;
      }
    }

    return true;
  }

  public void Event_Click(string strName)
  {
    // Besides hiding the panel, this stores false under the account's hash.
    if (strName == _strBtnClose)
    {
      Show(false);
      // 더이상 30캐럿 상점 활성화 활성화 시나리오를 재생하지 않음
      fcUserConfig.Instance.SaveRecommend30CaratShopProduct(fcPlayerInfo.Instance.p_strIDHash, false);
    }
  }


}
