using System;

namespace IxlaBex
{
/// <summary>
/// 전투 – 플레이어 스킬 사용 시작 응답 : S->C
/// </summary>
	public class BattleUsePlayerSkillAck : PacketBase
	{
		public Byte	ack_type ;
		/// <summary>
		/// 32-bit here though the request sent the index as a byte.
		/// </summary>
		public Int32	use_index ;
		public Int32	skill_key ;
		public Int64 tmp1 ;

		public BattleUsePlayerSkillAck()
		{
			this.type = 11103;
		}

/// <summary>
/// 전투 – 플레이어 스킬 사용 시작 응답 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first, then ack_type, use_index, skill_key, tmp1.
			Deserialize(ref stream);
			ack_type = (Byte)Deserialize(ref stream, ack_type);
			use_index = (Int32)Deserialize(ref stream, use_index);
			skill_key = (Int32)Deserialize(ref stream, skill_key);
			// tmp1 is the last field in this message.
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
