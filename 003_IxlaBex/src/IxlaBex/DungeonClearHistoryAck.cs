/*
 * Decodes the dungeon clear-history reply (type 11037): the account number, the floor, and then
 * exactly three DungeonClearHistoryInfo records read back to back.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 어둠기사단 - 클리어 히스토리 응답 : S->C
/// </summary>
	public class DungeonClearHistoryAck : PacketBase
	{
		public UInt64 account_no ;
		public Int16 floor ;
		public DungeonClearHistoryInfo[] dungeon_clear_history_info = new DungeonClearHistoryInfo[3] ;

		public DungeonClearHistoryAck()
		{
			this.type = 11037;
		}

/// <summary>
/// 어둠기사단 - 클리어 히스토리 응답 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			account_no = (UInt64)Deserialize(ref stream, account_no);
			floor = (Int16)Deserialize(ref stream, floor);
			for (int i=0 ; i<3 ; ++i)
			{
				// Each slot gets a new record here because the field initializer leaves all three
				// array entries null. Each record then reads its own fields from the shared
				// stream.
				dungeon_clear_history_info[i] = new DungeonClearHistoryInfo();
				dungeon_clear_history_info[i].Deserialize(ref stream );
			}
		}

	}
}
