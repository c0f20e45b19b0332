using System;

namespace IxlaBex
{
/// <summary>
/// 채팅 접속 응답 : F->C
/// </summary>
	public class RegisterPlayerChatAck : PacketBase
	{
		public UInt64 tmp1 ;
		public Int16 room ;
		public char[] language = new char[11] ;

		public RegisterPlayerChatAck()
		{
			this.type = 10004;
		}

/// <summary>
/// 채팅 접속 응답 : F->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; language is read before room despite the field order.
			Deserialize(ref stream);
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
			// The array length of 11 sets how many chars are read.
			language = (char[])Deserialize(ref stream, language);
			// room is the last field on the wire.
			room = (Int16)Deserialize(ref stream, room);
		}

	}
}
