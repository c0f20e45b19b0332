/*
 * Shows a guild ranking screen with three ranking tabs (guild level, world raid, arena) and a
 * button that switches to guild search. A tab click goes through a Get method that sends a network
 * request if more than 60 seconds have passed since that tab's last request; otherwise it rebuilds
 * the list at once through the matching Update method from data already held elsewhere. Each
 * Update method shares one drag panel: it empties the panel, adds one row per ranking entry,
 * schedules a scroll refresh and rewires the list's cameras. Awake must run first, because it
 * finds the labels and the panel and sets the three request timestamps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Guild_Ranking : MonoBehaviour
{
    //--------------------------------------------------
    const string _strLevelRanking = "BTN_GuildRanking";
    const string _strRaidRanking = "BTN_WorldBossRanking";
    const string _strArenaRanking = "BTN_ArenaRanking";
    const string _StrGuildSearch = "BTN_GuildSearch";

    /// <summary>
    /// Shared by all three rankings, so each Update method empties it before adding its own rows.
    /// </summary>
    fcUIM_Guild_RankingDragPanel _scDragRankingPanel = null;
    public fcUIM_Guild_RankingDragPanel p_scDragRankingPanel { get { return _scDragRankingPanel; } }

    GameObject _DraggablelUI = null;
    public GameObject p_DraggablelUI { get { return _DraggablelUI; } }

    //--------------------------------------------------
    DateTime _dtUpdateTimeLevel;
    DateTime _dtUpdateTimeRaid;
    DateTime _dtUpdateTimePVP;

    UILabel _scTotalGuild;
    UILabel _scTotalGuildCount;
    UILabel _scMyGuildRanking;
    UILabel _scMyGuildRankingNum;
    UILabel _scRefresh;
    //--------------------------------------------------
    void Awake()
    {
        GameObject objRankingBtn;
        objRankingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strLevelRanking);
        fcSingleton<fcUIManager>.Instance.SetUILabel(objRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Level"));

        objRankingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strRaidRanking);
        fcSingleton<fcUIManager>.Instance.SetUILabel(objRankingBtn, fcSingleton<fcGameText>.Instance.GetText("Guild_Ranking_WorldRaid"));

        objRankingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strArenaRanking);
        fcSingleton<fcUIManager>.Instance.SetUILabel(objRankingBtn, fcSingleton<fcGameText>.Instance.GetText("Guild_Ranking_PVP"));

        objRankingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _StrGuildSearch);
        fcSingleton<fcUIManager>.Instance.SetUILabel(objRankingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Search"));

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_JoinGuild", ref _scTotalGuild);
        _scTotalGuild.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_Total");
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_JoinGuildCount", ref _scTotalGuildCount);

        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_JoinGuildMember", ref _scMyGuildRanking);
        _scMyGuildRanking.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_MyGuild_Ranking");
        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "RaidState", ref _scRefresh);
        _scRefresh.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Guild_RankRefresh");


        fcSingleton<fcUIManager>.Instance.FindComponent(gameObject, "Label_JoinGuildMemberCount", ref _scMyGuildRankingNum);

        // Found by name anywhere in the scene, not under this object. If it is missing, Awake
        // stops here: the panel stays null, SetText is skipped and the timestamps keep
        // DateTime.MinValue, so the next Get call still sends a request.
        _DraggablelUI = GameObject.Find("DragGuildRankingList");
        if (_DraggablelUI == null)
        {
            fcDebug.LogError("Faild find DragGuildRankingList!");
            return;
        }
        fcSingleton<fcUIManager>.Instance.FindComponent(_DraggablelUI, "DragUIPanel", ref _scDragRankingPanel);
        _scDragRankingPanel.m_DragUI = _DraggablelUI;
        fcSingleton<fcUIManager>.Instance.SetActive(_DraggablelUI, false);

        // Backdating all three stamps by 60 seconds means a Get call made after Awake sees more
        // than 60 seconds elapsed and sends a request instead of drawing from data not yet
        // fetched.
        _dtUpdateTimeLevel = _dtUpdateTimePVP = _dtUpdateTimeRaid = DateTime.Now.AddSeconds(-60);

        SetText();
    }
    //--------------------------------------------------
    void Event_Click(string strName)
    {
        // strName is matched against the four button names registered in Awake; any other name
        // does nothing.
        if (strName == _strLevelRanking)
            GetGuildLevelRanking();
        else if (strName == _strRaidRanking)
            GetGuildWorldRaidRankInfo();
        else if (strName == _strArenaRanking)
            GetPVPRankingInfo();
        else if (strName == _StrGuildSearch)
        {
            fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_UI_TYPE.Guild, (int)fcE_GUILD_PART.Search);
        }
    }
    /// <summary>
    /// Showing the screen always starts on the level ranking, which either requests fresh data or
    /// redraws from the cache.
    /// </summary>
    public void Show(bool bShow)
    {
        fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);

        if (bShow == true)
            GetGuildLevelRanking();
    }
    public void UpdateLevelRanking()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(p_DraggablelUI, true);
        fcSingleton<fcUIManager>.Instance.SetActive(p_scDragRankingPanel.gameObject, true);

        p_scDragRankingPanel.AllDeleteItem();

        // Rows are added in the dictionary's enumeration order; no sorting happens here, so the
        // displayed order is whatever order the guild manager's dictionary yields.
        Dictionary<ulong, fcUIM_RankingData> dicGuildRanking = fcSingleton<fcGuildManager>.Instance.GetGuildRankingInfo();
        foreach (KeyValuePair<ulong, fcUIM_RankingData> item in dicGuildRanking)
        {
            p_scDragRankingPanel.AddDragItem(item.Value, false);
        }

        p_scDragRankingPanel.UpdateScrollDelay();
        
        SetCameraRanking();

        // Only the level ranking refreshes the total-guild and my-rank labels; the raid and PVP
        // updates leave them as they were.
        SetText();
    }

    public void UpdateRaidRanking()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(p_DraggablelUI, true);
        fcSingleton<fcUIManager>.Instance.SetActive(p_scDragRankingPanel.gameObject, true);

        p_scDragRankingPanel.AllDeleteItem();

        // Raid rows come from the raid panel of the mission UI, not from the guild manager.
        fcUIM_RankingData[] data = fcUIManager.m_MissionUI.p_RaidPanel.GetRankingData(fcE_RAID_PART.Ranking_Guild);

        for (int i = 0; i < data.Length; i++)
        {
            p_scDragRankingPanel.AddDragItem(data[i], false);
        }

        p_scDragRankingPanel.UpdateScrollDelay();

        SetCameraRanking();
    }

    public void UpdatePVPRanking()
    {
        fcSingleton<fcUIManager>.Instance.SetActive(p_DraggablelUI, true);
        fcSingleton<fcUIManager>.Instance.SetActive(p_scDragRankingPanel.gameObject, true);

        p_scDragRankingPanel.AllDeleteItem();

        fcUIM_RankingData[] data = fcUIManager.m_MissionUI.p_PVPPanel.GetRankingData(fcE_PVP_PART.Ranking_Guild);

        for (int i = 0; i < data.Length; i++)
        {
            p_scDragRankingPanel.AddDragItem(data[i], false);
        }

        p_scDragRankingPanel.UpdateScrollDelay();

        SetCameraRanking();
    }

    /// <summary>
    /// Points the drag list's anchor and viewport at the camera under the "Main" root, enables
    /// input on the drag camera, and clips the viewport to the LT and RB markers. If no
    /// "GuildRanking" object exists, the viewport keeps its previous corners.
    /// </summary>
    public void SetCameraRanking()
    {
        GameObject goDraggablelUI = GameObject.Find("DragGuildRankingList");
        GameObject goNGUIRoot = GameObject.Find("Main");

        GameObject goDragAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goDraggablelUI, "DragAnchor");
        UIAnchor scDragAnchor = goDragAnchor.GetComponent<UIAnchor>();

        GameObject goCamera = fcSingleton<fcUIManager>.Instance.FindChild(goNGUIRoot, "Camera");
        UICamera scCameraUI = goCamera.GetComponent<UICamera>();

        scDragAnchor.uiCamera = scCameraUI.GetComponent<Camera>();

        GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(goDraggablelUI, "DragCam");
        UICamera scDragCamUI = goDragCam.GetComponent<UICamera>();
        scDragCamUI.enabled = true;

        UIViewport scDragViewport = goDragCam.GetComponent<UIViewport>();
        scDragViewport.sourceCamera = scCameraUI.GetComponent<Camera>();

        GameObject goLimitUI = GameObject.Find("GuildRanking");
        if (goLimitUI != null)
        {
            goCamera = fcSingleton<fcUIManager>.Instance.FindChild(goLimitUI, "LT");
            scDragViewport.topLeft = goCamera.transform;
            goCamera = fcSingleton<fcUIManager>.Instance.FindChild(goLimitUI, "RB");
            scDragViewport.bottomRight = goCamera.transform;
        }
    }
    public void GetGuildLevelRanking()
    {
        // Throttle example: with a request sent at 10:00:00, a click at 10:00:45 (45 seconds, not
        // over 60) redraws from the cache, and a click at 10:01:01 (61 seconds) sends a new
        // request and restamps.
        if((DateTime.Now - _dtUpdateTimeLevel).TotalSeconds > 60)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Guild.Packet_GetGuildRankingReq();
            _dtUpdateTimeLevel = DateTime.Now;
        }
        else
        {
            UpdateLevelRanking();
        }
    }
    public void GetGuildWorldRaidRankInfo()
    {
        if ((DateTime.Now - _dtUpdateTimeRaid).TotalSeconds > 60)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetGuildWorldRaidRankInfoReq(0);
            _dtUpdateTimeRaid = DateTime.Now;
        }
        else
        {
            UpdateRaidRanking();
        }
    }
    public void GetPVPRankingInfo()
    {
        if ((DateTime.Now - _dtUpdateTimePVP).TotalSeconds > 60)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Arena.Packet_GetGuildArenaRankInfoReq(0);
            _dtUpdateTimePVP = DateTime.Now;
        }
        else
        {
            UpdatePVPRanking();
        }
    }
    public void SetText()
    {
        // Both labels show counts held by the guild manager: the total number of guilds and this
        // player's guild ranking.
        _scTotalGuildCount.text = fcSingleton<fcGuildManager>.Instance.m_iTotalGuildCount.ToString();
        _scMyGuildRankingNum.text = fcSingleton<fcGuildManager>.Instance._cGuildInfo.m_iRanking.ToString();
    }
}
