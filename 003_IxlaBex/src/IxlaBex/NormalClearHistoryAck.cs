/*
 * Decodes the normal-stage clear-history reply (type 11040): the account number, then grade,
 * planet and mission, then three NormalClearHistoryInfo records read in sequence from the same
 * stream.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 일섬 - 클리어 히스토리 응답 : S->C
/// </summary>
	public class NormalClearHistoryAck : PacketBase
	{
		public UInt64 account_no ;
		public Int16 grade ;
		public Int16 planet ;
		public Int16 mission ;
		public NormalClearHistoryInfo[] normal_clear_history_info = new NormalClearHistoryInfo[3] ;

		public NormalClearHistoryAck()
		{
			this.type = 11040;
		}

/// <summary>
/// 일섬 - 클리어 히스토리 응답 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			account_no = (UInt64)Deserialize(ref stream, account_no);
			grade = (Int16)Deserialize(ref stream, grade);
			planet = (Int16)Deserialize(ref stream, planet);
			mission = (Int16)Deserialize(ref stream, mission);
			for (int i=0 ; i<3 ; ++i)
			{
				// Each slot gets a new record before reading because the array starts with three
				// null entries. The loop bound of 3 must stay equal to the array size.
				normal_clear_history_info[i] = new NormalClearHistoryInfo();
				normal_clear_history_info[i].Deserialize(ref stream );
			}
		}

	}
}
