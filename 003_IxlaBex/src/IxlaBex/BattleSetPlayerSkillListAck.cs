using System;

namespace IxlaBex
{
/// <summary>
/// 전투 – 플레이어 스킬 세팅 : S->C
/// </summary>
	public class BattleSetPlayerSkillListAck : PacketBase
	{
		public Single	use_skill_item_time ;
		/// <summary>
		/// Ten fixed 4-byte floats; the array length sets how many are read.
		/// </summary>
		public Single[] skill_time = new Single[10] ;
		public Int64 tmp1 ;

		public BattleSetPlayerSkillListAck()
		{
			this.type = 11101;
		}

/// <summary>
/// 전투 – 플레이어 스킬 세팅 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first, then the single time and the ten-entry array.
			Deserialize(ref stream);
			use_skill_item_time = (Single)Deserialize(ref stream, use_skill_item_time);
			// Reads exactly ten floats, 40 bytes in all.
			skill_time = (Single[])Deserialize(ref stream, skill_time);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
