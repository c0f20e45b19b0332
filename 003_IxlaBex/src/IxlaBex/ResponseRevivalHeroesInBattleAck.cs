/*
 * Decodes the revival result (type 11032). After the header it reads a UInt64, the retry-count
 * byte, the paid and reward carat values, the mission mode byte and a five-byte vitality array.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 영자새총 - 영웅 부활 결과
/// </summary>
	public class ResponseRevivalHeroesInBattleAck : PacketBase
	{
		public UInt64 tmp1 ;
		public Byte dark_dungeon_retry_cnt ;
		public Int32 result_carat_paid ;
		public Int32 result_carat_reward ;
		public Byte mission_mode_type ;
		public Byte[] dark_dungeon_hero_vitality = new Byte[5] ;

		public ResponseRevivalHeroesInBattleAck()
		{
			this.type = 11032;
		}

/// <summary>
/// 영자새총 - 영웅 부활 결과
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
			dark_dungeon_retry_cnt = (Byte)Deserialize(ref stream, dark_dungeon_retry_cnt);
			result_carat_paid = (Int32)Deserialize(ref stream, result_carat_paid);
			result_carat_reward = (Int32)Deserialize(ref stream, result_carat_reward);
			mission_mode_type = (Byte)Deserialize(ref stream, mission_mode_type);
			// The vitality array is read last, so any change to the fields before it shifts where
			// it starts in the stream.
			dark_dungeon_hero_vitality = (Byte[])Deserialize(ref stream, dark_dungeon_hero_vitality);
		}

	}
}
