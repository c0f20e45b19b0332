/*
 * Builds the chat message request (type 10001) as a byte array. It writes the header, the sender
 * account number, two grade bytes, and then three fixed-size char buffers for language, name and
 * message.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 채팅 요청 : C->F->B
/// </summary>
	public class ChatReq : PacketBase
	{
		public UInt16 tmp1 ;
		public UInt64 send_account_no ;
		public Byte arena_grade ;
		public Byte dark_raid_grade ;
		/// <summary>
		/// The buffers are sized 11, 13 and 65. PacketToByte writes whatever arrays these fields
		/// hold, so callers fill them in place.
		/// </summary>
		public char[] language = new char[11] ;
		public char[] name = new char[13] ;
		public char[] message = new char[65] ;

		public ChatReq()
		{
			this.type = 10001;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			// Header first, then the fields in declared order.
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, send_account_no);
			Serialize(ref stream, arena_grade);
			Serialize(ref stream, dark_raid_grade);
			Serialize(ref stream, language);
			Serialize(ref stream, name);
			Serialize(ref stream, message);
			return stream.Data;
		}
	}
}
