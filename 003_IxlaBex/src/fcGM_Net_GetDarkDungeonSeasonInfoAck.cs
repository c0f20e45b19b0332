/*
 * Refreshes the dark dungeon season clock. SetData keeps the total and remaining season seconds.
 * Update turns them into a total TimeSpan and an absolute finish time on the battle manager, then
 * lets the dark dungeon panel react when it is present.
 */
using System;
using IxlaBex;

public class fcGM_Net_GetDarkDungeonSeasonInfoAck : fcGameMessage
{
	private int		total_time;
	private long	remain_time;
	
	public fcGM_Net_GetDarkDungeonSeasonInfoAck() { }
	
	public override void SetData( byte[] pData )
	{
		GetDarkDungeonSeasonInfoAck ack = new GetDarkDungeonSeasonInfoAck();
		ack.ByteToPacket(pData);
		this.total_time = ack.total_time;
		this.remain_time = ack.remain_time;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDarkDungeonSeasonInfoAck", "None");
		
		fcBattleManager.Instance.m_tsDarkDungeonSeasonTotalTime = TimeSpan.FromSeconds((double)this.total_time);
		// The info reply sets the finish time in SetData, but here it is measured from when Update
		// runs; a remain_time of 86400 ends one day after that moment.
		fcBattleManager.Instance.m_dtDarkDungeonSeasonFinishTime = DateTime.Now + TimeSpan.FromSeconds((double)this.remain_time);
		
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_GetDarkDungeonSeasonInfoAck();
		}
		return false;
	}
}
