/*
 * Revive popup for a hero, showing icon, name, free revive wait time and gold price. Show opens or
 * closes the popup and, when given an item, fills it through SetData. Event_Click sends a free or
 * gold revive request through the hero packet handler and then closes the popup. FreeRevive is a
 * separate path where a message box sends a free request when confirmed.
 */
using UnityEngine;

public class fcUIM_Hero_Revive_New : MonoBehaviour
{
    const string _BtnFreeRevive = "FreeReviveButton";
    const string _BtnGoldRevive = "ReviveButton";
    const string _BtnClose = "MedicalCloseButton";

    GameObject  _goIcon;
    GameObject  _goInstIcon;
    UILabel _scName;
    UILabel _scRemainFree;
    UILabel _scGold;

    /// <summary>
    /// SetData runs only while this is true. OnDisable sets it back to true.
    /// </summary>
    bool _bReset = true;

    fcCharacterObject _co;
    fcUIM_Hero_DragItemInfo_New _Info;

    GameObject _goFreeButton;

    GameObject _goParent;

    public fcCharacterObject p_co
    {
        get { return _co; }
        set { _co = value; }
    }

    void Awake()
    {
        _goIcon             = fcUIManager.Instance.FindChild(this.gameObject, "Icon");
        fcUIManager.Instance.FindComponent<UILabel>(this.gameObject, "Name", ref _scName, false);
        fcUIManager.Instance.FindComponent<UILabel>(this.gameObject, "GoldValue", ref _scGold, false);

        GameObject goFree   = fcUIManager.Instance.FindChild(this.gameObject, "Free");
        fcUIManager.Instance.FindComponent<UILabel>(goFree, "FreeRemainTime", ref _scRemainFree, false);

        _goFreeButton       = fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnFreeRevive, true);
        fcUIManager.Instance.SetUILabel(_goFreeButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Revive_Free"));
        fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnGoldRevive, true);
        fcUIManager.Instance.SetUILabel(this.gameObject, "RemainTime", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Revive_RightNow"));

        fcUIEventButtonClick.AddCompoent(this.gameObject, _BtnClose, true);

        _goParent           = this.gameObject.transform.parent.gameObject;
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDisable()
    {
        _bReset = true;
    }

    public void SetData(fcCharacterObject co)
    {
        if (!_bReset)
            return;

        p_co = co;

        if (_goInstIcon != null)
            GameObject.Destroy(_goInstIcon);
        // The icon texture path is the hero's icon name with ".png" appended.
        _goInstIcon         = fcUIManager.Instance.CreateTexture(_goIcon, p_co.p_StrIconTexture + ".png");
        
        _scName.text        = fcGAME_TYPE.GetColorForString(p_co.p_eGrade) + "Lv." + p_co.p_iLevel + " " + p_co.p_strCharacterName + "[-]";

        // Free revive wait time depends on the hero's level and is shown in ConvertTime's
        // minutes-and-seconds format.
        _scRemainFree.text  = ConvertTime(fcFormula.ReviveHeroTime(p_co.p_iLevel, false));
        _scGold.text        = fcFormula.ReviveGold(p_co.p_iLevel, p_co.p_eGrade).ToString();

        // The free button is enabled only for a Dead hero, so a hero already in the Revive state
        // cannot request it again from this button.
        fcUIManager.Instance.EnableButton(_goFreeButton, p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Dead);
    }

    public void Show(bool bShow, fcUIM_Hero_DragItemInfo_New info = null)
    {
        // Opening passes a null parent and closing passes _goParent.
        fcUIManager.Instance.ShowPopupUI(this.gameObject, bShow, true, bShow ? null : _goParent);
        // Overwritten even with null. A null info skips SetData, so the earlier data stays on
        // screen.
        _Info       = info;
        if (_Info != null)
        {
            SetData(_Info.p_co);
        }
    }

    /// <summary>
    /// Uses only the third and fourth values from ConvertTimeInfoSeconds, giving text like "5m30s".
    /// </summary>
    public string ConvertTime(int iInSeconds)
    {
        int iHour, iMinute, iMin, iSec;
        fcFormula.ConvertTimeInfoSeconds(iInSeconds, out iHour, out iMinute, out iMin, out iSec);
        return (iMin + "m" + iSec + "s");
    }

    public void FreeRevive(fcCharacterObject co)
    {
        p_co    = co;
        fcUIManager.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FreeRevive"), fcE_MESSAGEBOX_TYPE.OK, ConfirmFreeRevive);
        
    }

    void ConfirmFreeRevive(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_RevivalHeroReq(p_co.p_iUid, fcE_HERO_REVIVE_MONEY_TYPE.Free);
        }
    }

    void Event_Click(string goName)
    {
        // p_co must already be set by SetData or FreeRevive before any click, even Close, because
        // its uid is read here.
        ulong iUID      = p_co.p_iUid;
        if (goName == _BtnFreeRevive)
        {
             // A hero already reviving returns early and leaves the popup open.
             if (p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Revive)
                return;

            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_RevivalHeroReq(iUID, fcE_HERO_REVIVE_MONEY_TYPE.Free);
            // The local revive time is set right after the request is sent, without waiting for
            // the server's reply.
            p_co.m_iReviveTime  = fcFormula.ReviveHeroTime(p_co.p_iLevel, false);
        }
        else if (goName == _BtnGoldRevive)
        {

            // Price comes from the level and grade of the medical confirm panel's p_co.
            int iReviveGold     = fcFormula.ReviveGold(fcUIManager.m_HeroNewUI.p_scMedicalConfirmPanel.p_co.p_iLevel, fcUIManager.m_HeroNewUI.p_scMedicalConfirmPanel.p_co.p_eGrade);

            // Not enough gold returns here, leaving the popup open.
            if (!fcPaymentConfirm.CheckGold(iReviveGold))
                return;

            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_RevivalHeroReq(iUID, fcE_HERO_REVIVE_MONEY_TYPE.Gold);
        }
        else if (goName == _BtnClose)
        {
        }
        // Each branch that reaches this line closes the popup, the Close button included.
        Show(false);

    }

}
