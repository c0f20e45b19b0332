/*
 * Runs the shop recommendation banner popup. Awake builds it once: a large box collider, the
 * banner texture one depth above the BG sprite, localized title and description labels, and click
 * handlers on Button_01, Button_02 and onward. Show toggles the popup and chat button, and on hide
 * saves the player's choice to stop auto-opening. Update forces the popup hidden while a tutorial
 * runs. Clicks go through Event_Click to _MoveShopItem, which looks up quick-banner data by index,
 * switches to the shop tab for a regular or carat item and reserves that item for focus.
 */
using System;
using UnityEngine;

public class
fcUIM_Shop_Recommedation : MonoBehaviour
{
    private const string _BANNER_NAME     = "QuickBanner_001.png";

    private const string _BTN_CLOSE       = "CloseButton";
    private const string _BTN_MOVESHOP_1  = "Button_01";
    private const string _BTN_MOVESHOP_2  = "Button_02";
    private const string _BTN_MOVESHOP_3  = "Button_03";

    // Variable
    private GameObject  _goParent;
    
    private UIToggle    _toggleAutoOpenDisable;
    private GameObject  _goAutoOpenDisableText;


    void
    Awake()
    {
        // The parent is cached for Show, which passes it to ShowPopupUI when hiding.
        this._goParent = this.gameObject.transform.parent.gameObject;

        BoxCollider boxCollider = base.gameObject.GetComponent<BoxCollider>();
        // A 3000 by 2000 collider is added only when none exists, so an existing collider keeps
        // its own size.
        if( boxCollider == null)
        {
            boxCollider = this.gameObject.AddComponent<BoxCollider>();
            boxCollider.size = new Vector3(3000.0f, 2000.0f, 0.0f);             
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(this.gameObject, "CheckBtn", ref this._toggleAutoOpenDisable);
        // The opt-out checkbox starts unchecked each time Awake runs.
        this._toggleAutoOpenDisable.value = false;

        this._goAutoOpenDisableText = fcSingleton<fcUIManager>.Instance.SetUILabel(this.gameObject, "CheckDesc", fcSingleton<fcGameText>.Instance.GetText("UI_ShopBanner_DisableAutoOpenUIDesc"));
        
        fcUIEventButtonClick.AddCompoent(this.gameObject, _BTN_CLOSE, true);

        GameObject imagePosition = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BG");

        // The banner is drawn one depth above the BG sprite; BG depth 4 gives the banner depth 5.
        int iBgSpriteDepth = imagePosition.GetComponent<UISprite>().depth + 1;  

        imagePosition = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ImagePosition");

        GameObject advert_mgr = fcSingleton<fcUIManager>.Instance.CreateTexture(imagePosition, _BANNER_NAME, true, false);
        UITexture banner = advert_mgr.GetComponent<UITexture>();
        banner.depth = iBgSpriteDepth;

        fcSingleton<fcUIManager>.Instance.SetUILabel(fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "TopRibbon"),"LabelTitle",fcSingleton<fcGameText>.Instance.GetText("UI_ShopBanner_Title"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Desc2", fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("UI_ShopBanner_Desc3_1")));

        // Labels Desc_01, Desc_02 and onward get texts UI_ShopBanner_Desc1, UI_ShopBanner_Desc2
        // and so on. The label name is zero-padded to two digits but the text key is not. The loop
        // stops at the first missing label.
        int i = 1;

        while( true)
        {
            UILabel sc_desc = null;

            fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Desc_" + i.ToString("00"), ref sc_desc);

            if( sc_desc == null) 
            {
                break;
            }
            
            sc_desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_ShopBanner_Desc" + i.ToString());

            sc_desc.text = fcSingleton<fcUIManager>.Instance.GetEmoticon(sc_desc.text);

            i++;
        }

        i = 1;
        // Each Button_NN found gets a click forwarder aimed at this object, so its name reaches
        // Event_Click.
        while( true)
        {
            imagePosition = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Button_"+i.ToString("00"));

            if( imagePosition == null)
            {
                break;
            }

            fcUIEventButtonClick buttonClick = fcUIEventButtonClick.AddCompoent(imagePosition);
            buttonClick.SetEventReceiver(this.gameObject);
            
            fcSingleton<fcUIManager>.Instance.SetUILabel(imagePosition, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_ShopBanner_Button"));
            i++;
        }
    }

    void
    Update()
    {
        // Checked every frame, so the banner closes even if a tutorial starts while it is open.
        if(fcSingleton<fcTutorialManager>.Instance.IsRun() == true)
        {
            this.Show(false);
            return;
        }        
    }

    public void                       
    Show(bool isShow)
    {            
        // A running tutorial overrides any request to show.
        if(fcSingleton<fcTutorialManager>.Instance.IsRun() == true)
            isShow = false;   
             
        // The chat button is hidden while the banner shows and returns when it hides.
        fcUIManager.m_ChatUI.ShowChattingButton(!isShow);

        fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, isShow, true, (isShow == true ? null : this._goParent));

        if(isShow == false)
        {
            // The opt-out is saved only when the box is checked and auto-open is still on. It is
            // stored with the server name, ID hash and current time, and the box is then reset.
            if(this._toggleAutoOpenDisable.value == true && fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenShopBannerUI == true)
            {
                this._toggleAutoOpenDisable.value = false;
                fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenShopBannerUI = false;
                fcSingleton<fcUserConfig>.Instance.SaveShopBannerAutoOpenDisable(fcSingleton<fcPlayerInfo>.Instance.m_strServerName, fcSingleton<fcPlayerInfo>.Instance.p_strIDHash, DateTime.Now);
            }            
        }
        else
        {
            // The checkbox and its text appear only while auto-open is enabled, so after opting
            // out they stay hidden.
            this._toggleAutoOpenDisable.gameObject.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenShopBannerUI);
            this._goAutoOpenDisableText.SetActive(fcSingleton<fcPlayerInfo>.Instance.p_IsAutoOpenShopBannerUI);
        }            
    }

    public void
    Event_Click(string name)
    {
        if(name.CompareTo(_BTN_CLOSE) == 0)
        {
            this.Show(false);
        }
        else if(name.CompareTo(_BTN_MOVESHOP_1) == 0)
        {
            // Button_01 to Button_03 map to quick-banner indices 0 to 2; any other name is
            // ignored.
            this._MoveShopItem(0);
        }
        else if(name.CompareTo(_BTN_MOVESHOP_2) == 0)
        {
            this._MoveShopItem(1);
        }
        else if(name.CompareTo(_BTN_MOVESHOP_3) == 0) 
        {
            this._MoveShopItem(2);  
        }
    }

    private void
    _MoveShopItem(int number)
    {
        fcDataInfoOtherData votdit;
        // An index missing from p_DataShopQuickBanner returns early and leaves the banner open.
        if(fcSingleton<fcDataManager>.Instance.m_OtherData.p_DataShopQuickBanner.TryGetValue(number, out votdit) == false)  
            return;

        // m_iData1 is tried first as a regular shop item key. m_iData2 is used as a carat shop
        // item key only when m_iData1 is 0.
        if(votdit.m_iData1 != 0)
        {  
            fcDataInfoShopItem dis = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShopItem>(votdit.m_iData1, fcE_DATAINFO_TYPE.ShopItem);
            if(dis != null)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_UI_TYPE.Shop, (int)dis.m_eShopItemCategory);
                // Switches the shop to the item's category tab and hands the shop UI the product
                // key to focus.
                fcUIManager.m_ShopUI.p_ReserveFocusProductKey = votdit.m_iData1;
            }
            // The banner closes even when the item data lookup fails.
            this.Show(false);
        }
        else if(votdit.m_iData2 != 0)
        {            
            // With m_bLimitCash set, a message is shown and the banner stays open.
            if(fcSingleton<fcUserConfig>.Instance.m_bLimitCash == true)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_LimitCash"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;   
            }

            fcDataInfoCaratShopItem dis = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCaratShopItem>(votdit.m_iData2, fcE_DATAINFO_TYPE.CaratShopItem);
            if(dis != null)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_UI_TYPE.Shop, (int)fcE_SHOPITEM_CATEGORY.Carat);
                fcUIManager.m_ShopUI.p_ReserveFocusProductKey = votdit.m_iData2;
            }            
            this.Show(false);
        }
        else
        {
            // With both keys 0 the entry only closes the banner.
            this.Show(false);
        }
    }
}
