/*
 * When the server reports that a world arena season has finished, SetData stores the next season
 * number and its start and finish times on the battle manager. Update then has the reward panel
 * send its packet.
 */
using UnityEngine;
using IxlaBex;
/// <summary>
/// Received Packet [NotifyFinishWorldArenaAck]
/// </summary>
public class fcGM_Net_NotifyFinishWorldArenaAck : fcGameMessage
{
	public fcGM_Net_NotifyFinishWorldArenaAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : Packet_NotifyFinishWorldArenaAck ");

		NotifyFinishWorldArenaAck pPacket = new NotifyFinishWorldArenaAck();
		pPacket.ByteToPacket(pData);

		fcBattleManager.Instance.m_iPVPSeasonNo = (int)pPacket.next_season_no;
		fcBattleManager.Instance.SetPVPSeasonTime(pPacket.next_start_time, pPacket.next_finish_time);
	}

	public override bool Update()
	{
		fcUIManager.m_MissionUI.p_PVPPanel.p_scRewardPanel.SendPacket(true);

		return false;
	}
};
