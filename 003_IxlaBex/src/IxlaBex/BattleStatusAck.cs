using System;

namespace IxlaBex
{
/// <summary>
/// 전투 준비(액티브) 결과 : S->C
/// </summary>
	public class BattleStatusAck : PacketBase
	{
		public Int64 tmp1 ;
		public Byte status ;

		public BattleStatusAck()
		{
			this.type = 11005;
		}

/// <summary>
/// 전투 준비(액티브) 결과 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; then an 8-byte value and a status byte.
			Deserialize(ref stream);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
			// status follows the 8-byte tmp1 directly.
			status = (Byte)Deserialize(ref stream, status);
		}

	}
}
