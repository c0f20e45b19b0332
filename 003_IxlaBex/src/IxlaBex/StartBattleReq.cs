/*
 * Builds the battle start request (type 11001). After the header it writes a UInt64 and a UInt16,
 * then planet and mission, the Int32 consume, and finally the buff key, continent grade and
 * continent.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 시작 요청 : C->B
/// </summary>
	public class StartBattleReq : PacketBase
	{
		public UInt64 tmp1 ;
		public UInt16 tmp2 ;
		public UInt16 planet ;
		public UInt16 mission ;
		public Int32 consume ;
		public UInt16 select_buff_key ;
		public UInt16 continent_grade ;
		public UInt16 continent ;

		public StartBattleReq()
		{
			this.type = 11001;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			Serialize(ref stream, planet);
			Serialize(ref stream, mission);
			// consume is the only 32-bit value among these fields, so its position fixes the
			// offsets of the three UInt16 values after it.
			Serialize(ref stream, consume);
			Serialize(ref stream, select_buff_key);
			Serialize(ref stream, continent_grade);
			Serialize(ref stream, continent);
			return stream.Data;
		}
	}
}
