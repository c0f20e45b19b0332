using System;

namespace IxlaBex
{
/// <summary>
/// 전투 – 플레이어 스킬 사용 취소 요청 : C->S
/// </summary>
	public class BattleCancelPlayerSkillReq : PacketBase
	{
		/// <summary>
		/// A single byte; indexes above 255 cannot be sent.
		/// </summary>
		public Byte	cancel_index ;
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public BattleCancelPlayerSkillReq()
		{
			this.type = 11104;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			// Header first; cancel_index comes before tmp1 and tmp2.
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, cancel_index);
			Serialize(ref stream, tmp1);
			// tmp2 is the last field in this message.
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
