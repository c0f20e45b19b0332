/*
 * Drives a four-slot guild raid panel that switches between a ranking view and a reward view for
 * the planet shown in the mission panel. Awake caches widgets by child name. Clicks reach
 * Event_Click as the clicked object's name and are matched against the name constants. Show resets
 * the view to ranking and calls SetRaidInfo. SetRaidInfo fills the slots for the current view,
 * then SetCommonText sets the start and buff buttons from raid state, guild membership, grade and
 * raid planet. Entering a raid and buying the attack buff each go through a confirmation box whose
 * OK callback sends the request.
 */
using UnityEngine;
using System;

public class fcUIM_Guild_Raid : MonoBehaviour
{
    /// <summary>
    /// Number of rows. Slots 0 to 2 hold the top three. Slot 3 is the extra row for the viewer's
    /// own guild or, in the reward view, the range from fourth place down.
    /// </summary>
    const int SLOTCOUNT = 4;
    /// <summary>
    /// These names are compared with the object name passed to Event_Click, so each must equal the
    /// matching child object's name.
    /// </summary>
    const string _strBTNClose = "CloseBtn";
    const string _strBTNStart = "StartBtn";
    /// <summary>
    /// Prefix for the per-slot visit buttons, which carry a 1-based suffix, e.g. VisitBtn1 to
    /// VisitBtn4.
    /// </summary>
    const string _strBTNVist = "VisitBtn";
	const string _strBTReward = "RewardBtn";
    const string _strBTRanking = "RankBtn";
	const string _strBTNBuyBuff = "BuyBtn";

	/// <summary>
	/// Which list the four slots currently show. Event_Click switches it and Show resets it to
	/// ranking.
	/// </summary>
	enum EGR_STATE
	{
		EGR_STATE_REWARD = 0,
		EGR_STATE_RANKING = 1,
	}
   
	UISprite _spBossIcon;
	UILabel _scBossName;
	UILabel _scRaidDesc;
    UILabel _scGuildCount;
	UILabel _scPercent;
    UILabel _scTip;
    UILabel _scJoinGuildCount;
    UILabel _scPlanetTitle;
    UILabel _scElapsedTime;
    UILabel _scElapsedBuff;
	UISlider _scHP;
    GameObject _goStartBtn;
    GameObject _goBtReward;
    GameObject _goBtRanking;
	GameObject _goGuildBuffBuy;
	GameObject _goGuildBuffBuyDisableBG;
	UILabel _lblGuildBuffBuyTypeName;
	UILabel _lblGuildBuffBuyPirce;
	UIButton _btnGuildBuffBuy;

	/// <summary>
	/// Per-slot arrays indexed 0 to SLOTCOUNT-1 and filled in Awake.
	/// </summary>
	GameObject[] _goSlot = new GameObject[SLOTCOUNT];
    UISprite[] _goGuildIcon = new UISprite[SLOTCOUNT];
    UISprite[] _goSlotBG = new UISprite[SLOTCOUNT];
    /// <summary>
    /// Only the first three entries are filled, so _goRankIcon[3] stays null and slot 3 shows its
    /// rank as text.
    /// </summary>
    UISprite[] _goRankIcon = new UISprite[SLOTCOUNT];
    GameObject[] _goVisitButton = new GameObject[SLOTCOUNT];
    /// <summary>
    /// Starts on ranking, so the first SetRaidInfo draws the ranking list.
    /// </summary>
    EGR_STATE _eCurrentState = EGR_STATE.EGR_STATE_RANKING;


    /// <summary>
    /// Caches every widget once. Later methods use these fields without null checks, so each named
    /// child must be found here.
    /// </summary>
    void Awake()
    {
        UIPanel sUIPanel = gameObject.GetComponent<UIPanel>();
        sUIPanel.depth = 3;
        sUIPanel.sortingOrder = 1;
        fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(gameObject, "BossPosition", ref _spBossIcon, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LabelBossName", ref _scBossName, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LabelGuardianGuildDesc", ref _scRaidDesc, false);
        _scRaidDesc.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Desc");
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LabelJoinGuildCount", ref _scGuildCount, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Percent", ref _scPercent, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LabelTip", ref _scTip, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LabelStageTitle", ref _scPlanetTitle, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "LabelJoinGuildCount", ref _scJoinGuildCount, false);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Time", ref _scElapsedTime, false);
        // The elapsed time and buff labels stay hidden until SetRaidRankInfo sees a running raid.
        _scElapsedTime.enabled = false;
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Label_Buff", ref _scElapsedBuff, false);
        _scElapsedBuff.enabled = false;

        for(int i=0; i < SLOTCOUNT; ++i)
        {
            _goSlot[i] = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Slot" + (i + 1));
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goSlot[i], "IconBG", ref _goGuildIcon[i], false);
            fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goSlot[i], "BG", ref _goSlotBG[i], false);
            // Visit buttons are looked up under the panel root rather than under the slot, by
            // prefix plus 1-based slot number.
            _goVisitButton[i] = fcUIEventButtonClick.AddCompoent(gameObject, _strBTNVist + (i+1), true);
            fcSingleton<fcUIManager>.Instance.SetUILabel(_goVisitButton[i], "Name", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Visit"));
            // Only slots 0 to 2 get a rank icon.
            if( i < 3)
                fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goSlot[i], "RankIcon", ref _goRankIcon[i], false);
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(gameObject, "BossHP", ref _scHP, false);
        fcUIEventButtonClick.AddCompoent(gameObject, _strBTNClose, true);
        _goStartBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strBTNStart, true);
        _goBtReward = fcUIEventButtonClick.AddCompoent(gameObject, _strBTReward, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtReward, fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_RewardPanel"));
        _goBtRanking = fcUIEventButtonClick.AddCompoent(gameObject, _strBTRanking, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_goBtRanking, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRanking"));

		_goGuildBuffBuy = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Buff");
		// The buy button sits under the Buff child. Its price label is fixed from data here, while
		// the name label is filled later by UpdateGuildRaidBuffBuyInfo.
		_btnGuildBuffBuy = fcUIEventButtonClick.AddCompoent(_goGuildBuffBuy, _strBTNBuyBuff, true, gameObject).GetComponent<UIButton>();
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goGuildBuffBuy, "Price", ref _lblGuildBuffBuyPirce, false);
		_lblGuildBuffBuyPirce.text = fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goGuildBuffBuy, "ItemName", ref _lblGuildBuffBuyTypeName, false);
		_lblGuildBuffBuyTypeName.text = string.Empty;
		_goGuildBuffBuyDisableBG = fcSingleton<fcUIManager>.Instance.FindChild(_goGuildBuffBuy, "DisableBG");
		// The disabled overlay starts hidden. UpdateGuildRaidBuffBuyInfo shows it once the buy
		// limit is reached.
		_goGuildBuffBuyDisableBG.SetActive(false);
	}

	void Start()
	{
	}

	/// <summary>
	/// Dispatches a click by object name. Any name that matches no fixed button is checked against
	/// the four visit button names.
	/// </summary>
	void Event_Click(string strObjectName)
    {
        if (_strBTNClose == strObjectName)
        {
            Show(false);
            fcUIManager.m_MissionUI.p_MissionPanel.ResetGuildRaidInfoUpdateTime();
        }
        else if (_strBTNStart == strObjectName)
        { 
            // 레이드 이용 제한
            string strMsg = string.Empty;
            // sInfo and sData describe the planet the guild is already raiding, while planetKey is
            // the planet the mission panel shows. The two can differ.
            fcGuildRaidInfo sInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet);
            fcDataInfoPlanet sData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet, fcE_DATAINFO_TYPE.Planet);
            int planetKey = fcUIManager.m_MissionUI.p_MissionPanel.GetCurrentMissionKey();
            // A raid planet of 0 means the guild has no raid in progress, so the click asks to
            // open one.
            if (fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet == 0)
            {
                // Only r4 and r5 grades may open a raid. For other grades the click does nothing.
                if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcGuildManager.EGuildGrade.EGUILD_GRADE_r4 || 
                    fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcGuildManager.EGuildGrade.EGUILD_GRADE_r5)
                {
                    // Remaining cooldown. For example, 1 day and 2 hours left gives Days=1 and
                    // Hours=2 for the time string.
                    TimeSpan sTimeSpan = fcSingleton<fcGuildManager>.Instance.m_GuildRaidCoolTime - DateTime.Now;
                    if (DateTime.Now < fcSingleton<fcGuildManager>.Instance.m_GuildRaidCoolTime)
                    {
                        strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_CoolTime");
                        strMsg = fcSingleton<fcGameText>.Instance.GetTimeString(strMsg, sTimeSpan.Days, sTimeSpan.Hours, sTimeSpan.Minutes, sTimeSpan.Seconds);
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK, null);
                    }
                    else
                    {
                        strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Enter");
                        strMsg = strMsg.Replace("{guildname}", fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName);
                        fcDataInfoPlanet planet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(planetKey, fcE_DATAINFO_TYPE.Planet);
                        strMsg = strMsg.Replace("{planetname}", planet.m_strName);
                        // The span is roughly the configured attend cooldown in hours. For
                        // example, 30 hours splits into one day and six hours for the time string.
                        TimeSpan date = DateTime.Now.AddHours((double)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildBossAttendCoolTime) - DateTime.Now;
                        strMsg = fcSingleton<fcGameText>.Instance.GetTimeString(strMsg, date.Days, date.Hours, date.Minutes, date.Seconds); ;
                        // IsGuildRaidEnter receives the player's choice and sends the join request
                        // only on OK.
                        fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, IsGuildRaidEnter);
                    }
                }
            }
            else if (sInfo != null && sData != null)
            {
                if (planetKey != fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet)
                    return;
                fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons.m_GuildBoss, 0);
            }
        }
        else if (_strBTReward == strObjectName)
        {
            // Clicking the tab already shown returns early, so the slots are not redrawn.
            if (_eCurrentState == EGR_STATE.EGR_STATE_REWARD)
                return;
            _eCurrentState = EGR_STATE.EGR_STATE_REWARD;
            SetRaidRewardInfo();
        }
        else if (_strBTRanking == strObjectName)
        {
            if (_eCurrentState == EGR_STATE.EGR_STATE_RANKING)
                return;
            _eCurrentState = EGR_STATE.EGR_STATE_RANKING;
            SetRaidRankInfo();
        }
		else if (_strBTNBuyBuff == strObjectName)
		{
			// CheckCarat gates the purchase by the configured carat price. A false result ends the
			// click here.
			if (!fcPaymentConfirm.CheckCarat(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat))
				return;

			fcGuildRaidBuffInfo buffInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidBuffInfo(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet);
			if (buffInfo == null)
			{
				fcDebug.LogError("_strBTNBuyBuff : not found fcGuildRaidBuffInfo. (" + fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet + ")");
				return;
			}

			// The attack buff can be bought only up to a configured count for the raid planet. At
			// or above that count, an error box is shown instead.
			if (buffInfo._uGuildRaidBuffBuyCounts[(int)fcE_GuildRaidBuffType.GRBT_ATTACK] >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCount)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffError4"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			string strMessage = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffMessage");
			// {value} is the attack bonus after this purchase: the per-step value times (current
			// step + 1), truncated. For example, 5.0 per step at step 2 gives 15.
			strMessage = strMessage.Replace("{value}", fcGAME_TYPE.ConvertNumberToString(
				(int)(fcSingleton<fcDataManager>.Instance.m_OtherData.m_fGuildRaidBuffDamagePlusValue * (buffInfo._uGuildRaidBuffSteps[(int)fcE_GuildRaidBuffType.GRBT_ATTACK] + 1u))));
			strMessage = strMessage.Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat));

			// The request is sent by _ConfirmBuyGuildRaidBuff only if the player confirms.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmBuyGuildRaidBuff);
		}
		else
        {
            for (int i = 0; i < SLOTCOUNT; ++i )
            {
                // Slot i matches button VisitBtn(i+1). Rank info is read for the planet shown in
                // the mission panel, the same source SetRaidRankInfo drew the slots from.
                if (_strBTNVist + (i + 1) == strObjectName)
                {
                    int nPlanetNo = fcUIManager.m_MissionUI.p_MissionPanel.GetCurrentMissionKey();
                    fcGuildRaidRankInfo sInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidRankInfo(nPlanetNo);

                    // Without rank data there is no guild number to visit, so the click is
                    // ignored.
                    if (sInfo == null)
                        break;

                    // Visiting the viewer's own guild clears m_VisitGuildNo and changes scene
                    // directly. Any other guild is requested from the server by its guild number,
                    // and the main UI is flagged to show the guild UI.
                    if (sInfo.m_sRankInfo[i].m_lGuildNo == (long)fcSingleton<fcGuildManager>.Instance._ulGuildNo)
                    {
                        fcSingleton<fcGuildManager>.Instance.m_VisitGuildNo = 0;
                        fcSingleton<fcUIManager>.Instance.ChangeScene(8,3);
                    }
                    else
                    {
                        fcSingleton<fcGuildManager>.Instance.m_PrevUI = 0;
                        fcUIManager.m_MainUI.p_bShowGuildUI = true;
                        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.GetGuildInfoReq(sInfo.m_sRankInfo[i].m_lGuildNo);
                        fcUIManager.m_GuildUI.p_ePart = fcE_GUILD_PART.none;
                    }

                    // Only one visit button can match, so the loop stops after handling it.
                    break;
                }
            }
        }
    }

    //레이드 시작
    void IsGuildRaidEnter(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // The mission key is the mission panel's planet step index plus one, e.g. index 2 sends
        // key 3, together with the current mission grade.
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            int nMissionKey = fcUIManager.m_MissionUI.p_MissionPanel.p_iMissionPlanetStepIndex + 1;
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_JoinGuildRaidReq((int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade, nMissionKey);
        }
    }

    public void Show(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);
        // Each show or hide resets the view to ranking, so reopening always starts on the ranking
        // list.
        _eCurrentState = EGR_STATE.EGR_STATE_RANKING;

        if(bShow)
        {
            SetRaidInfo();
        }

        // The mission panel's effect is visible only while this panel is hidden.
        if (fcUIManager.m_MissionUI.p_MissionPanel.p_scEffect != null)
            fcSingleton<fcUIManager>.Instance.SetActive(fcUIManager.m_MissionUI.p_MissionPanel.p_scEffect.gameObject, !bShow);
    }

    /// <summary>
    /// Redraws the slots for the current tab, then reapplies the start button, buff button and tip
    /// rules in SetCommonText.
    /// </summary>
    public void SetRaidInfo()
    {
        switch (_eCurrentState)
        {
            case EGR_STATE.EGR_STATE_RANKING:
                SetRaidRankInfo();
                break;
            case EGR_STATE.EGR_STATE_REWARD:
                SetRaidRewardInfo();
                break;
        }

        SetCommonText();
    }

    public void SetElapsedTime(fcGuildRaidInfo data)
    {
        string strTime;
        // TimeSpan parts share the span's sign, so the label is hidden only when days, hours and
        // minutes are all negative.
        TimeSpan date = DateTime.Now - data.m_dtOpenRemain;
        if (date.Days >= 0 || date.Hours >= 0 || date.Minutes >= 0)
        {
            // Shows the two largest units, e.g. 1d 3h, 2h 15m, or 5m 40s when under an hour.
            if(date.Days > 0)
            {
                strTime = date.Days.ToString() + "d " + date.Hours.ToString() + "h";
            }
            else if(date.Hours > 0 )
            {
                strTime = date.Hours.ToString() + "h " + date.Minutes.ToString() + "m";
            }
            else
            {
                strTime = date.Minutes.ToString() + "m " + date.Seconds.ToString() + "s";
            }

            _scElapsedTime.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_ElapsedTime") + " " + strTime;
            _scElapsedTime.enabled = true;
        }
        else
        {
            _scElapsedTime.enabled = false;
        }
    }

    /// <summary>
    /// Fills the damage bonus label from m_iIncreaseDamage. The argument is dereferenced without a
    /// check, so it must be non-null.
    /// </summary>
    public void SetElasedBuff(fcGuildRaidRankInfo guildraidrank)
    {
        string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_ElapsedBuff");
        strMsg = strMsg.Replace("{n}", guildraidrank.m_iIncreaseDamage.ToString());
        _scElapsedBuff.text = strMsg;
        _scElapsedBuff.enabled = true;
    }

    /// <summary>
    /// Draws the ranking view for the planet shown in the mission panel. Raid info gives the state,
    /// rank info gives the slots and boss, and planet data gives the title and reward group.
    /// </summary>
    public void SetRaidRankInfo()
    {
        int nPlanetNo = fcUIManager.m_MissionUI.p_MissionPanel.GetCurrentMissionKey();
        fcGuildRaidInfo sGuildRaidInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo(nPlanetNo);
        fcGuildRaidRankInfo sGuildRaidRankInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidRankInfo(nPlanetNo);
        fcDataInfoPlanet planetData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(nPlanetNo, fcE_DATAINFO_TYPE.Planet);
        // The tip and both elapsed labels are cleared first. Only the running state turns the
        // elapsed labels back on.
        _scTip.text = string.Empty;
        _scPlanetTitle.text ="[" +  planetData.m_strName + "]";
        // Line breaks in the planet name are removed so the title stays on one line.
        _scPlanetTitle.text = _scPlanetTitle.text.Replace("\n", string.Empty);
        _scElapsedTime.enabled = false;
        _scElapsedBuff.enabled = false;

        // With no raid info for this planet, the panel closes with a no-data message and the guild
        // count shows 0.
        if (sGuildRaidInfo == null)
        {
            Show(false);
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Not_Data"), fcE_MESSAGEBOX_TYPE.OK);

            _scGuildCount.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Raid_GuildCount");
            _scGuildCount.text = _scGuildCount.text.Replace("{Value}", "0");
            return;
        }

        switch (sGuildRaidInfo.m_eState)
        { 
            // While waiting, the panel stays open only if at least one slot has a positive score.
            // Otherwise it closes with the no-data message.
            case fcE_GUILD_RAID_STATE.GRS_WAIT:
                bool bRankData = false;
                if (sGuildRaidRankInfo == null)
                {
                    Show(false);
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Not_Data"), fcE_MESSAGEBOX_TYPE.OK);
                    return;
                }

                for(int i = 0; i < SLOTCOUNT; ++i)
                {
                    if(sGuildRaidRankInfo.m_sRankInfo[i].m_iScore > 0)
                    {
                        bRankData = true;
                    }
                }

                if (!bRankData)
                {
                    Show(false);
                    fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Not_Data"), fcE_MESSAGEBOX_TYPE.OK);
                    return;
                }

                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
                break;
            case fcE_GUILD_RAID_STATE.GRS_RUN:
                // Running raid: elapsed time and buff labels are shown, and SetCommonText sets the
                // buttons.
                SetElapsedTime(sGuildRaidInfo);
                SetElasedBuff(sGuildRaidRankInfo);
                SetCommonText();
                break;
            case fcE_GUILD_RAID_STATE.GRS_END:
                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
				break;
        }

        if (sGuildRaidRankInfo != null)
        {
            bool bAppearMyGuild = false;
            for (int i = 0; i < SLOTCOUNT; ++i)
            {
                // Slots with a score of 0 or less are hidden. Slot 3 is also hidden when the
                // viewer's guild already appeared in slots 0 to 2, so it only ever shows an entry
                // from outside the top three.
                if (sGuildRaidRankInfo.m_sRankInfo[i].m_iScore <= 0 || (bAppearMyGuild && i == 3))
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_goSlot[i], false);
                    continue;
                }

                fcSingleton<fcUIManager>.Instance.SetActive(_goSlot[i], true);
                fcSingleton<fcUIManager>.Instance.SetActive(_goVisitButton[i], true);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "RewardLabel", " ");
                
                string strMsg = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Attack_Raid_Memeber");
                strMsg = strMsg.Replace("{n}", sGuildRaidRankInfo.m_sRankInfo[i].m_iAttendMemberCount.ToString());
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Count", strMsg);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Name", sGuildRaidRankInfo.m_sRankInfo[i].m_strGuildName);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Score", sGuildRaidRankInfo.m_sRankInfo[i].m_iScore.ToString());
                _goGuildIcon[i].enabled = true;

                // The viewer's guild row gets a gold tint, and its rank is replaced by
                // m_iMyGuildRank. This lets slot 3 show the guild's real position, e.g. 12.
                if (sGuildRaidRankInfo.m_sRankInfo[i].m_lGuildNo == (long)fcSingleton<fcGuildManager>.Instance._ulGuildNo)
                {
                    _goSlotBG[i].color = new Color(1.0f, 0.8627451f, 0.5372549f, 1.0f);
                    sGuildRaidRankInfo.m_sRankInfo[i].m_iGuildRaidRank = sGuildRaidRankInfo.m_iMyGuildRank;
                    bAppearMyGuild = true;
                }
                else
                {
                    _goSlotBG[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }

                // Ranks below 4 rely on the rank icon with a blank label. Higher ranks hide the
                // icon (slot 3 has none) and print the number. This method never re-enables the
                // icon; SetRaidRewardInfo turns it back on for slots 0 to 2.
                if (sGuildRaidRankInfo.m_sRankInfo[i].m_iGuildRaidRank < 4)
                {
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Rank", " ");
                }
                else
                {
                    if (i != 3)
                    {
                        _goRankIcon[i].enabled = false;
                    }

                   fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Rank", sGuildRaidRankInfo.m_sRankInfo[i].m_iGuildRaidRank.ToString());
                }

                fcSingleton<fcUIManager>.Instance.SetGuildIcon(_goGuildIcon[i], sGuildRaidRankInfo.m_sRankInfo[i].m_iGuildRank, sGuildRaidRankInfo.m_sRankInfo[i].m_lGuildNo);
            }

            _scGuildCount.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Raid_GuildCount");
            _scGuildCount.text = _scGuildCount.text.Replace("{Value}", sGuildRaidRankInfo.m_iGuildCount.ToString());
            // The boss block runs only for a positive boss key that has character data and a
            // matching guild boss reward entry.
            if (sGuildRaidRankInfo.m_iBossKey > 0)
            {
                fcDataInfoCharacter bossData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(sGuildRaidRankInfo.m_iBossKey, fcE_DATAINFO_TYPE.Character);
                if (bossData != null)
                {
                    _spBossIcon.spriteName = bossData.m_strIconName;
                    _spBossIcon.MakePixelPerfect();
                    _scBossName.text = bossData.m_strName;
                    fcDataInfoReward rewardData = fcSingleton<fcDataManager>.Instance.m_OtherData.GetGuildBossReward(planetData.m_iGuildBossGroupKey, sGuildRaidRankInfo.m_iBossKey);
                    if (rewardData != null)
                    {
                        fcCharacterStates sStates = new fcCharacterStates();
                        sStates.SetStates(bossData, rewardData.m_iParam1, 0);

                        // HP ratio: e.g. 500 of 1000 gives 0.5. A boss still alive whose ratio
                        // comes out as 0 gets a minimum bar of 0.015.
                        _scHP.sliderValue = (float)sGuildRaidRankInfo.m_iBossHP / (float)sGuildRaidRankInfo.m_iBossMaxHP;
                        if (_scHP.sliderValue == 0 && sGuildRaidRankInfo.m_iBossHP > 0)
                            _scHP.sliderValue = 1.5f/(float)100;

                        // The percent is truncated. For example, 4 HP of 1000 gives 0, which is
                        // shown as 1% while the boss is alive.
                        int HP = (int)((_scHP.sliderValue) * 100);
                        if (HP == 0 && sGuildRaidRankInfo.m_iBossHP > 0)
                            _scPercent.text = "1%";
                        else
                            _scPercent.text = ((int)((_scHP.sliderValue) * 100)).ToString() + "%";
                    }
                }
            }
        }
        else
        {
            // With no rank data, all slots are hidden.
            for (int i = 0; i < SLOTCOUNT; ++i)
            {
                fcSingleton<fcUIManager>.Instance.SetActive(_goSlot[i], false);
            }
        }
    }

    /// <summary>
    /// Reuses the four slots for the reward tiers in m_DataGuildRaidReward rows 0 to 3, so that
    /// table needs at least four entries. Ranking fields are blanked and visit buttons hidden.
    /// </summary>
    public void SetRaidRewardInfo()
    {
        for (int i = 0; i < SLOTCOUNT; ++i)
        {
            string strReward = string.Empty;
            fcSingleton<fcUIManager>.Instance.SetActive(_goSlot[i], true);
            fcDataInfoOtherType sData = fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataGuildRaidReward[i];
            fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Name", " ");
            fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Score", " ");
            fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Count", " ");
            fcSingleton<fcUIManager>.Instance.SetActive(_goVisitButton[i], false);
            // Resets the own-guild tint left over from the ranking view.
            _goSlotBG[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            switch (i)
            {
                case 0:
                    _goGuildIcon[i].enabled = true;
                    // The sprite suffix cycles with the mission grade, e.g. grade 4 gives
                    // GuardianGuildIcon1.
                    int iIndex = (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade % 3;
                    _goGuildIcon[i].spriteName = "GuardianGuildIcon" + iIndex;
                    _goRankIcon[i].enabled = true;
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Rank", " ");
                    // Only the first tier gets the extra Reward1 line ahead of the common reward
                    // text.
                    strReward = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Reward1") + "\n";
                    break;
                case 1:
                    _goGuildIcon[i].enabled = false;
                    _goRankIcon[i].enabled = true;
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Rank", " ");
                    break;
                case 2:
                    _goGuildIcon[i].enabled = false;
                    _goRankIcon[i].enabled = true;
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Rank", " ");
                    break;
                case 3:
                    _goGuildIcon[i].enabled = false;
                    // Slot 3 covers a rank range from 4 to m_Param1, e.g. a Param1 of 10 shows
                    // 4~10.
                    fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "Rank", (i + 1) + "~" + sData.m_Param1);
                    break;
            }
            // {n} and {m} take Param2 and Param3 from the tier's row.
            strReward += fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Reward2");
            strReward = strReward.Replace("{n}", sData.m_Param2.ToString());
            strReward = strReward.Replace("{m}", sData.m_Param3.ToString());
            fcSingleton<fcUIManager>.Instance.SetUILabel(_goSlot[i], "RewardLabel", strReward);
        }
    }

    /// <summary>
    /// Sets the start button, buff button and tip for the viewed planet. In a running raid the
    /// cases are checked in order: a viewer without a guild gets the join tip. A guild raiding this
    /// planet gets battle start. A guild raiding elsewhere gets a tip naming that planet. A
    /// guardian guild gets the guardian tip. Otherwise r4 and r5 see the enter button and other
    /// grades see a wait tip.
    /// </summary>
    void SetCommonText()
    {
        int nPlanetNo = fcUIManager.m_MissionUI.p_MissionPanel.GetCurrentMissionKey();
        fcGuildRaidInfo sInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo(nPlanetNo);
        fcGuildRaidRankInfo sRankInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidRankInfo(nPlanetNo);

        // Without raid info, this method returns before changing anything, so the buttons keep
        // their previous state.
        if (sInfo == null)
            return;

        switch (sInfo.m_eState)
        {
            case fcE_GUILD_RAID_STATE.GRS_WAIT:
                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
				break;
            case fcE_GUILD_RAID_STATE.GRS_RUN:
                if (fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0)
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
					fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
					_scTip.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_JoinGuild");
                }
                else
                {
                    fcGuildRaidInfo myRaidInfo = fcSingleton<fcGuildManager>.Instance.GetRaidInfo(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet);
                    fcDataInfoPlanet myPlanetData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet, fcE_DATAINFO_TYPE.Planet);
                    if (fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet != 0 && nPlanetNo == fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet)
                    {
                        fcSingleton<fcUIManager>.Instance.SetUILabel(_goStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_BattleStart"));
                        _scTip.text = string.Empty;
                        fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, true);
                    }
                    else if(myRaidInfo != null && myPlanetData != null)
                    {
                        _scTip.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Enter_Raid");
                        _scTip.text = _scTip.text.Replace("{planet}", myPlanetData.m_strName);
                        fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
						fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
					}
                    else
                    {
                        // A nonzero result from IsGuardian is used as a planet key to name the
                        // guarded planet in the tip.
                        int iIndex = fcSingleton<fcGuildManager>.Instance.IsGuardian((long)fcSingleton<fcGuildManager>.Instance._ulGuildNo);
                        if (iIndex != 0)
                        {
                            fcDataInfoPlanet sPlanetData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(iIndex, fcE_DATAINFO_TYPE.Planet);
                            if (sPlanetData != null)
                            {
                                _scTip.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Guardian");
                                _scTip.text = _scTip.text.Replace("{planet}", sPlanetData.m_strName);
                                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
								fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
							}
                        }
                        else
                        {
                            if (fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcGuildManager.EGuildGrade.EGUILD_GRADE_r4 ||
                                fcSingleton<fcGuildManager>.Instance.m_iMyGrade == (int)fcGuildManager.EGuildGrade.EGUILD_GRADE_r5)
                            {
                                // The start button doubles as the enter button here, with its
                                // label switched to match.
                                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, true);
                                fcSingleton<fcUIManager>.Instance.SetUILabel(_goStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Enter"));
                                _scTip.text = string.Empty;
                            }
                            else
                            {
                                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
                                _scTip.text = fcSingleton<fcGameText>.Instance.GetText("Guild_Raid_Enter_Wait");
                            }
                        }
                    }

					// 버프 구입
					if (fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet != 0 && nPlanetNo == fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet)
                    {
						fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, true);
						UpdateGuildRaidBuffBuyInfo();
					}
					else
                    {
						fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
					}						
				}
                break;
            case fcE_GUILD_RAID_STATE.GRS_END:
                fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
				break;
        }

        // Final override: with no rank data or a boss at 0 HP or less, neither button is shown,
        // whatever the state branches set.
        if (sRankInfo == null || sRankInfo.m_iBossHP <= 0)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goStartBtn, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_goGuildBuffBuy, false);
		}
    }

	/// <summary>
	/// Shows the attack bonus the next purchase gives and disables the button once the buy count
	/// reaches the configured limit.
	/// </summary>
	public void UpdateGuildRaidBuffBuyInfo()
	{
		fcGuildRaidBuffInfo buffInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidBuffInfo(fcSingleton<fcGuildManager>.Instance.m_GuildRaidPlanet);
		if (buffInfo == null)
			return;

		// 공격력 상승
		float fAttPlusValue = fcSingleton<fcDataManager>.Instance.m_OtherData.m_fGuildRaidBuffDamagePlusValue * (buffInfo._uGuildRaidBuffSteps[(int)fcE_GuildRaidBuffType.GRBT_ATTACK] + 1u);
		string strBuffMessage = string.Empty;
		strBuffMessage = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossBattle_BuyBuffTypeName");
		strBuffMessage = strBuffMessage.Replace("{value}", ((int)fAttPlusValue).ToString());
		_lblGuildBuffBuyTypeName.text = strBuffMessage;

		// At the limit, the overlay is shown and the button disabled. Below it, both are reversed,
		// so the state follows each refresh.
		if (buffInfo._uGuildRaidBuffBuyCounts[(int)fcE_GuildRaidBuffType.GRBT_ATTACK] >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCount)
		{
			_goGuildBuffBuyDisableBG.SetActive(true);
			_btnGuildBuffBuy.isEnabled = false;
		}
		else
		{
			_goGuildBuffBuyDisableBG.SetActive(false);
			_btnGuildBuffBuy.isEnabled = true;
		}
	}

	void _ConfirmBuyGuildRaidBuff(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{ 
		// Sends the attack buff purchase with the configured carat price after OK. Cancel does
		// nothing.
		if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_BuyGuildRaidBuffReq(
				fcE_GuildRaidBuffType.GRBT_ATTACK, fcSingleton<fcDataManager>.Instance.m_OtherData.m_iGuildRaidBuffBuyCarat);
		}
	}
}
