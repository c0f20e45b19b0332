using System;

namespace IxlaBex
{
/// <summary>
/// 전투 종료 대기 결과 : S->C
/// </summary>
	public class FinishBattleAck : PacketBase
	{
		public Byte result ;
		public Int64 tmp1 ;

		public FinishBattleAck()
		{
			this.type = 11008;
		}

/// <summary>
/// 전투 종료 대기 결과 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; here result comes before tmp1, unlike most replies.
			Deserialize(ref stream);
			result = (Byte)Deserialize(ref stream, result);
			// tmp1 is the last field in this message.
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
