/*
 * A timed bonus-hero pack pop-up. Awake adds fcUIM_Shop_BigSaleCameraControl to the parent if it
 * is missing, registers with fcUIManager, wires the close, buy and hero icon buttons, caches
 * labels and sprites, and records the background depth. Show applies the same gates as the big
 * sale panel, but uses the bonus shop end time. BonusHeroShowUI fills the description, icon and
 * price from the bonus character key and the bonus shop item. UpdateUI ticks once per second and
 * closes the panel when time runs out or a purchase is recorded.
 */
using UnityEngine;
using System;

public class fcUIM_Shop_BonusHeroPanel : MonoBehaviour
{
  const string _BTN_CLOSE = "CloseButton";
  const string _BTN_PURCHASE    = "BTN_Buy";
  const string _BTN_HEROICON    = "HeroIcon";

  UILabel _lblRemainTime = null;
  UILabel _lblDesc = null;
  UILabel _lblCaratCount = null;
  GameObject _goHeroIconTexture = null;
  GameObject _goHeroIconPosition = null;
  UISprite _sprHeroGrade = null;

  UISprite _sprPriceIcon = null;
  UILabel  _lblPriceNum  = null;
  /// <summary>
  /// The background sprite's depth. Each created icon texture is set to this depth.
  /// </summary>
  int _iHeroIconDepth = 0;

  /// <summary>
  /// The character key whose icon texture is currently built. BonusHeroShowUI compares it so that
  /// the texture is rebuilt only when the bonus character changes.
  /// </summary>
  int _iCurrentHeroIconKey = 0 ;

  void Awake()
  {
    // The controller is added only when absent, so the parent never holds two.
    if (gameObject.transform.parent.gameObject.GetComponent<fcUIM_Shop_BigSaleCameraControl>() == null)
      gameObject.transform.parent.gameObject.AddComponent<fcUIM_Shop_BigSaleCameraControl>();

    fcUIManager.m_BonusHeroUI = this;

    GameObject goBtn = null;

    fcUIEventButtonClick.AddCompoent(gameObject, _BTN_CLOSE, true , null );

    goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BTN_PURCHASE , true , null );
    fcUIManager.Instance.SetUILabel(goBtn, "PaymentText", fcGameText.Instance.GetText("BonusHeroPanel_BtnBuy"));
    fcUIManager.Instance.FindComponent<UISprite>(goBtn, "PriceIcon", ref _sprPriceIcon);
    fcUIManager.Instance.FindComponent<UILabel>(goBtn, "Label", ref _lblPriceNum);
    // The price, remaining-time, description and carat labels start empty until BonusHeroShowUI
    // and UpdateUI fill them.
    _lblPriceNum.text = string.Empty;

    fcUIManager.Instance.SetUILabel(gameObject, "Label_Title" , fcGameText.Instance.GetText("BonusHeroUI_Title"));

    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_Rate", ref _lblRemainTime);
    _lblRemainTime.text = string.Empty;
    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_Desc", ref _lblDesc);
    _lblDesc.text = string.Empty;
    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "CaratText_Label" , ref _lblCaratCount);
    _lblCaratCount.text = string.Empty;

    _goHeroIconPosition = fcUIManager.Instance.FindChild(gameObject , "IconPosition");
    goBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BTN_HEROICON, true , null );
    fcUIManager.Instance.FindComponent<UISprite>(goBtn, "Sprite", ref _sprHeroGrade);

    _iHeroIconDepth = fcUIManager.Instance.FindChild(gameObject, "BG").GetComponent<UISprite>().depth;
  }
  public void Event_Click(string name)
  {
    if(name == _BTN_CLOSE)
    {
      Show(false , false);
    }
    else if(name == _BTN_PURCHASE)
    {
      if(fcUserConfig.Instance.m_bLimitCash)
      {
        fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Shop_LimitCash"));
        return ;
      }

      // Only the purchase request is sent here, and the panel stays open. UpdateUI closes it once
      // m_bBonusHeroShopBuy becomes true.
      fcNetManager.Instance.m_PacketHandler_Purchase.Packet_PurchaseStoreItemReq(fcDataManager.Instance.p_DataBonusHeroShopItem);
    }
    else if(name == _BTN_HEROICON)
    {
      // Opens the collection preview for the current bonus character. Nothing happens if no
      // character data matches the key.
      fcDataInfoCharacter dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey, fcE_DATAINFO_TYPE.Character);

      if(dataInfo != null)
      {
        fcUIManager.m_Collection.p_scPreview.SetData(dataInfo);
      }
    }
  }

  public void Show(bool isShow , bool bImmediately = false)
  {
    if (fcTutorialManager.Instance.IsRun() || fcTutorialManager.Instance.m_iLoadedLevel != 2) {
      isShow = false;
    }

    // Measured against the local clock, so it is negative after the end time.
    TimeSpan timeSpan = fcPlayerInfo.Instance.m_dtBonusHeroShopRemainTime - DateTime.Now;

    if (isShow == true && timeSpan.TotalSeconds > 0)
    {
      //레벨업 시 다른UI가 올라와있는 경우
      if(fcUIManager.m_EffectNotifyMessage.gameObject.activeInHierarchy)
      {
        fcUIManager.m_EffectNotifyMessage.SetShowBonusHeroShopUI(true);
        return;
      }

      // By default the panel appears after one second. bImmediately shows it within this call.
      if(!bImmediately)
        Invoke("BonusHeroShowUI", 1.0f);
      else
        BonusHeroShowUI();

      // The guard prevents stacking a second repeating countdown.
      if(!IsInvoking("UpdateUI"))
        InvokeRepeating("UpdateUI", 0, 1f);
    }
    else
    {
      // 열려있던 영웅 미리보기 UI를 닫아주도록 한다.
      if (gameObject.activeInHierarchy && fcUIManager.m_Collection != null &&
          fcUIManager.m_Collection.p_scPreview)
      {
        fcUIManager.m_Collection.p_scPreview.Close();
      }

      gameObject.SetActive(false);
      CancelInvoke("UpdateUI");
    }
  }

  void BonusHeroShowUI()
  {
    fcDataInfoCharacter dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey, fcE_DATAINFO_TYPE.Character);
    // With no data for the key, the panel is hidden and the countdown cancelled instead of shown.
    if(dataInfo == null)
    {
      Show(false, false);
      return;
    }

    gameObject.SetActive(true);

    // Builds the grade name, then the grade colour code, then the hero name, and "[-]" ends the
    // colour.
    string strDesc = fcGAME_TYPE.GetGradeName(dataInfo.m_eGradeType) + fcGAME_TYPE.GetColorForString(dataInfo.m_eGradeType) + dataInfo.m_strName + "[-]";
    _lblDesc.text = fcGameText.Instance.GetText("BonusHeroUI_BonusDesc").Replace("{hero}", strDesc);

    if(_iCurrentHeroIconKey != fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey)
    {
      _iCurrentHeroIconKey = fcPlayerInfo.Instance.m_iBonusHeroShopCharacterKey;

      if(_goHeroIconTexture != null)
      {
        // Detaching first takes the old icon out of IconPosition at once, because Unity destroys
        // objects only at the end of the frame.
        _goHeroIconTexture.transform.SetParent(null);
        DestroyObject(_goHeroIconTexture);
        _goHeroIconTexture = null;
      }

      // The texture file name is the icon name with ".png" appended.
      _goHeroIconTexture = fcUIManager.Instance.CreateTexture(_goHeroIconPosition, dataInfo.m_strIconName + ".png");
      _goHeroIconTexture.GetComponent<UITexture>().depth = _iHeroIconDepth;
      _sprHeroGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(dataInfo.m_eGradeType);
    }

    // The carat count and price are refreshed on every show, even when the icon is unchanged.
    _lblCaratCount.text = fcGameText.Instance.GetText("BonusHeroUI_CaratCount").Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(fcDataManager.Instance.p_DataBonusHeroShopItem.m_iCaratCount));

    _sprPriceIcon.spriteName = fcDataManager.Instance.p_DataBonusHeroShopItem.GetCaratshopItemCashIcon();
    _lblPriceNum.text =  fcDataManager.Instance.p_DataBonusHeroShopItem.GetCaratShopItemPrice();
  }

  void UpdateUI()
  {
    TimeSpan timeSpan = fcPlayerInfo.Instance.m_dtBonusHeroShopRemainTime - DateTime.Now;

    // The day, hour, minute and second parts are passed separately, so 1 day 2 hours 3 minutes 4
    // seconds gives 1, 2, 3, 4.
    _lblRemainTime.text = fcGameText.Instance.GetTimeStringCountDown(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

    if(timeSpan.TotalSeconds <= 0 || fcPlayerInfo.Instance.m_bBonusHeroShopBuy)
    {
      Show(false, false);
    }
  }
}
