/*
 * Popup panel for the hero selected in the hero list, offering combine, transcend and change
 * actions plus a close button. Awake wires the four buttons by child name and labels them;
 * transcend and change get a "ready" label when the player's content flags have those features
 * off. Show opens the popup under the temporary UI panel, or returns it to its parent, and on
 * opening SetData reads the selected hero. Event_Click dispatches on the button name. The change
 * path runs grade, collection, level and cooldown checks, then shows a priced confirmation that
 * ConfirmHeroChange acts on.
 */
using UnityEngine;

public class fcUIM_Hero_ManagerPanel : MonoBehaviour
{
    /// <summary>
    /// These names are used both to find the buttons in Awake and to match the name that
    /// Event_Click receives.
    /// </summary>
    const string _CombineBtn = "BtnCombine";
    const string _TranscendBtn = "BtnTranscend";
    const string _ChangeBtn = "BtnChange";
    const string _CloseBtn = "CloseButton";

    UILabel     _scName;
    GameObject  _goIcon;
    GameObject  _goInstIcon;
    UISprite    _scGrade;

    fcCharacterObject _co;
    GameObject _goParent;

    /// <summary>
    /// Gold cost quoted in the most recent change confirmation message.
    /// </summary>
    public int m_iHeroChangeGold;

    void Awake()
    {
        GameObject goCtrl   = fcUIEventButtonClick.AddCompoent(this.gameObject, _CombineBtn, true);
        GameObject goLabel  = fcUIManager.Instance.SetUILabel(goCtrl, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_Combination"));
        if (goLabel != null)
            goLabel.transform.localScale    = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_TRAINCENTER, goLabel.transform.localScale);

        goCtrl              = fcUIEventButtonClick.AddCompoent(this.gameObject, _TranscendBtn, true);

        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendence)
        {
            goLabel = fcUIManager.Instance.SetUILabel(goCtrl, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Transcend"));
        }
        else
        {
            goLabel = fcUIManager.Instance.SetUILabel(goCtrl, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Ready"));
        }
        
        if (goLabel != null)
            goLabel.transform.localScale    = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_TRAINCENTER, goLabel.transform.localScale);

        goCtrl              = fcUIEventButtonClick.AddCompoent(this.gameObject, _ChangeBtn, true);

        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bChangeHero)
        {
            goLabel = fcUIManager.Instance.SetUILabel(goCtrl, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Change"));
        }
        else
        {
            goLabel = fcUIManager.Instance.SetUILabel(goCtrl, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Ready"));
        }
        
        if (goLabel != null)
            goLabel.transform.localScale    = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_HEROLIST_TRAINCENTER, goLabel.transform.localScale);

        fcUIEventButtonClick.AddCompoent(this.gameObject, _CloseBtn, true);

        _goIcon     = fcUIManager.Instance.FindChild(this.gameObject, "Icon");
        fcUIManager.Instance.FindComponent<UILabel>(this.gameObject, "Name", ref _scName, false);
        fcUIManager.Instance.FindComponent<UISprite>(this.gameObject, "GradeIcon", ref _scGrade, false);
        // Parent captured at Awake. Show(false) hands it back to ShowPopupUI when closing.
        _goParent   = this.gameObject.transform.parent.gameObject;
    }

    /// <summary>
    /// When nothing is selected it returns without changes, so _co and the labels keep their
    /// earlier values, or stay null if never set.
    /// </summary>
    void SetData()
    {
        if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem == null)
            return;

        _co     = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co;

        // Builds a colored line such as the grade color prefix followed by "LV.12 Name[-]". The
        // "[-]" ends the color tag in the NGUI label.
        _scName.text    = fcGAME_TYPE.GetColorForString(_co.p_eGrade) + "LV." + _co.p_iLevel + " " + _co.p_strCharacterName + "[-]";
        _scGrade.spriteName     = fcGAME_TYPE.GetGradeSpritename(_co.p_eGrade);

        // The earlier icon instance is destroyed so that only one icon exists under _goIcon.
        if (_goInstIcon != null)
            GameObject.Destroy(_goInstIcon);
        _goInstIcon     = fcUIManager.Instance.CreateTexture(_goIcon, _co.p_StrIconTexture + ".png");
    }

    /// <summary>
    /// Transcend and change first check the player's content flags and show a "contents ready"
    /// message when they are off. Combine goes straight to HeroManaging.
    /// </summary>
    void Event_Click(string strName)
    {
        if (strName == _CombineBtn)
        {
            /* 조합 */
            fcUIManager.m_HeroNewUI.HeroManaging(fcE_HERO_UPGRADE_STATE.Combination);
        }
        else if (strName == _TranscendBtn)
        {
            /* 초월 */
            if (!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendence)
            {
                fcUIManager.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_Contents_Ready"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }
            fcUIManager.m_HeroNewUI.HeroManaging(fcE_HERO_UPGRADE_STATE.Transcend);
        }
        else if (strName == _ChangeBtn)
        {
            /* 변경 */
            if (!fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bChangeHero)
            {
                fcUIManager.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_Contents_Ready"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            string szMsg;

            // 체크: 영웅 등급별 변경기능 오픈 체크
            fcE_GRADE_TYPE heroChangeGrade = fcSingleton<fcDataManager>.Instance.m_OtherData.EnableHeroChageGrade();

            // Compares the grades as enum values, so any grade ordered below the required one is
            // blocked.
            if (_co.p_eGrade < heroChangeGrade)
			{
				szMsg = fcSingleton<fcGameText>.Instance.GetText("HeroChange_CheckGrade");
				// The message template fills {GradeName} with localized grade text and {GradeIcon}
				// with the grade name from fcGAME_TYPE.
				szMsg = szMsg.Replace("{GradeName}", fcSingleton<fcGameText>.Instance.GetText("Grade_" + heroChangeGrade.ToString()));
				szMsg = szMsg.Replace("{GradeIcon}", fcGAME_TYPE.GetGradeName(heroChangeGrade));
				fcUIManager.Instance.ShowMessageBox(szMsg, fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

            // 체크: 마스터 레벨
            if (fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[_co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag != 2 || _co.p_iLevel >= 30)
            {
                szMsg = fcSingleton<fcGameText>.Instance.GetText("HeroChange_CheckMasterAndLevel");
                fcUIManager.Instance.ShowMessageBox(szMsg, fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }

            // 체크: 1회 변경 후 기간 체크
            System.TimeSpan resTime = fcSingleton<fcPlayerInfo>.Instance.m_dtChangeCareRemainTime - System.DateTime.Now;
            string szTimeString = string.Empty;
            if (resTime.TotalSeconds > 0)
                szTimeString = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), resTime.Days, resTime.Hours, resTime.Minutes, resTime.Seconds);
            else
                fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount = 0;

            szMsg = fcSingleton<fcGameText>.Instance.GetText("HeroChange_Message");
            szMsg = szMsg.Replace("{name}", _scName.text);

            // Only Legend grade heroes are priced by the change count; every other grade uses a
            // count of 0.
            int iChangeCount = (_co.p_eGrade == fcE_GRADE_TYPE.Legend) ? fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount : 0;
            int iChangeGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeGold(_co.p_eGrade, iChangeCount);
            szMsg = szMsg.Replace("{gold}", fcGAME_TYPE.ConvertNumberToString(iChangeGold));
            m_iHeroChangeGold = iChangeGold;

            szMsg = szMsg.Replace("{time}", szTimeString);
            // OKCANCEL with ConfirmHeroChange as the callback, so nothing changes until the player
            // confirms.
            fcUIManager.Instance.ShowMessageBox(szMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmHeroChange);
        }
        else if (strName == _CloseBtn)
        {
            Show(false);
        }
    }

    public void Show(bool bShow)
    {
        // On opening, the popup goes under the temporary UI panel and SetData runs. On closing, it
        // is handed back to the original parent.
        fcUIManager.Instance.ShowPopupUI(this.gameObject, bShow, true, bShow ? fcUIManager.Instance.GetTempUIPanel() : _goParent);
        if (bShow)
            SetData();
    }

    /// <summary>
    /// Recomputes the price with the same rule as Event_Click instead of reading m_iHeroChangeGold.
    /// If the gold check fails, the panel closes and no change is requested.
    /// </summary>
    void ConfirmHeroChange(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            int iChangeCount = (_co.p_eGrade == fcE_GRADE_TYPE.Legend) ? fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount : 0;
            int iChangeGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeGold(_co.p_eGrade, iChangeCount);
            if (!fcPaymentConfirm.CheckGold(iChangeGold))
            {
                Show(false);
                return;
            }
            fcUIManager.m_HeroNewUI.HeroManaging(fcE_HERO_UPGRADE_STATE.Change);
        }
    }
}
