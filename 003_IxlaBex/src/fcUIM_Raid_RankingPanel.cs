/*
 * Drives the raid ranking panel's tab buttons and decides, per ranking part, whether to ask the
 * server for fresh ranking data or to redraw from what the raid panel already holds. Awake creates
 * and labels the three tab buttons once and seeds the refresh timestamps. Init must then be called
 * with a ranking part: it sets which buttons show and are enabled, and either sends world-raid
 * packet requests or calls AddRanking directly. Each part has its own timestamp, so the 60-second
 * refresh throttle works separately for each. Event_Click turns tab presses into ChangeScene calls
 * on the raid panel, using the part last passed to Init.
 */
using System;
using UnityEngine;

public class fcUIM_Raid_RankingPanel : MonoBehaviour {

    /// <summary>
    /// Each timestamp records when the server was last asked for one ranking part, not when the
    /// answer arrived.
    /// </summary>
    private DateTime _dtUpdateTime;
    /// <summary>
    /// Awake does not seed this one, so it keeps the default DateTime.MinValue and the first
    /// Ranking_Total Init always sends a request.
    /// </summary>
    private DateTime _dtUpdateTimeAllRank;
    private DateTime _dtUpdateTimeGuild;
    private DateTime _dtUpdateTimeMyGuild;
    private DateTime _dtUpdateTimeBestScore;

    /// <summary>
    /// Each label is passed to AddCompoent when its button is created and compared with strName in
    /// Event_Click, so both uses depend on the same string.
    /// </summary>
    private const string _LB_MyLeagueRanking = "Tab_LeagueRanking";
    private const string _LB_TotalLeagueRanking = "Tab_AllRanking";
    private const string _LB_BestScore = "Tab_BestScore";

    GameObject _go_BT_LeageuRanking = null;
    GameObject _go_BT_TotalRanking = null;
    GameObject _go_BT_BestScore = null;


    /// <summary>
    /// Holds the part from the last Init call, and Event_Click reads it to decide whether tab
    /// clicks do anything.
    /// </summary>
    private fcE_RAID_PART _eCurrType;

    private void Awake()
    {
        // Seeding 60 seconds in the past makes the elapsed time on the first Init slightly over
        // 60, so the first visit to each part fetches from the server.
        _dtUpdateTimeBestScore = _dtUpdateTimeMyGuild = _dtUpdateTimeGuild = _dtUpdateTime = System.DateTime.Now.AddSeconds(-60);

        _go_BT_LeageuRanking = fcUIEventButtonClick.AddCompoent(gameObject, _LB_MyLeagueRanking, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_BT_LeageuRanking, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_LeagueRanking"));

        _go_BT_TotalRanking = fcUIEventButtonClick.AddCompoent(gameObject, _LB_TotalLeagueRanking, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_BT_TotalRanking, fcSingleton<fcGameText>.Instance.GetText("UI_Lable_Raid_TotalRanking"));

        _go_BT_BestScore = fcUIEventButtonClick.AddCompoent(gameObject, _LB_BestScore, true);
        fcSingleton<fcUIManager>.Instance.SetUILabel(_go_BT_BestScore, fcSingleton<fcGameText>.Instance.GetText("UI_Lable_Raid_BestScore"));

        // 카카오는 일단 버튼 숨김
        fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_BestScore, fcGameServiceInfo.SERVICE_TYPE != fcE_SERVICE_TYPE.KAKAO);
    }

    /// <summary>
    /// With no argument this opens the league ranking. Calling it again for the same part within 60
    /// seconds redraws from cached data instead of sending packets.
    /// </summary>
    public void Init(fcE_RAID_PART ePart = fcE_RAID_PART.Ranking)
    {
        _eCurrType = ePart;

        switch (_eCurrType)
        {
            case fcE_RAID_PART.Ranking:

                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_LeageuRanking, true);
                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_TotalRanking, true);
                // Restores the visibility and league label that the two guild parts change, so
                // returning from a guild view shows all tabs again.
                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_BestScore, fcGameServiceInfo.SERVICE_TYPE != fcE_SERVICE_TYPE.KAKAO);

                fcSingleton<fcUIManager>.Instance.SetUILabel(_go_BT_LeageuRanking, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Raid_LeagueRanking"));
                fcSingleton<fcUIManager>.Instance.EnableButton(_go_BT_LeageuRanking, true);
                
                // Example: the first Init happens 61 s after the last request, so packets are sent
                // and the stamp is reset. A call 30 s later is not over 60, so only AddRanking
                // runs.
                if((DateTime.Now - _dtUpdateTime).TotalSeconds > 60)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidRankInfoReq(0);
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidInfoReq();
                    _dtUpdateTime = System.DateTime.Now;
                }
                else
                    fcUIManager.m_MissionUI.p_RaidPanel.AddRanking(fcE_RAID_PART.Ranking);
                break;

            case fcE_RAID_PART.Ranking_Total:

                // Only re-enables the league button; visibility and labels stay as the previous
                // part left them.
                fcSingleton<fcUIManager>.Instance.EnableButton(_go_BT_LeageuRanking, true);
                if ((DateTime.Now - _dtUpdateTimeAllRank).TotalSeconds > 60)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidRankInfoReq(1);
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidInfoReq();
                    _dtUpdateTimeAllRank = System.DateTime.Now;
                }
                else
                    fcUIManager.m_MissionUI.p_RaidPanel.AddRanking(fcE_RAID_PART.Ranking_Total);
                break;

            case fcE_RAID_PART.Ranking_Guild:

                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_LeageuRanking, true);
                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_TotalRanking, false);
                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_BestScore, false);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_go_BT_LeageuRanking, fcSingleton<fcGameText>.Instance.GetText("UI_Lable_Raid_GuildRanking"));
                // The league button is relabelled as guild ranking and disabled, leaving it as a
                // heading rather than a working tab.
                fcSingleton<fcUIManager>.Instance.EnableButton(_go_BT_LeageuRanking, false);

                if ((DateTime.Now - _dtUpdateTimeGuild).TotalSeconds > 60)
                {
                    // Guild requests do not also call Packet_GetWorldRaidInfoReq. On the cached
                    // path, SetGuildButtonText runs after AddRanking.
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetGuildWorldRaidRankInfoReq(0);
                    _dtUpdateTimeGuild = DateTime.Now;
                }
                else
                {
                    fcUIManager.m_MissionUI.p_RaidPanel.AddRanking(fcE_RAID_PART.Ranking_Guild);
                    fcUIManager.m_MissionUI.p_RaidPanel.SetGuildButtonText();
                }
                break;

            case fcE_RAID_PART.Ranking_MyGuild:

                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_LeageuRanking, true);
                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_TotalRanking, false);
                fcSingleton<fcUIManager>.Instance.SetActive(_go_BT_BestScore, false);
                fcSingleton<fcUIManager>.Instance.SetUILabel(_go_BT_LeageuRanking, fcSingleton<fcGameText>.Instance.GetText("UI_Lable_Raid_GuildRanking"));
                // Unlike Ranking_Guild, this part does not call EnableButton, so the league button
                // keeps whatever enabled state it had before.
                if((DateTime.Now - _dtUpdateTimeMyGuild).TotalSeconds > 60)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetGuildWorldRaidRankInfoReq(1);
                    _dtUpdateTimeMyGuild = System.DateTime.Now;
                }
                else
                {
                    fcUIManager.m_MissionUI.p_RaidPanel.AddRanking(fcE_RAID_PART.Ranking_MyGuild);
                    fcUIManager.m_MissionUI.p_RaidPanel.SetGuildButtonText();
                }
                break;

            case fcE_RAID_PART.Ranking_Best:
                // This part changes no button state and only follows the same throttle as the
                // others.
                if ((DateTime.Now - _dtUpdateTimeBestScore).TotalSeconds > 60)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidRankInfoReq(10);
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_WorldRaid.Packet_GetWorldRaidInfoReq();
                    _dtUpdateTimeBestScore = System.DateTime.Now;
                }
                else
                    fcUIManager.m_MissionUI.p_RaidPanel.AddRanking(fcE_RAID_PART.Ranking_Best);
                break;
        }

    }

    private void Event_Click(string strName)
    {
        // Clicks while a guild part is current fall through and do nothing.
        if (_eCurrType == fcE_RAID_PART.Ranking || _eCurrType == fcE_RAID_PART.Ranking_Total || _eCurrType == fcE_RAID_PART.Ranking_Best)
        {
            if (strName == _LB_MyLeagueRanking)
            {
                // 내 리그 랭킹                    
                fcUIManager.m_MissionUI.p_RaidPanel.ChangeScene(0);
                
            }
            else if (strName == _LB_TotalLeagueRanking)
            {
                // 종합 리그 랭킹                        
                fcUIManager.m_MissionUI.p_RaidPanel.ChangeScene(1);
            }
            else if (strName == _LB_BestScore)
            {
                // The best-score tab goes to ChangeScene(4), the league tab to 0, and the total
                // tab to 1.
                fcUIManager.m_MissionUI.p_RaidPanel.ChangeScene(4);
            }
        }
    }
}
