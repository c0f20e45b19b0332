using System;

namespace IxlaBex
{
/// <summary>
/// PVP 준비 취소 요청 : C->B
/// </summary>
	public class RequestPVPCancelReq : PacketBase
	{
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public RequestPVPCancelReq()
		{
			this.type = 11024;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			// Header first, then tmp1 and tmp2.
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			// Same body layout as the other cancel requests.
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
