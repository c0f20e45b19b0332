/*
 * Copies world raid status from the server ack into the raid panel and the battle manager during
 * SetData, then asks the panel to redraw with SetData(false) in Update. The season number goes to
 * the battle manager; rank and damage are narrowed to int with casts.
 */
using UnityEngine;

public class fcGM_Net_GetWorldRaidInfoAck : fcGameMessage
{
	public fcGM_Net_GetWorldRaidInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		IxlaBex.GetWorldRaidInfoAck			kAck = new IxlaBex.GetWorldRaidInfoAck();

		kAck.ByteToPacket(pData);

		fcBattleManager.Instance.m_ulWorldRaidSeasonNo = kAck.raid_season_no;

		fcUIManager.m_MissionUI.p_RaidPanel.m_iBoss_hp = kAck.boss_hp;
		fcUIManager.m_MissionUI.p_RaidPanel.m_iTotal_participant = kAck.grade_participant;
		fcUIManager.m_MissionUI.p_RaidPanel.m_iPlayer_rank = (int)kAck.player_rank;
		fcUIManager.m_MissionUI.p_RaidPanel.m_iRewarded = kAck.rewarded;
		// The player's damage is stored in the panel's score field.
		fcUIManager.m_MissionUI.p_RaidPanel.m_iPlayer_Scroe = (int)kAck.damage;
		fcUIManager.m_MissionUI.p_RaidPanel.m_iBattleCount = kAck.attend_count;
		fcUIManager.m_MissionUI.p_RaidPanel.p_scRewardPanel.p_iMyRaidGrade = kAck.raid_grade;		
	}

    public override bool Update()
    {
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetWorldRaidInfoAck");

		fcUIManager.m_MissionUI.p_RaidPanel.SetData(false);

		return false;
    }
}
