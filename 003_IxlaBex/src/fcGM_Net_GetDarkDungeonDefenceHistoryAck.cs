/*
 * Receives the dark dungeon defence history. SetData copies the defence coin count and ten deck
 * history entries. Update hands both to the dark dungeon panel when it is present; otherwise the
 * data is not used.
 */
using IxlaBex;

public class fcGM_Net_GetDarkDungeonDefenceHistoryAck : fcGameMessage
{
	private int								defence_coin;
	private DarkDungeonDeckHistoryInfo[]	dark_dungeon_deck_history_info = new DarkDungeonDeckHistoryInfo[10];
	
	public fcGM_Net_GetDarkDungeonDefenceHistoryAck() { }
	
	public override void SetData( byte[] pData )
	{
		GetDarkDungeonDefenceHistoryAck ack = new GetDarkDungeonDefenceHistoryAck();
		ack.ByteToPacket(pData);
		this.defence_coin = ack.defence_coin;
		// The count of ten is fixed rather than read from the packet, and after this loop every
		// slot holds a new object filled by DataCopy.
		for (int res_i = 0; res_i < 10; ++res_i)
		{
			this.dark_dungeon_deck_history_info[res_i] = new DarkDungeonDeckHistoryInfo();
			this.dark_dungeon_deck_history_info[res_i].DataCopy(ack.dark_dungeon_deck_history_info[res_i]);
		}
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetDarkDungeonDefenceHistoryAck", "None");
		
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_GetDarkDungeonDefenceHistoryAck(this.defence_coin, this.dark_dungeon_deck_history_info);
		}
		return false;
	}
}
