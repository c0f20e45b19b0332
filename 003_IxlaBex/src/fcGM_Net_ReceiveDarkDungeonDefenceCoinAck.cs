/*
 * Handles collecting dark dungeon defence coins. SetData stores the returned coin total directly
 * as the player's dark coin balance, before Update runs. Update only lets the dark dungeon panel
 * refresh when it is present.
 */
using IxlaBex;

public class fcGM_Net_ReceiveDarkDungeonDefenceCoinAck : fcGameMessage
{
	
	public fcGM_Net_ReceiveDarkDungeonDefenceCoinAck() { }
	
	public override void SetData( byte[] pData )
	{
		ReceiveDarkDungeonDefenceCoinAck ack = new ReceiveDarkDungeonDefenceCoinAck();
		ack.ByteToPacket(pData);
		fcSingleton<fcPlayerInfo>.Instance.p_Material_DarkCoint = ack.result_defence_coin;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ReceiveDarkDungeonDefenceCoinAck", "None");
		
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_ReceiveDarkDungeonDefenceCoinAck();
		}
		return false;
	}
}
