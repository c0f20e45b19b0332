using System;

namespace IxlaBex
{
/// <summary>
/// 아레나 결과 확인 : C->S
/// </summary>
	public class DrawArenaReq : PacketBase
	{
		public UInt64 tmp1 ;
		public UInt16 tmp2 ;

		public DrawArenaReq()
		{
			this.type = 11033;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			// tmp2 is the last field in this message.
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
