/*
 * Builds the hero revival request (type 11031): a UInt64, a UInt16 and the consume amount as an
 * Int32, written after the header in that order.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 영자새총 - 영웅 부활 요청
/// </summary>
	public class RequestRevivalHeroesInBattleReq : PacketBase
	{
		public UInt64 tmp1 ;
		public UInt16 tmp2 ;
		public Int32 consume ;

		public RequestRevivalHeroesInBattleReq()
		{
			this.type = 11031;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			Serialize(ref stream, consume);
			return stream.Data;
		}
	}
}
