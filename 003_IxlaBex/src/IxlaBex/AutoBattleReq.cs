/*
 * Builds the auto-mode request (type 11020). The one-byte auto_battle flag is written right after
 * the header, ahead of the Int64 and Int16 that close the packet.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 오토모드 설정 요청 : C->S
/// </summary>
	public class AutoBattleReq : PacketBase
	{
		public Byte auto_battle ;
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public AutoBattleReq()
		{
			this.type = 11020;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, auto_battle);
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
