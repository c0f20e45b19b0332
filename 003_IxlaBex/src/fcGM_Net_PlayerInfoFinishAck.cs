/*
 * Handles the last player-info packet. SetData stores the next carat time and the world raid,
 * arena, dark dungeon and dark raid season state in fcBattleManager and fcPlayerInfo. Update then
 * closes the message box and resets connect info, activates the main scene or logs in depending on
 * the loaded scene, and registers chat in a chosen language. It also starts the tutorial, sets the
 * UI for the scene, and may roll back the saved dark raid season number.
 */
using IxlaBex;
using UnityEngine;

public class fcGM_Net_PlayerInfoFinishAck : fcGameMessage
{
    private bool _bWorldRaidReward;

    public fcGM_Net_PlayerInfoFinishAck()
    {
    }

    public override void SetData(byte[] pData)
    {
        PlayerInfoFinishAck playerInfoFinishAck = new PlayerInfoFinishAck();
        playerInfoFinishAck.ByteToPacket(pData);
        fcSingleton<fcPlayerInfo>.Instance.SetNextProvideCaratTime((int)playerInfoFinishAck.next_receive_carat_time);
        fcBattleManager.Instance.SetNextWorldRaidTime((int)playerInfoFinishAck.next_raid_start_time);
        fcBattleManager.Instance.m_ulWorldRaidSeasonNo = playerInfoFinishAck.raid_season_no;
        // A started flag is true only for the value 2, and a reward flag only for the value 1.
        // Every other value reads as false.
        fcBattleManager.Instance.m_bWorldRaidStarted = (2 == playerInfoFinishAck.raid_started);
        fcBattleManager.Instance.SetWorldBossEndTime(playerInfoFinishAck.next_raid_finish_time);
        fcBattleManager.Instance.m_bWorldRaidRewardCanReceive = (1 == playerInfoFinishAck.can_receive_reward);
        fcBattleManager.Instance.p_iRaidBossKey = playerInfoFinishAck.raid_boss_key;
        fcBattleManager.Instance.m_iPVPSeasonNo = playerInfoFinishAck.arena_season_no;
        fcBattleManager.Instance.SetPVPSeasonTime(playerInfoFinishAck.next_arena_start_time, playerInfoFinishAck.next_arena_finish_time);
        fcBattleManager.Instance.m_bPVPSeasonStarted = (2 == playerInfoFinishAck.arena_started);
        fcBattleManager.Instance.m_bPVPRewardCanReceive = (1 == playerInfoFinishAck.can_receive_arena_reward);
        fcBattleManager.Instance.m_iDarkDungeonSeasonNo = playerInfoFinishAck.dark_dungeon_season_no;
        fcBattleManager.Instance.m_ulDarkRaidSeasonNo = playerInfoFinishAck.dark_raid_no;
        // The raw started value is cast directly to DarkRaidState, without the 2 test used above.
        fcBattleManager.Instance.m_eDarkRaidState = (DarkRaidState)playerInfoFinishAck.dark_raid_started;
        fcBattleManager.Instance.m_lDarkRaidNextStartTime = playerInfoFinishAck.next_dark_raid_start_time;
        fcBattleManager.Instance.m_lDarkRaidNextFinishTime = playerInfoFinishAck.next_dark_raid_finish_time;
        fcBattleManager.Instance.m_bDarkRaidRewardCanReceive = (1 == playerInfoFinishAck.can_receive_dark_raid_reward);
        fcBattleManager.Instance.m_usDarkRaidBossKey = playerInfoFinishAck.dark_raid_boss_key;
        fcSingleton<fcPlayerInfo>.Instance.m_bDarkRaidPlayer = playerInfoFinishAck.is_dark_raid;
    }

    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : PlayerInfoFinishAck", "None");
        fcSingleton<fcUIManager>.Instance.CloseMessageBox();
        fcSingleton<fcNetManager>.Instance.ResetConnectInfo(false);
        // Scenes are told apart by their loaded level index. Levels 2 and 4 request the main
        // scene, and every level except 4 also runs Login.
        if (Application.loadedLevel == 2 || Application.loadedLevel == 4)
        {
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ActiveMainSceneReq();
        }
        if (Application.loadedLevel != 4)
        {
            fcSingleton<fcGameManager>.Instance.Login();
        }
        string text = fcSingleton<fcUserConfig>.Instance.GetChatChannelLanguage();
        // When the data holds chat languages and the saved one differs from the first entry, the
        // saved config is replaced with that entry. Registration then always uses the first entry.
        // An empty list keeps the saved language.
        if (fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataChattingLanguageType.Count > 0 && text != fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataChattingLanguageType[0])
        {
            fcSingleton<fcUserConfig>.Instance.SetChatChannelLanguage(fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataChattingLanguageType[0]);
            text = fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataChattingLanguageType[0];
        }
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Chat.Packet_RegisterPlayerChatReq(text);
        fcSingleton<fcTutorialManager>.Instance.Init(true);
        fcSingleton<fcTutorialManager>.Instance.StartTutorial();
        // In level 2, FrontUI2 is hidden and the UI switches to scene 0 if it is not already
        // there. In level 4, the battle menu is closed if it exists.
        if (Application.loadedLevel == 2)
        {
            fcSingleton<fcUIManager>.Instance.p_FrontUI2.SetActive(false);
            if (fcSingleton<fcUIManager>.Instance.m_iCurUI != 0)
            {
                fcSingleton<fcUIManager>.Instance.ChangeScene(0, 0);
            }
        }
        else if (Application.loadedLevel == 4 && fcUIManager.m_BattleUI != null && fcUIManager.m_BattleUI.p_scMenu != null)
        {
            fcUIManager.m_BattleUI.p_scMenu.Close();
        }
        if (this._bWorldRaidReward)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ExistWorldraidReward"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
        }
        // When no dark raid season is in progress and the saved season number is at or above the
        // current one, the saved number becomes current minus 1. Example: current 7 and saved 7
        // give 6.
        if (!fcBattleManager.Instance.p_bDarkRaidSeasonDoing && fcSingleton<fcUserConfig>.Instance.GetDarkRaidSeasonNo() >= fcBattleManager.Instance.m_ulDarkRaidSeasonNo)
        {
            fcSingleton<fcUserConfig>.Instance.SetDarkRaidSeasonNo((int)fcBattleManager.Instance.m_ulDarkRaidSeasonNo - 1);
        }
        return false;
    }
}
