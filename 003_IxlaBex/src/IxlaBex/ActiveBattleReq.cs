/*
 * Builds the battle-ready request (type 11003) as a byte array: the base header, then an Int64 and
 * an Int16, in that order.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투  준비(액티브) 요청 : C->S
/// </summary>
	public class ActiveBattleReq : PacketBase
	{
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public ActiveBattleReq()
		{
			this.type = 11003;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
