using System;

namespace IxlaBex
{
/// <summary>
/// PVP 적 검색 응답 : S->C
/// </summary>
	public class SearchPvpEnemyAck : PacketBase
	{
		public UInt64 tmp1 ;
		public Byte result ;

		public SearchPvpEnemyAck()
		{
			this.type = 11022;
		}

/// <summary>
/// PVP 적 검색 응답 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; an 8-byte value then a result byte.
			Deserialize(ref stream);
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
			// result is the last byte in this message.
			result = (Byte)Deserialize(ref stream, result);
		}

	}
}
