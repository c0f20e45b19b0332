/*
 * Builds the battle speed request (type 11012). scale_type goes out as a single byte directly
 * after the header, followed by the Int64 and the Int16.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 배속 요청 : C->S
/// </summary>
	public class BattleTimeScaleReq : PacketBase
	{
		public Byte scale_type ;
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public BattleTimeScaleReq()
		{
			this.type = 11012;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, scale_type);
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
