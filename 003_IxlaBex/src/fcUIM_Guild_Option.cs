/*
 * Implements the guild options panel: editing guild tags, the join level and join type, dissolving
 * the guild, levelling the guild up, and opening the guild join request screen. Awake binds the
 * named buttons, inputs and labels once. Show and the public Update methods refill those widgets
 * from fcGuildManager state. Each click is validated locally before a request goes to the guild
 * packet handler through fcNetManager. Dissolution and level-up run in two steps: a dialog first,
 * then a callback that sends the request only after the user confirms.
 */
using UnityEngine;

public class fcUIM_Guild_Option : MonoBehaviour
{
    /// <summary>
    /// The button name constants are what Event_Click and Event_MouseButtonPress compare strName
    /// against, so renaming a widget means changing its constant here too.
    /// </summary>
    private const string    _ModifyTag             = "BTN_TagModify";     // 태그 수정 버튼
    private const string    _ModifyLevel           = "BTN_LevelModify"; // 자동가입 수정 버튼
    private const string    _GuildDissolution      = "BTN_GuildQuit"; // 길드 해체 버튼
    private const string    _TipTag                = "BTN_TagTooltip";
    private const string    _TipAutoJoin           = "BTN_JoinTooltip";
    private const string    _TipDissolution        = "BTN_GuildQuitTooltip";
    private const string    _AutoJoinOff            = "Off";            // 자동가입 끔
    private const string  _GuildLevelUP           = "BTN_GuildLevelup";
    private UILabel         _scTagMsg;  // 태그 오류 메세지
    /// <summary>
    /// Every loop over the tags assumes exactly five entries, matching the five children Input1 to
    /// Input5 looked up in Awake and the five slots read from m_strGuildTags.
    /// </summary>
    private UIInput[]       _scTagInputs = new UIInput[5];  // 길드 태그 최대 5개
    private UIInput         _scJoinLvInput;                 // 최소 가입 레벨
    /// <summary>
    /// This holds the join type picked with the toggle until the level modify button sends it.
    /// UpdateAutoJoinUI overwrites it with the server value.
    /// </summary>
    private fcE_GUILD_JOIN_TYPE _eJoinType = fcE_GUILD_JOIN_TYPE.Confirm;
    private UIToggle        _scAutoJoinOff;                 // 길드 가입 신청 끔
    //길드 가입 신청 버튼
    private GameObject _goAutoJoinModifyButton;

    private const string    _strGuildBtnRequest     = "BTN_GuildRequest";
    private GameObject      _goGuildRequestBtn;

    // 길드레벨
    UILabel _scGuildLevel;
    // 요구 경험치
    UILabel _scNeedPoint;
    // 요구 경험치 수치
    UILabel _scNeedPointCount;
    // 보유 길드 경험치
    UILabel _scOwnPoint;
    // 보유 경험치 수치
    UILabel _scOwnPointCount;

    //==========================================================================
    //			PUBMEHTOD
    //==========================================================================
    public void     Show(bool bShow)
    {
        // Activation happens before the refresh, so the widgets found in Awake are filled with
        // current guild data each time the panel opens.
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);

        if (bShow == true)
        {
            UpdateTagUI();
            UpdateAutoJoinUI();
            UpdateGuildPoint();

            int iNotify = fcSingleton<fcPlayerInfo>.Instance.p_iUINotify;
                    #region 길드 가입 신청 UI 메세지
            // The Notify sprite on the request button is shown only when bit 18 of p_iUINotify is
            // set.
            fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goGuildRequestBtn, "Notify", ((iNotify & (1 << 18))>0), "");
                    #endregion
        }
    }
    //==========================================================================
    //			PRIVATE
    //==========================================================================
    private void    Awake()
    {
        // The "modify" label text is set on each button right after it is bound, so the labels
        // follow the current game text table.
        GameObject scLabel  = fcUIEventButtonClick.AddCompoent(gameObject, _ModifyTag, true, null);		// "수정" 태그 수정버튼 
        fcSingleton<fcUIManager>.Instance.SetUILabel(scLabel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Option_Modify"));

        _goAutoJoinModifyButton = fcUIEventButtonClick.AddCompoent(gameObject, _ModifyLevel, true, null);		// "수정" 예약 활성화버튼
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goAutoJoinModifyButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Option_Modify"));


        scLabel = fcUIEventButtonClick.AddCompoent(gameObject, _GuildDissolution, true, null);   // "해체" 길드 해체버튼
        fcSingleton<fcUIManager>.Instance.SetUILabel(scLabel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Option_Dissolution"));

        scLabel = fcUIEventButtonClick.AddCompoent(gameObject, _GuildLevelUP, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(scLabel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_LevelUP"));

        _goGuildRequestBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strGuildBtnRequest, true, null);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goGuildRequestBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Request"));


        //====================================
        for (int i=0; i<5; ++i)
        {
            // Inputs are found by the names "Input1" to "Input5", so array index i maps to child
            // Input(i+1).
            fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "Input"+(i+1), ref _scTagInputs[i]);
            // A limit of 12 matches the 12-character maximum that CheckTags enforces, so typed
            // input normally cannot reach the limit-over message.
            _scTagInputs[i].characterLimit  = 12;
            _scTagInputs[i].defaultText     = string.Empty;
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<UIInput>(gameObject, "LevelInput", ref _scJoinLvInput);
        // Three characters cap the join level at values such as "999", which keeps the int.Parse
        // in Event_Click within int range for digit-only input.
        _scJoinLvInput.characterLimit   = 3;

        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_TagDesc", ref _scTagMsg);

        //========
        fcUIEventButtonClick.AddCompoent(gameObject, _AutoJoinOff, true, null);		// "끔(신청)" 체크박스버튼
        // The toggle is looked up under the same name as the click handler, so its value is
        // already updated when Event_Click reads it.
        fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _AutoJoinOff, ref _scAutoJoinOff);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scAutoJoinOff.gameObject, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_AutoJoinOff"));

        //=====
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_TagSettingLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Tag"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_QuickJoinSettingLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_AutoJoin"));
        fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Label_PossibleLevelLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_EnableJoinLevel"));
        
        fcUIEventButtonPressUP.AddCompoent(gameObject,  _TipTag,                true, null);
        fcUIEventButtonPressUP.AddCompoent(gameObject,  _TipAutoJoin,           true, null);
        fcUIEventButtonPressUP.AddCompoent(gameObject,  _TipDissolution,        true, null);

        #region 레벨업 라벨
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_GuildLevel",     ref _scGuildLevel);
        _scGuildLevel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Level");
        //-------------
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_NeedPoint",      ref _scNeedPoint);
        _scNeedPoint.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_NeedPoint");
        //-------------
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_NeedPointCount", ref _scNeedPointCount);
        //-------------
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_OwnPoint",      ref _scOwnPoint);
        _scOwnPoint.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_OwnPoint");
        //-------------
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_OwnPointCount", ref _scOwnPointCount);

        #endregion
        //======
        _scTagMsg.text = string.Empty;
    }
    private void Event_Click(string strName)
    {
        if (strName == _ModifyTag)
        {   // 길드 태그 수정 요청 
            // If any tag fails validation, no request is sent, and CheckTags has already shown the
            // reason.
            if (CheckTags() == false)
                return;

            // All five slots are sent, including empty ones, so a cleared input removes that tag
            // position on the server side.
            string[] strTag = new string[5];
            for (int i=0; i<5; ++i)
                strTag[i] = _scTagInputs[i].text;

            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_ModifyGuildTagsReq(strTag);
        }
        else if (strName == _ModifyLevel)
        {   // ModifyGuildInfoReq 자동가입 수정
            if (CheckAutoJoinLevel() == false)
                return;

            // Parsing is safe here only because CheckAutoJoinLevel accepted the text through
            // IsNumber. The join type sent is whatever the toggle last set or UpdateAutoJoinUI
            // loaded.
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_ModifyGuildInfoReq(int.Parse(_scJoinLvInput.text), _eJoinType);
        }
        else if (strName == _GuildDissolution)
        {   // 길드 해체
            // Dissolution is refused while anyone besides the caller remains, meaning while the
            // member count is above one.
            if (fcSingleton<fcGuildManager>.Instance.GetGuildMemberCount() > 1)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Tip_Dissolution"), fcE_MESSAGEBOX_TYPE.OK);
                return;
            }

            // A nonzero raid planet also blocks dissolution. This check runs only after the member
            // check passes.
            if (fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet != 0)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Dissolution_Raid"), fcE_MESSAGEBOX_TYPE.OK);
                return;
            }

            // The user must type the keyword text, and ConfirmGuildDissolution compares the typed
            // result against the same text key.
            fcSingleton<fcUIManager>.Instance.ShowInputUI(fcSingleton<fcGameText>.Instance.GetText("Guild_Dissolution_Msg"), ConfirmGuildDissolution, fcSingleton<fcGameText>.Instance.GetText("Guild_Dissolution_Keyword"));
        }
        else if (strName == _AutoJoinOff)
        {   // 길드 가입 신청 on / off
            // A checked toggle maps to InviteOnly and an unchecked one to Confirm; the choice is
            // only kept locally until the level modify button sends it.
            _eJoinType = (_scAutoJoinOff.value==true)? fcE_GUILD_JOIN_TYPE.InviteOnly : fcE_GUILD_JOIN_TYPE.Confirm;
        }
        else if (strName == _GuildLevelUP)
        {
            // CheckGuildLevelUP shows its own message for the max level and point shortfall cases,
            // and stays silent for a missing table row or the wrong grade.
            if (CheckGuildLevelUP() == false)
                return;

            // The next level's row is fetched again to fill the confirmation text. For example, a
            // level 3 guild reads the row for level 4, and its m_iExp becomes {Point}.
            fcDataInfoGuildLevel scInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildLevel>(fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel + 1, fcE_DATAINFO_TYPE.GuildLevel);
            if (scInfo == null)
                return;

            string     strMsg   = fcSingleton<fcGameText>.Instance.GetText("Guild_LevelUP");
            strMsg  = strMsg.Replace("{Point}", scInfo.m_iExp.ToString());
            strMsg  = strMsg.Replace("{Name}", fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName);
            strMsg  = strMsg.Replace("{Level}", (fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel+1).ToString());
            // The request is not sent here. IsLevelUP runs when the dialog closes and sends it
            // only on OK.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, IsLevelUP);            
        }
        else if (strName == _strGuildBtnRequest)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(8,6);
        }
    }
    
    private void ConfirmGuildDissolution(string str)
    {
        // Only an exact string match with the keyword sends the delete request. The input dialog
        // is closed only in that case, so a wrong entry leaves it open after the error box.
        if (str == fcSingleton<fcGameText>.Instance.GetText("Guild_Dissolution_Keyword"))
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_DeleteGuildReq();
            fcSingleton<fcUIManager>.Instance.CloseInputUI();
        }
        else
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("WrongIntpuKeyword"), fcE_MESSAGEBOX_TYPE.OK);
    }

    private void Event_MouseButtonPress(string strName) { 
        // A press on a name that matches no tip constant still opens a tooltip, with an empty
        // string.
        string strTip = string.Empty;
        if (strName == _TipTag) { 
            strTip = fcSingleton<fcGameText>.Instance.GetText("Guild_Tip_Tag");
        }
        else if (strName == _TipAutoJoin) { 
            strTip = fcSingleton<fcGameText>.Instance.GetText("Guild_Tip_AutoJoin");
        }
        else if (strName == _TipDissolution) { 
            strTip = fcSingleton<fcGameText>.Instance.GetText("Guild_Tip_Dissolution");
        }

        fcSingleton<fcUIManager>.Instance.ShowTooltip(strTip, Vector3.zero, fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR.None);
    }
    private void Event_MouseButtonUp(string strName) {
        // Any button release closes the tooltip, whichever tip opened it.
        fcSingleton<fcUIManager>.Instance.CloseTooltip();
    }

    private bool    CheckTags()
    {   // Tag 오류 체크
        for (int i=0; i<5; ++i)
        {
            // Empty slots are skipped entirely, so an empty tag is never checked for length,
            // filtered words, duplicates or supported characters.
            if( _scTagInputs[i].value.Length == 0)
                continue;

            // Checks run in a fixed order per tag: length, filtered words, duplicates, supported
            // characters, guild name. The first failure stops the whole check.
            if( _scTagInputs[i].value.Length > 12)
            {   // 최대 12글자
                string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Tag_LimitOver");
                strMsg = strMsg.Replace("{no}", _scTagInputs[i].value);
                strMsg = strMsg.Replace("{n}", 12.ToString());
                _scTagMsg.text = strMsg;
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }
            else if (fcSingleton<fcGameText>.Instance.IsFilterName(_scTagInputs[i].value) == true)
            {   // 잘못된 단어가 있다.
                string strFormat    = fcSingleton<fcGameText>.Instance.GetText("Guild_Tag_Wrong");
                _scTagMsg.text      = strFormat.Replace("{no}", _scTagInputs[i].value);
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(_scTagMsg.text, fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }


            // Each non-empty tag is compared with all four other slots. With tags "A", "", "A",
            // index 0 matches index 2 and fails. Empty slots can never equal a non-empty tag.
            for (int j=0; j<5; ++j)
            {
                if (i == j)
                    continue;

                if (_scTagInputs[i].value == _scTagInputs[j].value) 	
                {   // 중복 되었다.
                    string  strFormat   = fcSingleton<fcGameText>.Instance.GetText("Guild_Tag_Duplication");
                    _scTagMsg.text      = strFormat.Replace("{no}", _scTagInputs[i].value);
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(_scTagMsg.text, fcE_MESSAGEBOX_TYPE.OK);
                    return false;
                }
            }

            // On failure this branch returns without setting _scTagMsg or opening a message box
            // here.
            if (fcSingleton<fcGameText>.Instance.CheckSupportCharacter(_scTagInputs[i]) == false)
            {
                return false;
            }
            else if (_scTagInputs[i].value == fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName) 
            {
                string     strMsg   = fcSingleton<fcGameText>.Instance.GetText("Guild_Tag_GuildName");
                _scTagMsg.text = strMsg;
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK);
                return false;
            }
        }

        // Reaching here means every non-empty tag passed, so any earlier error text is cleared.
        _scTagMsg.text = string.Empty;
        return true;
    }
    private bool    CheckAutoJoinLevel()
    {   // 최소가입할 수 있는 레벨 체크
        // Only IsNumber is checked. No range or minimum level is enforced before the value is
        // sent.
        if (fcSingleton<fcGameText>.Instance.IsNumber(_scJoinLvInput.value) == false)
        {
            // The not-a-number case reuses the "TradeItem_CheckPrice" text key for its message.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_CheckPrice"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }
        return true;
    }
    
    public void     UpdateTagUI()
    {
        // The stored tags are copied back into the inputs, which discards any unsent edits.
        for (int i=0; i<5; ++i)
            _scTagInputs[i].value = fcSingleton<fcGuildManager>.Instance.m_strGuildTags[i];

        _scTagMsg.text = string.Empty;
    }
    public void     UpdateAutoJoinUI()
    {
        // The raw byte is cast straight to the enum, so _eJoinType mirrors the server value even
        // when the toggle is never clicked.
        _eJoinType                      = (fcE_GUILD_JOIN_TYPE)fcSingleton<fcGuildManager>.Instance._cGuildInfo._byJoinType;
        _scJoinLvInput.value            = fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iJoinLimitLevel.ToString();
        // The toggle is checked only when _byJoinType is exactly 1. Any other value leaves it
        // unchecked.
        _scAutoJoinOff.value            = (fcSingleton<fcGuildManager>.Instance._cGuildInfo._byJoinType == 1)? true : false;
    }

    public void UpdateGuildPoint()
    {   // 길드 포인트 및 경험치 갱신
        #region 길드 레벨
        // The label is reset from the text table before the level is appended, so repeated
        // refreshes do not pile up " : n" suffixes.
        _scGuildLevel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Level");
        _scGuildLevel.text += " : " + fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel.ToString();
        
        // At or above the max level, the needed-point count is left blank instead of looking up a
        // next level that may not exist.
        if (fcSingleton<fcDataManager>.Instance.GetGuildMaxLevel() <= fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel)
        {
            _scNeedPointCount.text = string.Empty;
        }
        else
        {
            // Below the max level, the needed points come from the row for level + 1. For example,
            // level 3 of max 10 shows the m_iExp of the level 4 row. A missing row also shows
            // blank.
            fcDataInfoGuildLevel    scInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildLevel>(
                fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel + 1, fcE_DATAINFO_TYPE.GuildLevel);

            if (scInfo != null)
                _scNeedPointCount.text = scInfo.m_iExp.ToString();
            else
                _scNeedPointCount.text = string.Empty;
        }
        
        _scOwnPointCount.text = fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iPoint.ToString();
        #endregion
    }

    public bool CheckGuildLevelUP()
    {
        // Failing the max level check shows Guild_MaxLevel and ends the check before any table
        // lookup.
        if (fcSingleton<fcDataManager>.Instance.GetGuildMaxLevel() <= fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_MaxLevel"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        fcDataInfoGuildLevel    scInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoGuildLevel>(fcSingleton<fcGuildManager>.Instance._cGuildInfo._iLevel+1, fcE_DATAINFO_TYPE.GuildLevel);
        if (scInfo == null)
            return false;

        // Only a member whose m_iMyGrade equals 2 can level the guild. Other grades fail without a
        // message.
        if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade != 2)
            return false;

        // The comparison is strict less-than, so points exactly equal to m_iExp are enough. For
        // example, 500 points against a cost of 500 passes.
        if (fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iPoint < scInfo.m_iExp)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_NotEnoughGuildPoint"), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        return true;
    }


    private void IsLevelUP(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Cancel or any other confirm type does nothing, so the panel keeps its current values.
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_LevelUpGuildReq();
    }
    #region 길드 가입 신청 UI 메세지
    /// <summary>
    /// This finds the named UISprite under goUI and enables or disables only its rendering. If no
    /// sprite is found, nothing changes.
    /// </summary>
    public void ShowSpriteUI(GameObject goUI, string strSprite, bool bShow)
    {
        UISprite    scObject = null;

        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(goUI, strSprite, ref scObject);
        if (scObject == null)
        {
            return;
        }
        scObject.enabled    = bShow;
    }
#endregion
}
