/*
 * Builds the PVP start request (type 11021), sending a UInt64, a UInt16 and the planet number
 * after the header, in that order.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// PVP 시작 요청 : C->B
/// </summary>
	public class StartPVPReq : PacketBase
	{
		public UInt64 tmp1 ;
		public UInt16 tmp2 ;
		public UInt16 planet ;

		public StartPVPReq()
		{
			this.type = 11021;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			Serialize(ref stream, planet);
			return stream.Data;
		}
	}
}
