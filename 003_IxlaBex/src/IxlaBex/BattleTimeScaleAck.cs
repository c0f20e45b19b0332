using System;

namespace IxlaBex
{
/// <summary>
/// 전투 배속 결과 : S->C
/// </summary>
	public class BattleTimeScaleAck : PacketBase
	{
		public Int32 speed_type ;
		public Int64 tmp1 ;

		public BattleTimeScaleAck()
		{
			this.type = 11013;
		}

/// <summary>
/// 전투 배속 결과 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; speed_type is 32-bit although the request sent a byte.
			Deserialize(ref stream);
			speed_type = (Int32)Deserialize(ref stream, speed_type);
			// tmp1 is the last field in this message.
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
