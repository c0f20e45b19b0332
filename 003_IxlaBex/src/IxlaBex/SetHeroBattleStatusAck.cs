/*
 * Decodes the hero status update (type 11011). It reads attacker, skill, action count and delay,
 * then ten HeroBattleStatus records, then target_count, is_only_apply_abnormal, damageType and an
 * Int64.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 영웅 정보 갱신 명령 : S->C
/// </summary>
	public class SetHeroBattleStatusAck : PacketBase
	{
		public Int32	attacker_battle_id ;
		public Int32	use_skill_key ;
		public Int32	action_count ;
		public Single	delay_time ;
		public HeroBattleStatus[] target_status = new HeroBattleStatus[10] ;
		public Byte target_count ;
		public Byte is_only_apply_abnormal ;
		public Byte damageType ;
		public Int64 tmp1 ;

		public SetHeroBattleStatusAck()
		{
			this.type = 11011;
			// All ten records are allocated up front so that ByteToPacket can fill them in place.
			for (int i=0 ; i<10 ; ++i)
				this.target_status[i] = new HeroBattleStatus();
		}

/// <summary>
/// 영웅 정보 갱신 명령 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			attacker_battle_id = (Int32)Deserialize(ref stream, attacker_battle_id);
			use_skill_key = (Int32)Deserialize(ref stream, use_skill_key);
			action_count = (Int32)Deserialize(ref stream, action_count);
			delay_time = (Single)Deserialize(ref stream, delay_time);
			// All ten records are always read regardless of target_count, because that count
			// arrives only after them in the stream.
			for (int i=0 ; i<10 ; ++i)
				target_status[i].Deserialize(ref stream );
			target_count = (Byte)Deserialize(ref stream, target_count);
			is_only_apply_abnormal = (Byte)Deserialize(ref stream, is_only_apply_abnormal);
			damageType = (Byte)Deserialize(ref stream, damageType);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
