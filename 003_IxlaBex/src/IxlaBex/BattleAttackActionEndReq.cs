/*
 * Builds the action-end request (type 11010), which carries only the base header plus an Int64 and
 * an Int16, written in that order.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 - 액션종료 요청(데이터설치버젼) : C->S
/// </summary>
	public class BattleAttackActionEndReq : PacketBase
	{
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public BattleAttackActionEndReq()
		{
			this.type = 11010;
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
