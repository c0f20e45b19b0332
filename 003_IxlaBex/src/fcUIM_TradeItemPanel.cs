/*
 * Runs the popup for sending an inventory item to another player for gold. Awake caches labels and
 * inputs and sets localized captions. It limits the recipient ID to 12 characters and the price
 * field to the digit count of the maximum gold. SetData shows the chosen item and the commission
 * rate, and typing a price shows the commission amount. Confirm validates recipient and price and
 * asks for confirmation. On OK it sends a register-sell request, hides the popup and updates the
 * inventory button state.
 */
using System;
using UnityEngine;

public class
fcUIM_TradeItemPanel
: MonoBehaviour
{   
    private UILabel     _scItemName;
    private UILabel     _scItemDesc;
    private UILabel     _scCommission;
    private UISprite    _scItemGrade;

    private GameObject  _goItemIcon;
    /// <summary>
    /// Holds the icon texture created by SetData, so the next call can destroy it.
    /// </summary>
    private GameObject  _goItemIconInst;

    private UIInput     _scTradeID;
    private UIInput     _scTradePrice;

    private const string    _Cancel   = "BTN_Cancel";
    private const string    _Confirm  = "BTN_Confirm";

    /// <summary>
    /// Set in Awake from the parent transform and passed to ShowPopupUI when hiding.
    /// </summary>
    GameObject          _goParent = null;
    private fcItemObject _info = null;


    void
    Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_TradeItemName", ref this._scItemName);        
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_TradeItemDesc", ref this._scItemDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_Charge", ref this._scCommission);

        fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(base.gameObject, "InputTradeID", ref this._scTradeID);
        fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(base.gameObject, "InputTradePrice", ref this._scTradePrice);

        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Icon_ItemGrade", ref this._scItemGrade);
        this._goItemIcon = fcSingleton<fcUIManager>.Instance.FindChild(base.gameObject, "TradeItem");

        GameObject g = fcUIEventButtonClick.AddCompoent(base.gameObject, _Confirm, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(g, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));

        g = fcUIEventButtonClick.AddCompoent(base.gameObject, _Cancel, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(g, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Cancel"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_TradeItem_Title"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_TraderLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_TradeID"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_TradePriceLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_TradePrice"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_ChargeLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_TradeCommission"));

        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_Trader", string.Empty);
        fcSingleton<fcUIManager>.Instance.SetUILabel(base.gameObject, "Label_TradePrice", string.Empty);

        this._scTradeID.characterLimit = 12;

        int inx = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemMaxGold;
        // The limit equals the digit count of the max gold. A max of 1000000 gives 7, which still
        // lets 9999999 be typed; the range check on confirm catches that.
        this._scTradePrice.characterLimit = inx.ToString().Length;

        this._goParent = this.gameObject.transform.parent.gameObject;
    }

    public void
    Show(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, bShow, true, (bShow == true ? null : this._goParent));
        if(fcUIManager.m_HeroUI != null)
        {
            // The hero list drag panel is hidden while the popup is open and shown again on close.
            fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_HeroUI.p_scHeroListDragPanel.gameObject, !bShow);
        }
    }

    public void
    SetData(fcItemObject info)
    {
        this._info = info;
        // Shows the rate with a percent sign; OnInputChanged later replaces it with the computed
        // amount.
        this._scCommission.text = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemCommission.ToString() + "%";

        // The previous icon is destroyed before either branch, so a null item leaves no old icon
        // behind.
        if(this._goItemIconInst != null)
            UnityEngine.Object.Destroy(this._goItemIconInst);

        if(this._info == null) 
        {   
            this._scItemDesc.text = string.Empty;
            this._scItemName.text = string.Empty;
            // With no item, the grade frame falls back to the Normal grade sprite.
            this._scItemGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(fcE_GRADE_TYPE.Normal);

            return;
        }

        fcDataInfoItem data = this._info.m_DataItem;
        this._scItemName.text = fcGAME_TYPE.GetColorForString(data.m_eGradeType) + data.m_strName + "[-]";
        this._scItemDesc.text = data.GetToolTip();
        this._scItemGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(data.m_eGradeType);

        this._goItemIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture(this._goItemIcon, data.m_strIconName+".png", true, false);
        fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(data.m_eGradeType, this._goItemIconInst);
    }

    public void
    OnInputChanged(UIInput input)
    {        
        if(input == this._scTradePrice)
        {
            int inx;
            // A failed parse leaves inx at 0, so an empty or non-numeric price shows a commission
            // of 0.
            int.TryParse(this._scTradePrice.text, out inx);
            // Commission is price × rate × 0.01, truncated toward zero; 1500 at 5% gives 75, and
            // 199 at 5% gives 9 (from 9.95).
            int iCommission = (int)((float)inx * (float)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemCommission * 0.01f);
            this._scCommission.text = iCommission.ToString();
        }
    }

    private void                    
    Event_Click(string strName)
    {
        if(strName == _Confirm)
        {   
            // Recipient names shorter than 2 characters are rejected.
            if(this._scTradeID.text.Length < 2)
            {   
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // Sending to the player's own nickname is rejected; string == compares exactly, so
            // case matters.
            if(this._scTradeID.text == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
            {   
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_CantSendMe"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // IsNumber must pass before int.Parse runs below.
            if(!fcSingleton<fcGameText>.Instance.IsNumber(this._scTradePrice.text))
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_CheckPrice"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // Empty text counts as 0, which the range check then rejects.
            int inx = 0 < this._scTradePrice.text.Length ? int.Parse(this._scTradePrice.text) : 0;            
            // Bounds are inclusive, so the min and max values themselves pass, and 0 is rejected
            // even when the min is 0.
            if(inx == 0 || inx < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemMinGold || inx > fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemMaxGold)
            {
                string strTemp = fcSingleton<fcGameText>.Instance.GetText("TradeItem_CheckGold");
                strTemp = strTemp.Replace("{min}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemMinGold));
                strTemp = strTemp.Replace("{max}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemMaxGold));
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strTemp, fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            string sBuyMSG = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Message");
            sBuyMSG = sBuyMSG.Replace("{ID}", this._scTradeID.text);
            // The grade name comes from the stored item, so SetData must have been given a
            // non-null item before Confirm.
            sBuyMSG = sBuyMSG.Replace("{ItemName}", fcGAME_TYPE.GetGradeName(this._info.p_eGrade) + "[-]" +  fcGAME_TYPE.GetColorForString(this._info.p_eGrade) + this._scItemName.text + "[-]");
            sBuyMSG = sBuyMSG.Replace("{Price}", fcGAME_TYPE.ConvertNumberToString(inx));

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(sBuyMSG, fcE_MESSAGEBOX_TYPE.OKCANCEL, this.TradeConfirm);
        }
        else if(strName == _Cancel)
        {   
            this.Show(false);
        }
    }

    private void
    TradeConfirm(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {   
            // The price is parsed again from the input text when OK is pressed; the value
            // validated on Confirm is not reused.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RegisterSellItemReq(this._info.p_ID, this._scTradeID.text, int.Parse(this._scTradePrice.text));

            this.Show(false);
            if(fcUIManager.m_HeroUI != null)
            { 
                // After the request is sent, the inventory panel's buttons switch to the
                // TradedItem state.
                fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.TradedItem);
            }
        }
    }
}
