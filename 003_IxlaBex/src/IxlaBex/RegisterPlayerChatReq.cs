/*
 * Builds the chat-join request (type 10003): after the header, a UInt64 and then the 11-char
 * language buffer exactly as the field holds it.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 채팅 접속 요청 : C->F
/// </summary>
	public class RegisterPlayerChatReq : PacketBase
	{
		public UInt64 tmp1 ;
		public char[] language = new char[11] ;

		public RegisterPlayerChatReq()
		{
			this.type = 10003;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, language);
			return stream.Data;
		}
	}
}
