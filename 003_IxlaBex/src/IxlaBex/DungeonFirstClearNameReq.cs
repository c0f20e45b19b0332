using System;

namespace IxlaBex
{
/// <summary>
/// 던전 최초 공략자의 닉네임 요청 : C->S
/// </summary>
	public class DungeonFirstClearNameReq : PacketBase
	{
		public UInt64 account_no ;
		public UInt16 gateway_no ;
		public Int16 floor ;

		public DungeonFirstClearNameReq()
		{
			this.type = 11034;
		}

		public Byte[] PacketToByte()
		{
			// Header first, then account_no, gateway_no, floor.
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			// floor is signed 16-bit and last in the message.
			Serialize(ref stream, floor);
			return stream.Data;
		}
	}
}
