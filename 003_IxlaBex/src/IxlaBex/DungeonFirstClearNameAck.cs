using System;

namespace IxlaBex
{
/// <summary>
/// 던전 최초 공략자의 닉네임 응답 : S->C
/// </summary>
	public class DungeonFirstClearNameAck : PacketBase
	{
		public UInt64 account_no ;
		public Int16 floor ;
		/// <summary>
		/// A fixed 13-char field; the array length sets how many chars are read.
		/// </summary>
		public char[] nick_name = new char[13] ;

		public DungeonFirstClearNameAck()
		{
			this.type = 11035;
		}

/// <summary>
/// 던전 최초 공략자의 닉네임 응답 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; account_no and floor come before the name.
			Deserialize(ref stream);
			account_no = (UInt64)Deserialize(ref stream, account_no);
			floor = (Int16)Deserialize(ref stream, floor);
			// nick_name is the last field in this message.
			nick_name = (char[])Deserialize(ref stream, nick_name);
		}

	}
}
