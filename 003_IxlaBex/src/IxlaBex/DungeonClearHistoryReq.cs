/*
 * Builds the dungeon clear-history request (type 11036) for one floor. After the header it sends
 * the account number, the gateway number and the floor, in that order.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 어둠기사단 - 클리어 히스토리 요청 : C->S
/// </summary>
	public class DungeonClearHistoryReq : PacketBase
	{
		public UInt64 account_no ;
		public UInt16 gateway_no ;
		public Int16 floor ;

		public DungeonClearHistoryReq()
		{
			this.type = 11036;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, floor);
			return stream.Data;
		}
	}
}
