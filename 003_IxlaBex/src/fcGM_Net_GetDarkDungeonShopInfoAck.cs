/*
 * Delivers the dark dungeon shop listing. SetData appends the received rewards to a list and keeps
 * the request sequence. Update gives the same list to the dark dungeon panel and the dark raid
 * panel when present.
 */
using System.Collections.Generic;
using IxlaBex;

public class fcGM_Net_GetDarkDungeonShopInfoAck : fcGameMessage
{
	private byte								sequence;
	private List<DarkDungeonShopReward>			dark_dungeon_shop_rewards = new List<DarkDungeonShopReward>();
	
	public fcGM_Net_GetDarkDungeonShopInfoAck() { }
	
	public override void SetData( byte[] pData )
	{
		GetDarkDungeonShopInfoAck ack = new GetDarkDungeonShopInfoAck();
		ack.ByteToPacket(pData);
		// Only the first dark_dungeon_shop_reward_cnt entries are added; with a count of 0 the
		// list stays empty.
		for (int res_i = 0; res_i < ack.dark_dungeon_shop_reward_cnt; ++res_i)
		{
			this.dark_dungeon_shop_rewards.Add(ack.dark_dungeon_shop_reward[res_i]);
		}
		this.sequence = ack.sequence;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDarkDungeonShopInfoAck", "None");
		
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_GetDarkDungeonShopInfoAck(this.dark_dungeon_shop_rewards);
		}
		fcUIM_DarkRaid scDarkRaid = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
		if (null != scDarkRaid)
		{
			scDarkRaid.PacketHandle_GetDarkDungeonShopInfoAck(this.dark_dungeon_shop_rewards);
		}
		// The message box is closed only for the list-fetch sequence; other sequences leave any
		// open box as it is.
		if (this.sequence == (byte)fcE_NET_SEQUENCE._NET_ACTION_GET_LIST)
		{
			fcSingleton<fcUIManager>.Instance.CloseMessageBox();
		}
		return false;
	}
}
