/*
 * A timed big-sale pop-up. Awake registers this instance with fcUIManager, wires the buy and close
 * buttons, fills the text with the configured sale rate and caches the countdown label. Show opens
 * the panel only outside the tutorial, on loaded level 2 and before the sale end time. If a notify
 * message is up, it hands the request to that message instead. It also starts a once-per-second
 * UpdateUI countdown, which closes the panel when time runs out. Buying switches to the carat
 * category of the shop.
 */
using UnityEngine;
using System;

public class fcUIM_Shop_BigSalePanel : MonoBehaviour
{

  const string _BTN_Buy = "BTN_Buy";
  const string _BTN_Close = "CloseButton";

  UILabel _scRemainTime;

  void Awake()
  {
    fcUIManager.m_BigSaleUI = this;

    GameObject goBuy = fcUIEventButtonClick.AddCompoent(gameObject, _BTN_Buy, true , null );
    fcUIManager.Instance.SetUILabel(goBuy, fcGameText.Instance.GetText("BigSaleShop_BTN_Buy"));

    fcUIEventButtonClick.AddCompoent(gameObject, _BTN_Close, true , null );

    fcUIManager.Instance.SetUILabel(gameObject, "Label_Title" , fcGameText.Instance.GetText("BigSaleShop_Title"));

    string strText = fcGameText.Instance.GetText("BigSaleShop_Desc");

    // The description's "{n}" and the sale mark both show the same rate. A rate of 30 gives "30%"
    // on the mark.
    strText = strText.Replace("{n}" , fcDataManager.Instance.m_OtherData.m_iBigEventShopRate.ToString());
    fcUIManager.Instance.SetUILabel(gameObject, "Label_Desc" , strText);

    strText = fcDataManager.Instance.m_OtherData.m_iBigEventShopRate.ToString() + "%";
    GameObject goMark = fcUIManager.Instance.FindChild(gameObject, "SaleMark");
    fcUIManager.Instance.SetUILabel(goMark , strText);

    fcUIManager.Instance.FindComponent<UILabel>(gameObject, "Label_Rate" , ref _scRemainTime);
  }

  public void Show(bool bShow ,  bool bImmediately = false)
  {
    if(fcTutorialManager.Instance.IsRun() || fcTutorialManager.Instance.m_iLoadedLevel != 2)
    {
      bShow = false;
    }
    // Measured against the local clock. The value is negative once the end time has passed.
    TimeSpan timeSpan = fcPlayerInfo.Instance.m_dtRemainBigSaleShopTime - DateTime.Now;

    if(bShow == true && timeSpan.TotalSeconds > 0)
    {
      //레벨업 시 다른UI가 올라와있는 경우
      if(fcUIManager.m_EffectNotifyMessage.gameObject.activeInHierarchy)
      {
        // The panel is not opened now. Instead, the notify message is flagged to show the big sale
        // UI.
        fcUIManager.m_EffectNotifyMessage.SetShowBigSaleUI(true);
        return;
      }

      // By default the panel becomes active after a one-second delay. bImmediately activates it
      // within this call.
      if(!bImmediately)
        Invoke("BigSaleShowUI", 1.0f);
      else
        BigSaleShowUI();

      // The guard keeps a single repeating countdown when Show is called again. The first tick
      // runs without delay.
      if(!IsInvoking("UpdateUI"))
        InvokeRepeating("UpdateUI", 0, 1f);
    }
    else 
    {
      fcUIManager.Instance.SetActive(gameObject , false);
      CancelInvoke("UpdateUI");
    }
  }
  void BigSaleShowUI()
  {
    fcUIManager.Instance.SetActive(gameObject , true);
  }
  void UpdateUI()
  {
    string strText = fcGameText.Instance.GetText("BigSaleShop_Time");

    TimeSpan timeSpan= fcPlayerInfo.Instance.m_dtRemainBigSaleShopTime - DateTime.Now;

    // Only minutes and seconds are shown, so hours and days are counted as minutes; 1h 5m shows
    // as 65 minutes.
    strText = strText.Replace("{m}" , ((int)timeSpan.TotalMinutes).ToString());
    // Seconds is the 0 to 59 part of the remaining time, so 65 minutes 30 seconds shows "65" and
    // "30".
    strText = strText.Replace("{s}" , timeSpan.Seconds.ToString());

    _scRemainTime.text = strText;

    // Hiding through Show also cancels the repeating call, which ends this countdown.
    if(timeSpan.TotalSeconds <= 0 )
    {
      Show(false , false);
    }
  }

  void Event_Click(string strName)
  {

    if( strName == _BTN_Buy)
    {
      // With the cash limit set, the message box is shown and the panel stays open.
      if(fcUserConfig.Instance.m_bLimitCash)
      {
        fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Shop_LimitCash"));
        return ;
      }

      if(fcUIManager.Instance.m_iCurUI == fcUIManager.UIType.Hero)
      {
        fcMainSceneManager.Instance.AddInfoPlayerHero();
        fcMainSceneManager.Instance.p_bReloadMainHero = true;
      }

      // The category enum is passed as an int parameter of the scene change.
      fcUIManager.Instance.ChangeScene( fcUIManager.UIType.Shop, (int)fcE_SHOPITEM_CATEGORY.Carat);

      Show(false , false);
    }
    else if( strName == _BTN_Close)
    {      
      Show(false , false);
    } 
  }

}
