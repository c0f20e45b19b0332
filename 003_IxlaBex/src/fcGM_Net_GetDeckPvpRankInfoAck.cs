/*
 * Fills the PVP panel and player info with the deck PVP rank summary. SetData copies the current
 * participant count, rank, rating, wins and losses to the mission UI's PVP panel. It copies the
 * previous figures to the player info, and the reward flag and season number to the battle
 * manager, then derives a win rate. Update refreshes the panel and the season shown by its reward
 * panel.
 */
using System;

public class fcGM_Net_GetDeckPvpRankInfoAck : fcGameMessage
{
	public override void SetData(byte[] pData)
	{
		IxlaBex.GetDeckPvpRankInfoAck getDeckPvpRankInfoAck = new IxlaBex.GetDeckPvpRankInfoAck();
		getDeckPvpRankInfoAck.ByteToPacket(pData);
		fcUIManager.m_MissionUI.p_PVPPanel.m_iPVPUserCount = (int)getDeckPvpRankInfoAck.total_participant;
		fcUIManager.m_MissionUI.p_PVPPanel.m_iPlayerRanking = (int)getDeckPvpRankInfoAck.rank;
		fcUIManager.m_MissionUI.p_PVPPanel.m_iPlayerScore = getDeckPvpRankInfoAck.rating;
		fcUIManager.m_MissionUI.p_PVPPanel.m_iWin = (int)getDeckPvpRankInfoAck.win;
		fcUIManager.m_MissionUI.p_PVPPanel.m_iLost = (int)getDeckPvpRankInfoAck.lost;
		fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPUserCount = (int)getDeckPvpRankInfoAck.prev_participant;
		fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPRanking = (int)getDeckPvpRankInfoAck.prev_rank;
		fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPScore = getDeckPvpRankInfoAck.prev_rating;
		fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPWin = (int)getDeckPvpRankInfoAck.prev_win;
		fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPLost = (int)getDeckPvpRankInfoAck.prev_lost;
		// The reward flag is true only when can_receive_arena_reward is exactly 1.
		fcBattleManager.Instance.m_bPVPRewardCanReceive = (1 == getDeckPvpRankInfoAck.can_receive_arena_reward);
		fcBattleManager.Instance.m_iPVPSeasonNo = getDeckPvpRankInfoAck.arena_season_no;
		fcUIManager.m_MissionUI.p_PVPPanel.m_iWinRate = 0;
		// Win rate stays 0 unless games were played, which avoids division by zero.
		// Convert.ToInt32 rounds to nearest, ties to even. Example: 7 wins and 3 losses give 70; 2
		// wins and 1 loss give 66.67, shown as 67.
		if (getDeckPvpRankInfoAck.win + getDeckPvpRankInfoAck.lost > 0u)
		{
			fcUIManager.m_MissionUI.p_PVPPanel.m_iWinRate = System.Convert.ToInt32((float)getDeckPvpRankInfoAck.win / (float)(getDeckPvpRankInfoAck.win + getDeckPvpRankInfoAck.lost) * 100f);
		}
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDeckPvpRankInfoAck", "None");
	}

	public override bool Update()
	{
		fcUIManager.m_MissionUI.p_PVPPanel.SetData();
		fcUIManager.m_MissionUI.p_PVPPanel.p_scRewardPanel.UpdateSeason();
		return false;
	}
}
