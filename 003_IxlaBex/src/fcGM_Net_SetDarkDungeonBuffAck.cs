/*
 * Applies a dark dungeon buff purchase. SetData casts the buff type byte to the buff type enum and
 * keeps the new grade and gold total. Update sets the player's gold and the gold display, records
 * the grade for that buff type on the player, and lets the dark dungeon panel refresh when
 * present.
 */
using IxlaBex;

public class fcGM_Net_SetDarkDungeonBuffAck : fcGameMessage
{
	private fcE_DARK_DUNGEON_BUFF_TYPE		buff_type;
	private ushort					buff_grade;
	private int			result_gold;
	
	public fcGM_Net_SetDarkDungeonBuffAck() { }
	
	public override void SetData( byte[] pData )
	{
		SetDarkDungeonBuffAck ack = new SetDarkDungeonBuffAck();
		ack.ByteToPacket(pData);
		this.buff_type = (fcE_DARK_DUNGEON_BUFF_TYPE)ack.buff_type;
		this.buff_grade = ack.buff_grade;
		this.result_gold = ack.result_gold;
	}
	
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetDarkDungeonBuffAck", "None");

		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = this.result_gold;
		fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);

		fcSingleton<fcPlayerInfo>.Instance.SetDarkDungeonBuffGrade(this.buff_type, this.buff_grade);
		fcUIM_DarkDungeon scDarkDungeon = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
		if (null != scDarkDungeon)
		{
			scDarkDungeon.PacketHandle_SetDarkDungeonBuffAck();
		}
		return false;
	}
}
