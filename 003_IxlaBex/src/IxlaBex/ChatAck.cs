using System;

namespace IxlaBex
{
/// <summary>
/// 채팅 응답
/// </summary>
	public class ChatAck : PacketBase
	{
		public UInt16 tmp1 ;
		public UInt64 send_account_no ;
		public Byte arena_grade ;
		public Byte dark_raid_grade ;
		/// <summary>
		/// Fixed widths must match the sender, or every later field shifts.
		/// </summary>
		public char[] language = new char[11] ;
		public char[] name = new char[13] ;
		public char[] message = new char[65] ;

		public ChatAck()
		{
			this.type = 10002;
		}

/// <summary>
/// 채팅 응답
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first, then the fields in declared order, matching the request layout.
			Deserialize(ref stream);
			tmp1 = (UInt16)Deserialize(ref stream, tmp1);
			// An 8-byte account number after the 2-byte tmp1.
			send_account_no = (UInt64)Deserialize(ref stream, send_account_no);
			arena_grade = (Byte)Deserialize(ref stream, arena_grade);
			dark_raid_grade = (Byte)Deserialize(ref stream, dark_raid_grade);
			language = (char[])Deserialize(ref stream, language);
			name = (char[])Deserialize(ref stream, name);
			// message is the last field in this message.
			message = (char[])Deserialize(ref stream, message);
		}

	}
}
