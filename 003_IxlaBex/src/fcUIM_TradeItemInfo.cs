/*
 * Shows an incoming item trade offer and lets the player accept or reject it.
 * fcUIM_TradeItemDataInfo carries the offer: trade number, sender, item key, price and expiry
 * time. SetData fills the title with the sender and remaining time, and fills the name, tooltip,
 * grade sprite, price and icon when the item key resolves. A click first checks expiry and, if
 * time is up, removes the entry from the hero inventory panel. Otherwise it opens an OK/Cancel box
 * whose OK sends an accept request (after a gold check) or a reject request with the trade number.
 */
using System;
using UnityEngine;

public class fcUIM_TradeItemDataInfo
{
    public ulong    m_iTradeNO;
    public string   m_strSenderName;
    public int      m_iItemKey;    
    public uint     m_iPrice;
    /// <summary>
    /// Holds the absolute expiry time; remaining time is computed against DateTime.Now.
    /// </summary>
    public DateTime m_dtRemainTime;
}

public class
fcUIM_TradeItemInfo
: MonoBehaviour
{
    private UILabel     _scTitle;
    private UILabel     _scItemName;
    private UILabel     _scItemDesc;
    private UILabel     _scGold;    
    private UISprite    _scItemGrade;

    private GameObject  _goItemIcon;

    private const string _Close   = "BTN_Close";
    private const string _Confirm = "BTN_Confirm";

    private fcE_GRADE_TYPE      _eGrade;
    private fcUIM_TradeItemDataInfo _info;
    /// <summary>
    /// Read-only access to the offer last passed to SetData.
    /// </summary>
    public fcUIM_TradeItemDataInfo p_info { get{ return this._info; } }


    void
    Awake()
    {
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_Title", ref this._scTitle);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_TradeItemNameLabel", ref this._scItemName);        
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_TradeItemDesc", ref this._scItemDesc);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(base.gameObject, "Label_Price", ref this._scGold);

        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(base.gameObject, "Icon_ItemGrade", ref this._scItemGrade);
        this._goItemIcon = fcSingleton<fcUIManager>.Instance.FindChild(base.gameObject, "TradeItem");

        // Close acts as the reject button and Confirm as the accept button, as their labels show.
        GameObject g = fcUIEventButtonClick.AddCompoent(base.gameObject, _Close, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(g, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Reject"));
 
        g = fcUIEventButtonClick.AddCompoent(base.gameObject, _Confirm, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(g, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Accept"));
    }

    public void
    SetData(fcUIM_TradeItemDataInfo info)
    {        
        this._info = info;
        // A null offer is stored but leaves every label untouched.
        if(this._info == null) return;
        this._scTitle.text = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Title");
        this._scTitle.text = this._scTitle.text.Replace("{name}", info.m_strSenderName);

        // Remaining time is taken once here, so the title does not count down. An expiry 1 day 2
        // hours away gives Days 1 and Hours 2, and a past expiry gives negative parts.
        TimeSpan remainTime = this._info.m_dtRemainTime - DateTime.Now;
        this._scTitle.text = this._scTitle.text.Replace("{time}", fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds, false));        

        fcDataInfoItem data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(this._info.m_iItemKey, fcE_DATAINFO_TYPE.Item);
        if(data != null) 
        {
            this._eGrade = data.m_eGradeType;
            // The grade color prefix is closed with [-], the NGUI end-of-color tag.
            this._scItemName.text = fcGAME_TYPE.GetColorForString(this._eGrade) + data.m_strName + "[-]";
            this._scItemDesc.text = data.GetToolTip();
            this._scItemGrade.spriteName = fcGAME_TYPE.GetGradeSpritename(this._eGrade);            
            this._scGold.text = fcGAME_TYPE.ConvertNumberToString((int)this._info.m_iPrice);
            
            GameObject go = fcSingleton<fcUIManager>.Instance.CreateTexture(this._goItemIcon, data.m_strIconName+".png", true, false);
            fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(data.m_eGradeType, go);
        }
    }

    private void
    Event_Click(string strName)
    {   
        // Expiry is checked on every click of either button, so a stale offer is removed from the
        // panel instead of being accepted or rejected.
        if((this._info.m_dtRemainTime - DateTime.Now).TotalSeconds <= 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_EndExpiration"), fcE_MESSAGEBOX_TYPE.OK, null);
            fcUIManager.m_HeroUI.p_scDragInventoryPanel.DeleteItem(this.gameObject, true);
            return;
        }

        if(_Confirm == strName)
        {   
            string sBuyMSG = fcSingleton<fcGameText>.Instance.GetText("TradeItem_BuyAccept");
            sBuyMSG = sBuyMSG.Replace("{ID}", this._info.m_strSenderName);
            // The item name text already carries its color tags from SetData; this wraps it with
            // the grade name and another color prefix.
            sBuyMSG = sBuyMSG.Replace("{ItemName}", fcGAME_TYPE.GetGradeName(this._eGrade) + "[-]" +  fcGAME_TYPE.GetColorForString(this._eGrade) + this._scItemName.text + "[-]");
            sBuyMSG = sBuyMSG.Replace("{Price}", this._scGold.text);

            fcSingleton<fcUIManager>.Instance.ShowMessageBox(sBuyMSG, fcE_MESSAGEBOX_TYPE.OKCANCEL, this.ConfirmOK);
        }
        else if(_Close == strName)
        {   
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_BuyReject"), fcE_MESSAGEBOX_TYPE.OKCANCEL, this.ConfirmCancel);
        }
    }

    private void
    ConfirmOK(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {   
            // A false result from CheckGold stops before any request is sent.
            if(fcPaymentConfirm.CheckGold((int)this._info.m_iPrice) == false)
                return;

            // The trade number is stored on the mail UI before the accept request goes out.
            fcUIManager.m_MailUI.m_ulTradeNO = this._info.m_iTradeNO;   
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_AcceptBuyItemReq(this._info.m_iTradeNO);
        }        
    }

    private void
    ConfirmCancel(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {   
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {   
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RejectBuyItemReq(this._info.m_iTradeNO);
        }
    }
}
