/*
 * Decodes the time-attack mode update (type 11018). After the header it reads the battle time as a
 * Single, then clear level, score and kill count as Int32 values, then the only_time_info byte and
 * an Int64.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 시간초 모드 시간제한 및 처치 정보 : S->C
/// </summary>
	public class TimeAttackModeInfoAck : PacketBase
	{
		public Single timeattack_battle_time ;
		public Int32 timeattack_clear_level ;
		public Int32 timeattack_score ;
		public Int32 timeattack_kill_count ;
		public Byte only_time_info ;
		public Int64 tmp1 ;

		public TimeAttackModeInfoAck()
		{
			this.type = 11018;
		}

/// <summary>
/// 시간초 모드 시간제한 및 처치 정보 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			timeattack_battle_time = (Single)Deserialize(ref stream, timeattack_battle_time);
			timeattack_clear_level = (Int32)Deserialize(ref stream, timeattack_clear_level);
			timeattack_score = (Int32)Deserialize(ref stream, timeattack_score);
			timeattack_kill_count = (Int32)Deserialize(ref stream, timeattack_kill_count);
			// only_time_info comes after the counters, so those three Int32 values are always read
			// from the stream even when this byte is set.
			only_time_info = (Byte)Deserialize(ref stream, only_time_info);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
