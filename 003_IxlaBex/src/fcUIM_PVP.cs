/*
 * Drives the arena (PVP) screen: it wires its buttons and labels, switches between a reward view
 * and four ranking tabs, and shows the player's own rank, score, battle count and win rate. Each
 * ranking tab keeps its own cached list of rows and a last-request time. Opening a tab asks the
 * server for fresh rows at most once every 60 seconds; otherwise the list is rebuilt from the
 * cache. AddRankingData and ClearRankingData fill and empty that cache, and SetData refreshes the
 * labels and redraws the current tab. A nested drag-panel class shows the rows and can scroll to
 * the player's own guild.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class fcUIM_PVP : MonoBehaviour
{
    // UI Button event.
    private const string _StartBtn      = "StartBtn";
    private const string _RankingBtn    = "RankingBtn";
    private const string _RankingGuildBtn = "GuildRankingBtn";
    private const string _RewardBtn     = "RewardBtn";
    private const string _FriendRankingBtn = "FriendRankingBtn";
    private const string _CloseBtn      = "CloseButton";
    private const string _EventBtn      = "EventBtn";
    private const string _EventCloseBtn = "EventCloseButton";
    // Component.
    private fcUIM_PVP_RankingDragPanel  _scDragRankingPanel = null;             // 랭킹 Panel.

    /// <summary>
    /// Drag list root, found by global name rather than under this object; it is hidden in Awake
    /// and OnDisable and shown only for ranking tabs.
    /// </summary>
    private GameObject                  _DraggablelUI       = null;

    // UI Object
    private UILabel                     _scUsercount        = null;             // User count
    private UILabel                     _scRanking          = null;             // Self Ranking
    private UILabel                     _scScore            = null;             // Self score
    private UILabel                     _scBattleCount      = null;             // Self Win Count
    private UILabel                     _scWinRate          = null;             // Self Win Persent
    public  int                         m_iPlayerRanking    = 0;                // 랭킹
    public  int                         m_iPlayerScore      = 0;                // 점수
    public  int                         m_iWin              = 0;                // 승리
    public  int                         m_iLost             = 0;                // 패배
    public  int                         m_iWinRate          = 0;                // 승률

    // 세계 랭킹UI Object
    public GameObject                  m_goRankingPanel    = null;

    private GameObject                  _goInfo             = null;

    private fcUIM_PVP_Reward            _scRewardPanel      = null;

    private GameObject                  _GuildRankingBtn  =null;

    /// <summary>
    /// Sizes both per-tab arrays; any part cast to an index must be below this, and every accessor
    /// returns early otherwise.
    /// </summary>
    private const int                  RANK_COUNT          = 4;

    private GameObject                  _goEventPanel       = null;

    /// <summary>
    /// Toggle on the reward button, switched on whenever the reward view is opened so the tab
    /// highlight matches.
    /// </summary>
    private UIToggle                    _firstButtonToggle  = null;

    // Setting.

    public int			                m_iPVPUserCount 	= 100;   			// PVP 유저 인원,Max

    /// <summary>
    /// Current view; SetData and _SetGuildButtonText branch on it, and the guild button uses it to
    /// toggle between the two guild tabs.
    /// </summary>
    private fcE_PVP_PART				_ePart				= fcE_PVP_PART.Reward;	// 현재 Part.

    // 각종 뷰에서 쓰일 데이터들.
    private List<fcUIM_RankingData>[]   _RankingDataList    = new List<fcUIM_RankingData>[RANK_COUNT];
    /// <summary>
    /// Time of the last server request per tab, read by CheckLimitTime to throttle requests.
    /// </summary>
    private DateTime[]                  _dtUpdateTime       = new DateTime[RANK_COUNT];

    //-------------------------------------------------------------------------------------------------------
    // property.
    public fcUIM_PVP_RankingDragPanel p_scDragRankingPanel
    {
        get { return _scDragRankingPanel; }
    }

    // property.
    public fcUIM_PVP_Reward p_scRewardPanel
    {
        get { return _scRewardPanel; }
    }

    //-------------------------------------------------------------------------------------------------------
    // Awake.
    void    Awake()
    {
        // Stamping every tab 60 seconds in the past makes the first CheckLimitTime call see an
        // elapsed time above 60 and send a request at once.
        DateTime    updateTime = DateTime.Now.AddSeconds(-60);
        for (int i = 0; i < RANK_COUNT; i++)
        {
            _RankingDataList[i]     = new List<fcUIM_RankingData>();
            _dtUpdateTime[i]        = updateTime;
        }

        // Button.
        GameObject go = fcUIEventButtonClick.AddCompoent(gameObject, _StartBtn);
        // Each button gets a localized label, and its scale is adjusted for the arena button font
        // size only when SetUILabel returned a label object.
        GameObject label = fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_Start"));
        if (label != null)
        {
            label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, label.transform.localScale);
        }

        go = fcUIEventButtonClick.AddCompoent(gameObject, _RewardBtn);
        _firstButtonToggle = go.GetComponent<UIToggle>();
        label = fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_RewardPanel"));
        if (label != null)
        {
            label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, label.transform.localScale);
        }

        go = fcUIEventButtonClick.AddCompoent(gameObject, _RankingBtn);
        label = fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_RankingPanel"));
        if (label != null)
        {
            label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, label.transform.localScale);
        }

        _GuildRankingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _RankingGuildBtn);
        label = fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingGuild"));
        if (label != null)
        {
            label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, label.transform.localScale);
        }

        go = fcUIEventButtonClick.AddCompoent(gameObject, _FriendRankingBtn);
        label = fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_FriendRankingPanel"));
        if (label != null)
        {
            label.transform.localScale = fcGAME_TYPE.GetFontSize(fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, label.transform.localScale);
        }

        fcUIEventButtonClick.AddCompoent(gameObject, _CloseBtn);

        // GameObject.Find only finds active objects, so the drag list must be active when this
        // runs; if it is missing, the rest of Awake (info labels, reward panel, ranking panel,
        // event panel) is skipped.
        _DraggablelUI       = GameObject.Find("DragPVPRanking");
        if (_DraggablelUI == null)
        {
            fcDebug.LogError("Faild find DragPVPRanking!", "None");
            return;
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_PVP_RankingDragPanel>(_DraggablelUI, "DragUIPanel", ref _scDragRankingPanel);
        // The drag panel needs its root so it can manage the list it belongs to.
        _scDragRankingPanel.m_DragUI    = _DraggablelUI;

        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);

        // Component.
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Count"    , ref _scUsercount);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Ranking"  , ref _scRanking);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Score"    , ref _scScore);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "WinCount" , ref _scBattleCount);
        fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "WinRate"  , ref _scWinRate);

        // Static captions for the info block are set once here; the values beside them are written
        // by SetData.
        GameObject goInfo = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Info");
        if (goInfo != null)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "CountLabel"    , fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_UserCount"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "RankingLabel"  , fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_Ranking"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "ScoreLabel"    , fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_Score"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "WinLabel"      , fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_BattleCount"));
            fcSingleton<fcUIManager>.Instance.SetUILabel(goInfo, "WinRateLabel"  , fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_WinRate"));
        }

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_PVP_Reward>(gameObject, "RewardPanel", ref _scRewardPanel);
        if (_scRewardPanel != null)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_scRewardPanel.gameObject, "Message", fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_RankUpdate"));
        }

        m_goRankingPanel    = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "RankingPanel");
        _goInfo             = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Info");

        // Event Panel
        go      = fcUIEventButtonClick.AddCompoent(gameObject, _EventBtn);
        fcSingleton<fcUIManager>.Instance.SetUILabel(go, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Event"));

        _goEventPanel       = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "EventPanel");
        // Must run after _goEventPanel is found, since it looks up children of that panel.
        SetEventPanel();
    }

    //-------------------------------------------------------------------------------------------------------
    // 이벤트 UI Setting.
    void    SetEventPanel()
    {
        // Fills the event popup: the title and a description whose {n} placeholder is replaced
        // with the arena join bonus from other data.
        GameObject go = fcSingleton<fcUIManager>.Instance.FindChild(_goEventPanel, "MainPanel");

        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "Title", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Option_Event"));

        string str      = fcSingleton<fcGameText>.Instance.GetText("ArenEvent");

        str             = str.Replace("{n}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iArenaJoinBonus));

        fcSingleton<fcUIManager>.Instance.SetUILabel(go, "EventDesc", str);

        // The close button inside the popup is registered on this object, so Event_Click handles
        // it by name.
        fcUIEventButtonClick.AddCompoent(gameObject, _EventCloseBtn);
    }

    //-------------------------------------------------------------------------------------------------------
    // 이 컴포넌트가 Active상태 아니게 되었을 때.
    void    OnDisable()
    {
        // Leaving the screen hides the drag list and puts the guild button label back to its
        // default text.
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);

        fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingGuild"));

        // _bShow is set by ChangeScene, so the season number is stored at most once per time the
        // screen was shown.
        if (_bShow == true)
        {
            fcSingleton<fcUserConfig>.Instance.SetArenaSeasonNo();
            _bShow = false;
        }
    }

    //-------------------------------------------------------------------------------------------------------
    // 씬을 변경할 때 데이터 로드.
    public void ChangeScene(int iPart)
    {
        // Switches to the view given as an int cast to fcE_PVP_PART; the event popup is always
        // closed first and the info block is always shown after.
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(true);

        // 데이터 로드의 필요 있는지 체크.
        _ePart  = (fcE_PVP_PART)iPart;
        fcSingleton<fcUIManager>.Instance.SetActive(_goEventPanel, false);
        switch (_ePart)
        {
            case fcE_PVP_PART.Reward:       // 보상.
                // Reward view: reward panel on, ranking panel and drag list off, and the reward
                // tab toggle selected.
                _scRewardPanel.Show(true);

                fcSingleton<fcUIManager>.Instance.SetActive(m_goRankingPanel    , false);
                fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI       , false);
                _firstButtonToggle.value = true;
                break;

            case fcE_PVP_PART.Ranking:      // 세계.
            case fcE_PVP_PART.FriendRanking:// 친구.
            case fcE_PVP_PART.Ranking_Guild:
            case fcE_PVP_PART.Ranking_MyGuild:
                // All four ranking tabs share one panel and drag list; CheckLimitTime then decides
                // between a server request and the cached rows.
                _scRewardPanel.Show(false);

                fcSingleton<fcUIManager>.Instance.SetActive(m_goRankingPanel    , true);
                fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI       , true);
                
                CheckLimitTime(_ePart);
                break;
        }

        fcSingleton<fcUIManager>.Instance.SetActive(_goInfo, true);

        _bShow   = true;
    }

    // 타임 체크하여 서버에 넘을 Packet
    public void CheckLimitTime(fcE_PVP_PART ePart)
    {
        // Parts whose index is RANK_COUNT or more have no cache slot and are ignored.
        int iIndex  = (int)ePart;
        if (iIndex >= RANK_COUNT)
            return;

        bool    isUpdate    = false;

        // Example: a tab requested at t=0 and reopened at t=30 shows its cached rows; reopened at
        // t=75 it is re-stamped and requested again. The stamp is set before the request is sent.
        if ((DateTime.Now - _dtUpdateTime[iIndex]).TotalSeconds > 60)
        {
            _dtUpdateTime[iIndex]   = DateTime.Now;
            isUpdate                = true;
        }

        if (isUpdate == true)
        {
            // Each tab sends its own request; the guild request takes 0 for all guilds and 1 for
            // the player's guild.
            switch (ePart)
            {
                case fcE_PVP_PART.Ranking:      // 세계.
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.GetDeckPvpRankListReq();
                    break;

                case fcE_PVP_PART.FriendRanking:// 친구.
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Arena.Packet_BuddyArenaRankInfoListReq();
                    break;

                case fcE_PVP_PART.Ranking_Guild:
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Arena.Packet_GetGuildArenaRankInfoReq(0);  // 길드 전체 랭킹
                    break;

                case fcE_PVP_PART.Ranking_MyGuild:
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Arena.Packet_GetGuildArenaRankInfoReq(1);  // 내 길드 랭킹
                    break;
            }
        }
        else
        {
            // Within the 60-second window the list is redrawn from the cached rows, and guild tabs
            // also update the guild button label.
            AddWorldRanking(ePart);

            if (ePart == fcE_PVP_PART.Ranking_Guild || ePart == fcE_PVP_PART.Ranking_MyGuild)
            {
                _SetGuildButtonText();
            }
        }
    }

    // 길드 버튼 텍스트 셋팅.
    void    _SetGuildButtonText()
    {
        // Players without a guild keep the default label, since the button then always opens the
        // all-guild tab.
        if (fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0)       return;

        // The label names the tab the next click will open: on the my-guild tab it reads as the
        // all-guild ranking, and on the all-guild tab it reads as my guild.
        if (_ePart == fcE_PVP_PART.Ranking_MyGuild)
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingGuild"));        
            // Called by name through Invoke, so renaming _SetCameraTargetGuildItem silently stops
            // the scroll; the 0.3 s delay comes after the list refresh requested in
            // AddWorldRanking.
            Invoke("_SetCameraTargetGuildItem", 0.3f);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.SetUILabel(_GuildRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_BtnRankingMyGuild"));            
        }
    }

    // 카메라 타겟 설정.
    void    _SetCameraTargetGuildItem()
    {
        p_scDragRankingPanel.SetCameraTargetGuildItem(fcSingleton<fcGuildManager>.Instance._ulGuildNo);
    }
    //-------------------------------------------------------------------------------------------------------
    // 세계 & 친구 랭킹 추가.
    void    AddWorldRanking(fcE_PVP_PART ePart)
    {
        // Rebuilds the drag list for a tab from its cached rows, adding the player to the friend
        // tab when needed.
        int iIndex  = (int)ePart;
        if (iIndex >= RANK_COUNT)
            return;

        // 친구 탭에 자신 추가해서 보여줌.
        if (ePart == fcE_PVP_PART.FriendRanking && m_iPlayerScore > 0)
        {
            // The player's own row is matched by nickname; it is added only when the player has a
            // positive score and no friend row carries that name.
            IEnumerable<fcUIM_RankingData> myData = from dataInfo in _RankingDataList[iIndex]
                                                    where dataInfo.m_strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName
                                                    select dataInfo;
            if (myData.Count() == 0)
            {
                fcUIM_RankingData   Data    = new fcUIM_RankingData();
                Data.m_iLevel                   = fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel;
                Data.m_strName                  = fcSingleton<fcPlayerInfo>.Instance.m_strNickName;
                Data.m_iWorldRanking            = m_iPlayerRanking;
                Data.m_iScore                   = m_iPlayerScore;
                Data.m_eRankingType             = fcE_RANKINGTYPE.PVP_Friend;
                Data.m_strIcon                  = fcSingleton<fcPlayerInfo>.Instance.GetReaderHeroIcon();
                Data.m_ulGuildNo                = fcSingleton<fcGuildManager>.Instance._ulGuildNo;
                Data.m_strGuildName             = fcSingleton<fcGuildManager>.Instance._cGuildInfo._strName;
                Data.m_iGuildRanking            = fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iRanking;
                Data.m_eDarkRaidRewardGrade     = fcSingleton<fcPlayerInfo>.Instance.m_eDarkRaidRewardGrade;

                _RankingDataList[iIndex].Add(Data);
                // Sorts by score, highest first; equal scores put the lower world ranking first.
                // Example: friends at 500 and 300 plus the player at 400 give the order 500, 400,
                // 300.
                _RankingDataList[iIndex].Sort(delegate(fcUIM_RankingData x, fcUIM_RankingData y)
                {
                    if (x.m_iScore > y.m_iScore)
                        return -1;
                    else if (x.m_iScore == y.m_iScore)
                    {
                        if (x.m_iWorldRanking < y.m_iWorldRanking)
                            return -1;
                    }

                    return 1;
                });
            }
        }

        // Delegatable add.
        p_scDragRankingPanel.AllDeleteItem(true);
        for (int index = 0; index < _RankingDataList[iIndex].Count; index++)
        {
            // For the friend tab with a positive player score, display ranks are renumbered from
            // list position, so in the example above the player gets rank 2.
            if (ePart == fcE_PVP_PART.FriendRanking && m_iPlayerScore > 0)
                _RankingDataList[iIndex][index].m_iRanking = (index + 1);
            
            p_scDragRankingPanel.AddDragItem(_RankingDataList[iIndex][index]);
        }

        // Update delegatableUI.
        p_scDragRankingPanel.UpdateScrollDelay(.2f, true);

        // An empty my-guild tab shows an error message box, though the empty list is still drawn.
        if (ePart == fcE_PVP_PART.Ranking_MyGuild && _RankingDataList[iIndex].Count <= 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Guild_WorldRaid_RankingError"));
        }

    }

    //-------------------------------------------------------------------------------------------------------
    // Click event
    void Event_Click(string strName)
    {
        // Start runs the PVP mission only if CheckPVPDeck passes; it shows its own message
        // otherwise.
        if (strName == _StartBtn)
        {
            if (CheckPVPDeck() == true)
            {
                fcUIManager.m_MissionUI.p_StartButtons.Run(fcUIM_StartMissionButtons.m_PVP);
            }
        }
        else if (strName == _RankingBtn)
        {
            ChangeScene((int)fcE_PVP_PART.Ranking);
        }
        else if (strName == _RankingGuildBtn)
        {
            // Without a guild the button always opens the all-guild tab; with one it toggles
            // between the all-guild and my-guild tabs, going to all-guild from any other view.
            if (fcSingleton<fcGuildManager>.Instance._ulGuildNo == 0)
            {
                ChangeScene((int)fcE_PVP_PART.Ranking_Guild);
            }
            else
            {
                ChangeScene(_ePart == fcE_PVP_PART.Ranking_Guild ? (int)fcE_PVP_PART.Ranking_MyGuild : (int)fcE_PVP_PART.Ranking_Guild);    // 토글 형식                
            }
        }
        else if (strName == _RewardBtn)
        {
            ChangeScene((int)fcE_PVP_PART.Reward);
        }
        else if (strName == _CloseBtn)
        {
            // Close leaves for the town main scene rather than hiding this panel.
            fcSingleton<fcUIManager>.Instance.ChangeScene(fcGAME_TYPE.SCENE_TYPE.TOWN0MAIN);
        }
        else if (strName == _FriendRankingBtn)
        {
            ChangeScene((int)fcE_PVP_PART.FriendRanking);
        }
        else if (strName == _EventBtn)
        {
            fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goEventPanel, true);
        }
        else if (strName == _EventCloseBtn)
        {
            fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goEventPanel, false, true, gameObject);
        }
    }

    #region Data funcion.

    // 데이터 추가.
    public void AddRankingData(fcE_PVP_PART eType, fcUIM_RankingData data)
    {
        // Appends one row to a tab's cache without redrawing; SetData or CheckLimitTime shows it
        // later.
        int iIndex = (int)eType;
        if (iIndex >= RANK_COUNT)    return;

        _RankingDataList[iIndex].Add(data);
    }

    // 데이터 초기화.
    public void ClearRankingData(fcE_PVP_PART eType)
    {
        int iIndex = (int)eType;
        if (iIndex >= RANK_COUNT)    return;

        // Also empties the drag list on screen, so the old rows disappear at once.
        _RankingDataList[iIndex].Clear();
        p_scDragRankingPanel.AllDeleteItem(true);
    }

    // 데이터 갱신.
    public void SetData()
    {
        // Writes the player's rank line and stats, then redraws whatever view is current.
        _scUsercount.text   = fcGAME_TYPE.ConvertNumberToString(m_iPVPUserCount);
        _scRanking.text     = fcGAME_TYPE.ConvertNumberToString(m_iPlayerRanking);
        // The percentage uses the user count held by the global mission UI's PVP panel, while the
        // count label above uses this instance's field.
        int PVPUserCount    = fcUIManager.m_MissionUI.p_PVPPanel.m_iPVPUserCount;
        int Ranking         = m_iPlayerRanking;
        if (Ranking > 0 && PVPUserCount > 0)
        {
            // 유저 수 대비 달성률 상위 %
            float Value         = (float)Ranking / (float)PVPUserCount * 100f;
            int RankingPercent  = (int)Value;
            if (Value - RankingPercent > 0f)
                RankingPercent  += 1;
            if (RankingPercent > 100)
                RankingPercent  = 100;

            // The percentage text is appended only for ranks above 100, and only when both rank
            // and user count are positive.
            if (Ranking > 100)
            {
                string RankingPercentText       = fcSingleton<fcGameText>.Instance.GetText("RaidTopRankingPercent");
                RankingPercentText                  = RankingPercentText.Replace("{Value}", RankingPercent.ToString());
                _scRanking.text   += RankingPercentText;

            }
        }

        _scScore.text       = fcGAME_TYPE.ConvertNumberToString(m_iPlayerScore);
        // Battle count is wins plus losses; win rate is shown as stored, with a percent sign.
        _scBattleCount.text = (m_iWin + m_iLost).ToString();
        _scWinRate.text     = m_iWinRate.ToString() + "%";

        switch (_ePart)
        {
            case fcE_PVP_PART.Ranking:
            case fcE_PVP_PART.FriendRanking:
                AddWorldRanking(_ePart);
                break;

            case fcE_PVP_PART.Reward:
                _scRewardPanel.SetData();
                break;

            case fcE_PVP_PART.Ranking_Guild:
            case fcE_PVP_PART.Ranking_MyGuild:
                AddWorldRanking(_ePart);
                _SetGuildButtonText();
                break;            
        }
    }

    // PVP 덱 셋팅 확인.
    public bool     CheckPVPDeck()
    {
        // Outside the PVP season (reward panel flag off) starting is refused, except during the
        // single-play tutorial.
        if (_scRewardPanel.m_bEnablePVP == false && fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == false)
        {
            // 시즌 타임.
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ArenaReadySeason"));
            return false;
        }

        int     iTeamCount      = 0;
        // Counts the filled slots among the first five of the PVP team; at least one is required
        // to start.
        for (int index = 0; index < 5; index++)
        {
            if (fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.m_CharacterObjectList[index] != null)    iTeamCount++;
        }

        // 덱 없음.
        if (iTeamCount == 0)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NotRegistPVPDeck"));
            return false;
        }

        return true;
    }

    // UI Timer update.
    public void     UpdateTimer()
    {
        _scRewardPanel.UpdateTimer();
    }

    #endregion

    /// <summary>
    /// Drops the full-screen panel state and lets the drag panel clear its rows.
    /// </summary>
    public void    CloseScene()
    {
        fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(false);

        _scDragRankingPanel.OnCloseUI();
    }

    /// <summary>
    /// Returns a copy of a tab's cached rows as an array, or null for indexes outside 0 to 3.
    /// </summary>
    public fcUIM_RankingData[] GetRankingData(fcE_PVP_PART ePart)
    {
        if((int)ePart <0 || (int)ePart > 3) return null;
        return _RankingDataList[(int)ePart].ToArray();
    }

    /// <summary>
    /// Set by ChangeScene and cleared by OnDisable after saving the arena season number.
    /// </summary>
    bool _bShow = false;
}

/// <summary>
/// List view for ranking rows: it uses the RankingInfo prefab, fills each row from a
/// fcUIM_RankingData and can move its camera to a given guild's row.
/// </summary>
public class fcUIM_PVP_RankingDragPanel : fcUIDragUIPanel
{
    protected override void _Awake()
    {
        _strPrefab = "RankingInfo";
    }

    protected override void _Start()
    {
        // _Awake is called again here so the prefab name is set before the scroll view is looked
        // up.
        _Awake();

        // The scroll view is reached through the global mission UI's PVP panel, so that panel and
        // its ranking panel must exist when this starts.
        _scScroll = fcUIManager.m_MissionUI.p_PVPPanel.m_goRankingPanel.GetComponentInChildren<fcScroll_ListView>();
    }

    protected override void _AddDragItem(GameObject goAddItem, object data)
    {
        fcUIM_Raid_DragItemInfo    scDragItem   = goAddItem.GetComponent<fcUIM_Raid_DragItemInfo>();
        // The row prefab must carry fcUIM_Raid_DragItemInfo, and data must be a fcUIM_RankingData
        // or the cast throws.
        scDragItem.SetData((fcUIM_RankingData)data);
    }

    protected override void _OnCloseUI()
    {
        AllDeleteItem(true);
    }

    // 카메라 타겟 설정.
    public void SetCameraTargetGuildItem(UInt64 ulGuildNo)
    {
        // Walks the child rows in order and stops at the first one whose guild number matches.
        for (int iIndex = 0; iIndex < gameObject.transform.childCount; ++iIndex)
        {
            Transform childTransform = gameObject.transform.GetChild(iIndex);
            if (childTransform == null)
            {
                continue;
            }

            fcUIM_Raid_DragItemInfo dragItem = childTransform.gameObject.GetComponent<fcUIM_Raid_DragItemInfo>();
            if (dragItem == null)
            {
                continue;
            }

            if (dragItem.GetGuildNo() != ulGuildNo)
            {
                continue;
            }

            // If that row is among the first three children, the camera is left where it is;
            // otherwise it moves on the x and y axes to that row.
            if (iIndex < 3)
            {
                return;
            }

            SetCameraTarget(dragItem.transform.position, true, false, fcUIDragUIPanel.fcE_MOVE_CAMERA_TYPE.xy);

            break;
        }
    }
}
