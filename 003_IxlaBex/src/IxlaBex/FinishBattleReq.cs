/*
 * Builds the battle-finish request (type 11007). The bGiveup flag sits between the Int64 and the
 * Int16, so moving it would change the byte layout the receiver reads.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 종료 요청 : C->B
/// </summary>
	public class FinishBattleReq : PacketBase
	{
		public Int64 tmp1 ;
		public bool bGiveup ;
		public Int16 tmp2 ;

		public FinishBattleReq()
		{
			this.type = 11007;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, bGiveup);
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
