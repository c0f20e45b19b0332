/*
 * Handles the server notice that a world raid season has ended. SetData records the new season
 * number and the next start time. Update then marks the raid as not started and its reward as
 * claimable, refreshes the reward button, and posts a notice in chat.
 */
using IxlaBex;
using UnityEngine;

public class fcGM_Net_NotifyFinishWorldRaidAck : fcGameMessage
{
    public fcGM_Net_NotifyFinishWorldRaidAck() { }
    public override void SetData(byte[] pData)
    {
        IxlaBex.NotifyFinishWorldRaidAck recv = new IxlaBex.NotifyFinishWorldRaidAck();
        recv.ByteToPacket(pData);

        fcBattleManager.Instance.m_ulWorldRaidSeasonNo = recv.raid_no;
        fcBattleManager.Instance.SetNextWorldRaidTime((int)recv.next_start_time);
        _fDelayTime = 0.1f;
    }
    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : NotifyFinishWorldRaidAck");

        fcBattleManager.Instance.m_bWorldRaidStarted = false;
        fcBattleManager.Instance.m_bWorldRaidRewardCanReceive = true;

        // The reward button is refreshed only when the whole mission UI chain down to the reward
        // panel exists, because this notice can arrive while those screens are not built.
        if (fcUIManager.m_MissionUI != null && fcUIManager.m_MissionUI.p_MissionPanel != null && fcUIManager.m_MissionUI.p_RaidPanel != null && fcUIManager.m_MissionUI.p_RaidPanel.p_scRewardPanel != null)
        {
            fcUIManager.m_MissionUI.p_RaidPanel.p_scRewardPanel.UpdateRewardButton();
        }

        fcUIManager.m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, fcGameText.Instance.GetText("Finish_WorldRaid"), string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);

        // The boss HP is zeroed only while a battle UI exists and the current mission mode is
        // Raid.
        if (fcUIManager.m_BattleUI != null && fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid)
        {
            fcBattleManager.Instance.p_iRaidBossCurrentHP = 0;
        }
        return false;
    }
}
