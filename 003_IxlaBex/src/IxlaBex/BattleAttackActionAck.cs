/*
 * Decodes the server's attack-cycle start message (type 11009) from raw bytes into public fields.
 * It reads the base header first and then each field in declaration order from one shared stream.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 - 영웅 공격 사이클 시작 : S->C
/// </summary>
	public class BattleAttackActionAck : PacketBase
	{
		public Int32	attacker_battle_id ;
		public Int32	use_skill_key ;
		public Int32	action_count ;
		public Single	delay_time ;
		public Byte[]	target_battle_id = new Byte[5] ;
		public Byte target_count ;
		public Byte damageType ;
		public Int64 tmp1 ;

		public BattleAttackActionAck()
		{
			this.type = 11009;
		}

/// <summary>
/// 전투 - 영웅 공격 사이클 시작 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			// Each read starts where the previous one stopped, so these lines must stay in the
			// same order the sender writes them.
			attacker_battle_id = (Int32)Deserialize(ref stream, attacker_battle_id);
			use_skill_key = (Int32)Deserialize(ref stream, use_skill_key);
			action_count = (Int32)Deserialize(ref stream, action_count);
			delay_time = (Single)Deserialize(ref stream, delay_time);
			// The five-byte array already held by the field is passed to Deserialize, and the
			// returned object is cast back and replaces it.
			target_battle_id = (Byte[])Deserialize(ref stream, target_battle_id);
			target_count = (Byte)Deserialize(ref stream, target_count);
			damageType = (Byte)Deserialize(ref stream, damageType);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
