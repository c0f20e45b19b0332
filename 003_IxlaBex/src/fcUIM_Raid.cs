/*
 * Runs a raid screen. Awake registers the named buttons, localizes their labels, finds the child
 * labels and panels, and hides a separate draggable ranking UI that it looks up by scene name.
 * ChangeScene switches between the reward panel and the ranking panels according to a part value.
 * Event_Click maps each button name to a part or to another UI mode. Callers fill the public
 * fields before SetData, which writes league, rank, percentile and score and then refreshes the
 * current part. Ranking rows are kept in one list per part, indexed by the enum value, and only
 * reach the drag panel through AddRanking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of ranking values built by callers and stored through AddRankingData. It holds both
/// per-player fields and guild fields, and nothing here enforces which of them a given row fills.
/// </summary>
public class fcUIM_RankingData
{
    /// <summary>
    /// Defaults to an empty string, so an unset name or icon shows as blank instead of null.
    /// </summary>
    public string m_strName = String.Empty;
    public string m_strIcon = String.Empty;
    public int m_iLevel;
    public int m_iRanking;
    public int m_iScore;

    public fcE_RANKINGTYPE m_eRankingType;

    public int m_iWorldRanking;
    public ulong m_ulGuildNo;
    public int m_iGuildParticipant;
    public int m_iGuildPoit;
    public int m_iGuildRanking;
    public string m_strGuildName = String.Empty;
    public int m_iGuildLevel;

    public fcE_GRADE_TYPE m_eDarkRaidRewardGrade;
}
/// <summary>
/// 세계수 레이드.
/// </summary>
public class fcUIM_Raid : MonoBehaviour
{
    /// <summary>
    /// Child object names. AddCompoent registers each button by this name, and Event_Click compares
    /// the clicked name against the same strings, so a renamed prefab object must be renamed here
    /// too.
    /// </summary>
    const string _StartBtn = "StartBtn";
    const string _RankingBtn = "RankingBtn";
    const string _RankingGuildBtn = "GuildRankingBtn";
    const string _RewardBtn = "RewardBtn";
    const string _HeroBtn = "HeroBtn";
    const string _CloseBtn = "CloseButton";
    const string _EventCloseBtn = "EventCloseButton";
    const string _ExplainBtn = "ExplainBtn";

    fcUIM_Raid_RewardPanel _scRewardPanel;
    public fcUIM_Raid_RewardPanel p_scRewardPanel { get { return _scRewardPanel; } }
    fcUIM_Raid_RankingPanel _scRankingPanel;
    public fcUIM_Raid_RankingPanel p_scRankingPanel { get { return _scRankingPanel; } }
    fcUIM_Raid_RankingDragPanel _scDragRankingPanel;
    public fcUIM_Raid_RankingDragPanel p_scDragRankingPanel { get { return _scDragRankingPanel; } }
    GameObject _DraggablelUI;
    /// <summary>
    /// Current part. It keeps the enum's default value until ChangeScene first sets it, and
    /// SetData, SetGuildButtonText and the guild button toggle all branch on it.
    /// </summary>
    fcE_RAID_PART _ePart;
    /// <summary>
    /// Kept in a field because its label is swapped between the all-guild and my-guild texts and
    /// restored in OnDisable.
    /// </summary>
    GameObject _GuildRankingBtn;

    GameObject _goExplainFocus;

    // 보스 hp
    public int m_iBoss_hp;
    // 총 참여자 수
    public int m_iTotal_participant;
    // 플레이어 등수
    public int m_iPlayer_rank;
    // 플레이어 보상 수령 완료 여부
    public int m_iRewarded;
    // 플레이어 누적 타격 점수
    public int m_iPlayer_Scroe;
    // 전체 보스에 대한 공격 횟수
    public int m_iBattleCount;

    // 세계수 현황
    UILabel _scWorldCount;
    // My 등수
    UILabel _scMyRanking;
    // My 타격점수
    UILabel _scMyScore;
    // 전투 남은 날짜
    UILabel _scRemainTime;
    // 전체 플레이어의 레이드 리그 진급 가능 인원
    string _strLeagueUpTooltip = string.Empty;
    // 플레이어의 레이드 리그	
    UILabel _scMyLeague;

    // 랭킹 종류
    const int RANK_COUNT = 5;
    // 랭킹 저장
    List<fcUIM_RankingData>[] _RankingDataList = new List<fcUIM_RankingData>[RANK_COUNT];
    // 이벤트 배율
    GameObject _goEventPanel;
    // 이벤트 툴팁
    GameObject _goTooltip;

    /// <summary>
    /// Set by ChangeScene and cleared by OnDisable, so the season number is saved once for each
    /// time the screen is shown.
    /// </summary>
    bool _bShow;

    /// <summary>
    /// Toggle of the reward button, forced on when the Reward part opens so the tab highlight
    /// matches the visible panel.
    /// </summary>
    UIToggle _firstButtonToggle;

    void Awake()
    {
        // Allocates all RANK_COUNT (5) lists before anything else, so AddRankingData and
        // GetRankingData can index any slot. Part values used for rankings must stay below 5.
        for (int i = 0; i < RANK_COUNT; ++i)
        {
            _RankingDataList[i] = new List<fcUIM_RankingData>();
        }

        GameObject InstanceButtonObj;

        // 출진 버튼
        InstanceButtonObj = fcUIEventButtonClick.AddCompoent(this.gameObject, _StartBtn);
        // The font scale is applied only when SetUILabel hands back a label object; on null the
        // button keeps its default scale.
        GameObject InstanceLabelObj = fcSingleton<fcUIManager>.Instance.SetUILabel(InstanceButtonObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_Start"));
        if (InstanceLabelObj != null)
        {
            InstanceLabelObj.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_WORLDBOSS_BUTTON, InstanceLabelObj.transform.localScale);
        }

        // 순위 버튼.
        InstanceButtonObj = fcUIEventButtonClick.AddCompoent(this.gameObject, _RankingBtn);
        InstanceLabelObj = fcSingleton<fcUIManager>.Instance.SetUILabel(InstanceButtonObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRanking"));
        if (InstanceLabelObj != null)
        {
            InstanceLabelObj.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_WORLDBOSS_BUTTON, InstanceLabelObj.transform.localScale);
        }

        // 길드 순위 버튼.
        _GuildRankingBtn = fcUIEventButtonClick.AddCompoent(this.gameObject, _RankingGuildBtn);
        InstanceLabelObj = fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingGuild"));
        if (InstanceLabelObj != null)
        {
            InstanceLabelObj.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_WORLDBOSS_BUTTON, InstanceLabelObj.transform.localScale);
        }

        // 레이드 보상
        InstanceButtonObj = fcUIEventButtonClick.AddCompoent(this.gameObject, _RewardBtn);
        // Reads the toggle before the label is set; ChangeScene relies on this reference being
        // non-null.
        _firstButtonToggle = InstanceButtonObj.GetComponent<UIToggle>();

        InstanceLabelObj = fcSingleton<fcUIManager>.Instance.SetUILabel(InstanceButtonObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnReward"));
        if (InstanceLabelObj != null)
        {
            InstanceLabelObj.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_WORLDBOSS_BUTTON, InstanceLabelObj.transform.localScale);
        }

        // 영웅 Button
        InstanceButtonObj = fcUIEventButtonClick.AddCompoent(this.gameObject, _HeroBtn);
        InstanceLabelObj = fcSingleton<fcUIManager>.Instance.SetUILabel(InstanceButtonObj, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Hero"));
        if (InstanceLabelObj != null)
        {
            InstanceLabelObj.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_WORLDBOSS_BUTTON, InstanceLabelObj.transform.localScale);
        }

        // CLOSE Button
        fcUIEventButtonClick.AddCompoent(this.gameObject, _CloseBtn);


        // My 등수
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "MyRank", ref _scMyRanking);
        // My 타격점수
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "MyScore", ref _scMyScore);
        // 세계수 현황
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "WorldCount", ref _scWorldCount);
        // 전투 남은 날짜
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "RemainTime", ref _scRemainTime);
        // 플레이어의 레이드 리그
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "MyLeague", ref _scMyLeague);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Raid_RewardPanel>(this.gameObject, "RewardPanel", ref _scRewardPanel);
        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Raid_RankingPanel>(this.gameObject, "RankingPanel", ref _scRankingPanel);

        // GameObject.Find searches the whole scene and returns only active objects, so the drag UI
        // must be active when Awake runs. It is hidden a few lines later.
        _DraggablelUI = GameObject.Find("DragRaidRanking");

        // When the drag UI is missing, Awake returns here, and the main panel labels, the boss HP
        // label and the explain button with its focus effect are never set up.
        if (_DraggablelUI == null)
        {
            fcDebug.LogError("Faild find DragRaidRanking!", "None");
            return;
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Raid_RankingDragPanel>(_DraggablelUI, "DragUIPanel", ref _scDragRankingPanel);
        // Gives the drag panel a reference to its root object.
        _scDragRankingPanel.m_DragUI = _DraggablelUI;

        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);

        GameObject objMainPanel = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "MainPanel");
        if (objMainPanel != null)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "UserCountLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_UserCount"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "RankingLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_Ranking"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "ScoreLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_Scroe"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "LeagueLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_League"));
        }
        // Uses _scRewardPanel without a null check, so the RewardPanel child must exist.
        fcSingleton<fcUIManager>.Instance.SetUILabel(_scRewardPanel.gameObject, "BossHPLabel", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_HP"));

        // 설명
        GameObject exPlanationButton = fcUIEventButtonClick.AddCompoent(gameObject, _ExplainBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(exPlanationButton, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_ExplainButton"));
        // The focus effect is created and then hidden at once. ChangeScene later shows it
        // according to the shared isFocusRaidNormalExplain flag.
        fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goExplainFocus, exPlanationButton, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f));
        fcSingleton<fcUIManager>.Instance.SetActive(_goExplainFocus, false);
    }

    /// <summary>
    /// 이벤트 배율 설정
    /// </summary>
    void SetEventPanel()
    {
        // Fills the event panel texts from m_OtherData. Every lookup here starts from
        // _goEventPanel.
        GameObject objMainPanel = fcSingleton<fcUIManager>.Instance.FindChild(_goEventPanel, "MainPanel");
        fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Event"));

        objMainPanel = fcSingleton<fcUIManager>.Instance.FindChild(_goEventPanel, "Subtitle");
        int iLuckyNumber = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWorldBossLuckyEventNumber;
        string strText = fcSingleton<fcGameText>.Instance.GetText("RaidEventTile");
        // Writes the lucky number three times in a row, so 7 replaces {n} with "777".
        strText = strText.Replace("{n}", String.Format("{0}", iLuckyNumber) + String.Format("{0}", iLuckyNumber) + String.Format("{0}", iLuckyNumber));
        fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "Title", strText);

        objMainPanel = fcSingleton<fcUIManager>.Instance.FindChild(_goEventPanel, "RewardDesc");
        // Always fills exactly four rows. It reads entries 0 to 3 of m_DataWorldBossLuckyEvent, so
        // that list needs at least four items, and it writes labels suffixed 1 to 4.
        for (int i = 0; i < 4; ++i)
        {
            fcDataInfoOtherType scData = fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldBossLuckyEvent[i];
            strText = fcSingleton<fcGameText>.Instance.GetText("RaidEvent1");
            strText = strText.Replace("{n}", String.Format("{0}", iLuckyNumber));
            strText = strText.Replace("{m}", String.Format("{0}", scData.m_Param1));
            fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "RewardDesc" + (i + 1).ToString(), strText);
            // Param2 is shown as a multiplier, for example 5 becomes "x 5".
            fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "RewardCarat" + (i + 1).ToString(), "x " + scData.m_Param2.ToString());
        }

        objMainPanel = fcSingleton<fcUIManager>.Instance.FindChild(_goEventPanel, "Event");
        strText = fcSingleton<fcGameText>.Instance.GetText("RaidEvent2");
        strText = strText.Replace("{n}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWorldBossJoinBonus));

        fcSingleton<fcUIManager>.Instance.SetUILabel(objMainPanel, "EventDesc", strText);

        // Registers the event close button. This is the only place _EventCloseBtn is registered.
        fcUIEventButtonClick.AddCompoent(this.gameObject, _EventCloseBtn);
    }

    public void OnDisable()
    {
        // The drag UI is found by scene name rather than as a child, so it is hidden here
        // explicitly when this screen turns off.
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);
        // 다른 곳에서는 '레이드 순위' 버튼이 사용됨. 버튼 이름을 원상태로 돌려놔야함..
        fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingGuild"));

        // Saves the season number only if ChangeScene ran since the last disable.
        if (_bShow == true)
        {
            fcSingleton<fcUserConfig>.Instance.SetRaidSeasonNo();
            _bShow = false;
        }
    }

    public void ChangeScene(int iPart)
    {
        // Hides every panel first, so only the one chosen below stays visible.
        fcSingleton<fcUIManager>.Instance.SetActive(_scRewardPanel.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_scRankingPanel.gameObject, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goEventPanel, false);

        // The int is cast without a range check. A value that matches no case leaves all panels
        // hidden, but _bShow is still set.
        _ePart = (fcE_RAID_PART)iPart;

        switch (_ePart)
        {
            case fcE_RAID_PART.Reward:
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scRewardPanel.gameObject, true);
                    // Entering Reward asks the reward panel for fresh info and triggers the
                    // "WorldRaid" tutorial.
                    _scRewardPanel.SendInfoReq();
                    fcSingleton<fcTutorialManager>.Instance.SetTutorial("WorldRaid");

                    _firstButtonToggle.value = true;
                    break;
                }
            // All five ranking parts share one panel. Init receives the exact part so it can tell
            // them apart.
            case fcE_RAID_PART.Ranking: // 개인 랭킹
            case fcE_RAID_PART.Ranking_Total: // 개인 랭킹 종합
            case fcE_RAID_PART.Ranking_Guild: // 길드 랭킹
            case fcE_RAID_PART.Ranking_MyGuild: // 내 길드 랭킹
            case fcE_RAID_PART.Ranking_Best: // 난이도별 랭킹
                {
                    fcSingleton<fcUIManager>.Instance.SetActive(_scRankingPanel.gameObject, true);
                    fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, true);
                    _scRankingPanel.Init(_ePart);

                    break;
                }
        }

        // The explain focus follows the shared flag, which Event_Click clears once the explanation
        // has been opened.
        fcSingleton<fcUIManager>.Instance.SetActive(_goExplainFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidNormalExplain);
        _bShow = true;
    }

    /// <summary>
    /// The public fields and the reward panel's p_iMyRaidGrade must be set before this call.
    /// Passing false skips rebuilding the ranking rows, while guild button text is still updated.
    /// </summary>
    public void SetData(bool bUpdateRanking = true)
    {
        // 등급 보상 정보
        fcDataInfoOtherType scData;
        int iPlayerLeaguegrade = 0;
        // Looks for the grade row whose Param3 equals the player's grade, then takes that row's
        // key and its Param2 as the league grade.
        for (int i = 0; i < fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidGrade.Count; ++i)
        {
            scData = fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataWorldRaidGrade[i];
            if (scData.m_Param3 == _scRewardPanel.p_iMyRaidGrade)
            {
                _scRewardPanel.p_iMyRaidGradeKey = scData.m_iKey;
                iPlayerLeaguegrade = scData.m_Param2;
                break;
            }
        }
        // key를 찾지 못한 경우
        if (_scRewardPanel.p_iMyRaidGradeKey == -1)
        {
            // No row matched and the key is still -1, so the key falls back to 2001 with grade 0.
            // The key is not reset before the loop, so a key found by an earlier call is kept when
            // nothing matches.
            fcDebug.Log("[fUIM_Raid] User Raid key is wrong", "None");
            _scRewardPanel.p_iMyRaidGradeKey = 2001;
            iPlayerLeaguegrade = 0;
        }

        string strConvertLeaguegrade = fcSingleton<fcGameText>.Instance.GetText("UI_Lable_Raid_LeagueUpMessage");
        // {n} gets the league grade plus one; for example, Param2 of 3 gives "4".
        strConvertLeaguegrade = strConvertLeaguegrade.Replace("{n}", (iPlayerLeaguegrade + 1).ToString());
        _strLeagueUpTooltip = strConvertLeaguegrade;
        // The tooltip is turned on for any grade except 1, and it is never turned off here.
        if (_scRewardPanel.p_iMyRaidGrade != 1)
        {
            fcSingleton<fcUIManager>.Instance.SetActive(_goTooltip, true);
        }


        // Shows the league text followed by a space and the raw grade number.
        _scMyLeague.text = fcSingleton<fcGameText>.Instance.GetText("UI_Lable_Raid_MyLeagueGrade");
        _scMyLeague.text += " " + _scRewardPanel.p_iMyRaidGrade.ToString();

        // 세계수 현황
        _scWorldCount.text = fcGAME_TYPE.ConvertNumberToString(m_iTotal_participant);
        // My 등수
        _scMyRanking.text = fcGAME_TYPE.ConvertNumberToString(m_iPlayer_rank);
        // The percentile is added only when both counts are positive, which also rules out a
        // division by zero.
        if (m_iTotal_participant > 0 && m_iPlayer_rank > 0)
        {

            // Rounds the percentile up. Rank 123 of 1000 gives 12.3, which truncates to 12, and
            // the leftover 0.3 bumps it to 13. Rank 100 of 1000 gives exactly 10 with no bump.
            float fRaking = (((float)m_iPlayer_rank / (float)m_iTotal_participant) * 100.0f);
            int iTopRanking = (int)fRaking;           
            if ((fRaking - iTopRanking) > 0)
            {
                iTopRanking += 1;
            }

            // Ranks 1 to 50 show only the plain number. Beyond 50, a "top N%" text is appended.
            if (m_iPlayer_rank > 50)
            {
                // Caps the value at 100 for the case where the rank is larger than the participant
                // count.
                if (iTopRanking > 100)
                {
                    iTopRanking = 100;
                }


                string strText = fcSingleton<fcGameText>.Instance.GetText("RaidTopRankingPercent");
                strText = strText.Replace("{Value}", iTopRanking.ToString());

                _scMyRanking.text += " " + strText;
            }
        }

        // My 타격점수
        _scMyScore.text = fcGAME_TYPE.ConvertNumberToString(m_iPlayer_Scroe);

        // Refreshes only the visible part. Reward gets the boss HP and battle count; ranking parts
        // rebuild their rows from the stored lists.
        switch (_ePart)
        {
            case fcE_RAID_PART.Reward:
                _scRewardPanel.Init(m_iBoss_hp, m_iBattleCount);
                break;
            case fcE_RAID_PART.Ranking:
                if (bUpdateRanking == true)
                    AddRanking(fcE_RAID_PART.Ranking);
                break;
            case fcE_RAID_PART.Ranking_Total:
                if (bUpdateRanking == true)
                    AddRanking(fcE_RAID_PART.Ranking_Total);
                break;
            case fcE_RAID_PART.Ranking_Best:
                if (bUpdateRanking == true)
                    AddRanking(fcE_RAID_PART.Ranking_Best);
                break;
            case fcE_RAID_PART.Ranking_Guild:
            case fcE_RAID_PART.Ranking_MyGuild:
                if (bUpdateRanking == true)
                {
                    AddRanking(_ePart);
                }
                SetGuildButtonText();
                break;
        }
    }

    /// <summary>
    /// Without a guild the button label is left unchanged. Otherwise the label offers the other
    /// view: in my-guild view it names all guilds, and elsewhere it names my guild.
    /// </summary>
    public void SetGuildButtonText()
    {
        if (fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0)
        {
            return;
        }

        if (_ePart == fcE_RAID_PART.Ranking_MyGuild)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingGuild"));
            // Invoke finds the method by its string name after 0.3 seconds, so renaming
            // _SetCameraTargetGuildItem means this call no longer finds it.
            Invoke("_SetCameraTargetGuildItem", 0.3f);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingMyGuild"));
        }
    }

    void _SetCameraTargetGuildItem()
    {
        // Moves the ranking view to the row of the player's own guild number.
        p_scDragRankingPanel.SetCameraTargetGuildItem(fcSingleton<fcGuildManager>.Instance._ulGuildNo);
    }

    /// <summary>
    /// eType must map to an index below RANK_COUNT. The drag panel is emptied before the stored
    /// rows for that part are added in order.
    /// </summary>
    public void AddRanking(fcE_RAID_PART eType)
    {
        int iIndex = (int)eType;

        p_scDragRankingPanel.AllDeleteItem(true);
        for (int i = 0; i < _RankingDataList[iIndex].Count; ++i)
        {
            p_scDragRankingPanel.AddDragItem(_RankingDataList[iIndex][i], false);
        }
        // The scroll refresh is delayed 0.2 seconds after all rows are added.
        p_scDragRankingPanel.UpdateScrollDelay(0.2f);

        // An empty my-guild list shows an error message, and the emptied list stays on screen.
        if (eType == fcE_RAID_PART.Ranking_MyGuild && _RankingDataList[iIndex].Count <= 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_WorldRaid_RankingError"), fcE_MESSAGEBOX_TYPE.OK, null);
        }
    }

    /// <summary>
    /// Dispatches on the clicked button's name, using the same constants that Awake registered.
    /// </summary>
    void Event_Click(string strName)
    {
        if (strName == _StartBtn)
        {
            // Blocks entry once the battle count reaches the configured limit. For example, a
            // limit of 3 stops the third attempt when the count is already 3.
            if (m_iBattleCount >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWorldBossCount)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NO_MORE_ENTER_RAID"), fcE_MESSAGEBOX_TYPE.OK, null);
                return;
            }
            // Starts the raid through the mission UI's start buttons using the raid-main entry.
            fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons.m_RaidMain, 0);
        }
        else if (strName == _RankingBtn)
        {
            ChangeScene((int)fcE_RAID_PART.Ranking);
        }
        else if (strName == _RankingGuildBtn)
        {
            // 길드가 없으면 무조건 전체 순위로 찾아가야함.
            if (fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0)
            {
                // A player with no guild always goes to the all-guild ranking.
                ChangeScene((int)fcE_RAID_PART.Ranking_Guild);
            }
            else
            {
                // Flips between the two guild views. From Ranking_Guild it goes to
                // Ranking_MyGuild; from any other part, Ranking_MyGuild included, it goes to
                // Ranking_Guild.
                ChangeScene(_ePart == fcE_RAID_PART.Ranking_Guild ? (int)fcE_RAID_PART.Ranking_MyGuild : (int)fcE_RAID_PART.Ranking_Guild);
            }
        }
        else if (strName == _RewardBtn)
        {
            ChangeScene((int)fcE_RAID_PART.Reward);
        }
        else if (strName == _HeroBtn)
        {
            // Hero and Close leave this screen through the UI manager's own ChangeScene, not this
            // class's.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UIMode.HeroInfo, 0);
        }
        else if (strName == _CloseBtn)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcE_UIMode.Mission, 0);
        }
        else if (strName == _ExplainBtn)
        {
            // Clearing the shared flag keeps ChangeScene from showing the focus effect again.
            fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidNormalExplain = false;
            fcSingleton<fcUIManager>.Instance.SetActive(_goExplainFocus, false);
            fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("BattleStart_WorldRaid_DESC"),
                                                                fcSingleton<fcGameText>.Instance.GetText("BattleStart_WorldRaid_DESC_TITLE"));
        }
    }

    public void ClearRankingData(fcE_RAID_PART eType)
    {
        // Parts at or above RANK_COUNT are ignored. The drag panel is emptied as well, even though
        // the other parts' lists are kept.
        int iIndex = (int)eType;
        if (iIndex >= RANK_COUNT)
        {
            return;
        }

        _RankingDataList[iIndex].Clear();
        p_scDragRankingPanel.AllDeleteItem(true);
    }

    public void AddRankingData(fcE_RAID_PART eType, fcUIM_RankingData data)
    {
        // Appends without checking for duplicates. The rows appear on screen only after
        // AddRanking.
        int iIndex = (int)eType;
        if (iIndex >= RANK_COUNT)
        {
            return;
        }
        _RankingDataList[iIndex].Add(data);
    }

    public void UpdateTime()
    {
        // Once the next raid time has passed, the label shows the "starting" text instead of a
        // countdown.
        if (fcBattleManager.Instance.m_dtNextWorldRaidTime <= DateTime.Now)
        {
            _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetText("StartingWorldRaid");
        }
        else
        {
            TimeSpan dtRemainTime = fcBattleManager.Instance.m_dtNextWorldRaidTime - DateTime.Now;
            // Before the raid, the countdown uses the template with days, hours, minutes and
            // seconds.
            _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Raid_Remain_Time"), dtRemainTime.Days, dtRemainTime.Hours, dtRemainTime.Minutes, dtRemainTime.Seconds);
        }

        // 레이드 진행 중
        if (fcBattleManager.Instance.m_bWorldRaidStarted == true && DateTime.Now <= fcBattleManager.Instance.m_dtRaidEndTime)
        {
            // While the raid is running, the text set above is overwritten with the time left
            // until the raid ends.
            TimeSpan dtRestTime = fcBattleManager.Instance.m_dtRaidEndTime - DateTime.Now;
            if(fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.SELTENOR)
                _scRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("Full_Remain_Time"), dtRestTime.Days, dtRestTime.Hours, dtRestTime.Minutes, dtRestTime.Seconds);
            else
            {
                // This format drops days. For example, 1 day 2:03:04 remaining shows as
                // "02:03:04".
                _scRemainTime.text =  String.Format("{0:D2}", dtRestTime.Hours) + ":";
                _scRemainTime.text += String.Format("{0:D2}", dtRestTime.Minutes) + ":";
                _scRemainTime.text += String.Format("{0:D2}", dtRestTime.Seconds);
            }
            // The HP bar is the remaining fraction of the span from m_dtNextWorldRaidTime to
            // m_dtRaidEndTime. For example, 30 minutes left of 2 hours gives 0.25.
            TimeSpan dtTotalTime = fcBattleManager.Instance.m_dtRaidEndTime - fcBattleManager.Instance.m_dtNextWorldRaidTime;
            p_scRewardPanel.SetWorldBossHP((float)(dtRestTime.TotalSeconds / dtTotalTime.TotalSeconds));
        }
        else
        {
            // Outside a running raid the HP bar is set to empty.
            p_scRewardPanel.SetWorldBossHP(0.0f);
        }
    }

    // UI 종료
    public void CloseScene()
    {
        // Passes the close on to the drag ranking panel.
        _scDragRankingPanel.OnCloseUI();
    }

    public fcUIM_RankingData[] GetRankingData(fcE_RAID_PART ePart)
    {
        // An out-of-range part returns null instead of throwing.
        if ((int)ePart < 0 || (int)ePart >= RANK_COUNT)
        {
            return null;
        }

        // List.ToArray returns a new array, so callers cannot change the stored list through it.
        return _RankingDataList[(int)ePart].ToArray();
    }
}
