/*
 * Decodes the keep-alive reply, a header plus one UInt64. Unlike the other packets, its
 * constructor sets no type.
 */
using System;

namespace IxlaBex
{
	public class KeepAliveAck : PacketBase
	{
		public UInt64 tmp1 ;

		public KeepAliveAck()
		{
		}

		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		}

	}
}
