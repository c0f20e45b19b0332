using System;

namespace IxlaBex
{
/// <summary>
/// 전투 – 플레이어 스킬 사용 시작 요청 : C->S
/// </summary>
	public class BattleUsePlayerSkillReq : PacketBase
	{
		/// <summary>
		/// A single byte; indexes above 255 cannot be sent.
		/// </summary>
		public Byte	use_index ;
		public Int64 tmp1 ;
		public Int16 tmp2 ;

		public BattleUsePlayerSkillReq()
		{
			this.type = 11102;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			// Header first; use_index comes before tmp1 and tmp2.
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, use_index);
			Serialize(ref stream, tmp1);
			// tmp2 is the last field in this message.
			Serialize(ref stream, tmp2);
			return stream.Data;
		}
	}
}
