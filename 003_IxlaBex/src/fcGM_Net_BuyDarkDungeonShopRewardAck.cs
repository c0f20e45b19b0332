/*
 * Applies the server's reply to a dark dungeon shop reward purchase. SetData copies the result
 * code, the new dark coin total and the sequence number out of the decoded packet. Update reads
 * those fields, so it needs SetData to have run first; it stores the total on the player and
 * passes it to the dark dungeon panel and the dark raid panel when present.
 */
using IxlaBex;

public class fcGM_Net_BuyDarkDungeonShopRewardAck : fcGameMessage
{
	private byte		result;
	private int			result_dark_coin;
	private int			seq_no;
	
	public fcGM_Net_BuyDarkDungeonShopRewardAck() { }
	
	public override void SetData( byte[] pData )
	{
		BuyDarkDungeonShopRewardAck ack = new BuyDarkDungeonShopRewardAck();
		ack.ByteToPacket(pData);
		this.result = ack.result;
		this.result_dark_coin = ack.result_dark_coin;
		this.seq_no = ack.seq_no;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_BuyDarkDungeonShopRewardAck", "None");
		
		// For any result other than success, neither the player's coins nor either panel is
		// touched.
		if (this.result == (int)fcE_RESULTCODE.RESULT_SUCCESS)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint = this.result_dark_coin;
			fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
			if (null != scDarkDungeon)
			{
				scDarkDungeon.PacketHandle_BuyDarkDungeonShopRewardAck(this.result_dark_coin, this.seq_no);
			}
			fcUIM_DarkRaid scDarkRaid = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
			if (null != scDarkRaid)
			{
				scDarkRaid.PacketHandle_BuyDarkDungeonShopRewardAck(this.result_dark_coin, this.seq_no);
			}
		}
		return false;
	}
}
