/*
 * Holds one target's battle state and writes or reads it as a record nested inside
 * SetHeroBattleStatusAck's stream, using the same field order in both directions.
 */
using System;

namespace IxlaBex
{
	public class HeroBattleStatus : SerializedObject
	{
		public Int32	battle_id ;
		public Int32	hp ;
		public Int32	plus_hp ;
		public Int32	skill_key ;
		public Byte	apply_type ;
		public Byte	damageType ;
		public bool counter_attacker ;

		public HeroBattleStatus()
		{
		}

		/// <summary>
		/// No header is written here because the record is embedded after its owner's packet
		/// header. Serialize and Deserialize must list the fields in the same order.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, battle_id);
			Serialize(ref stream, hp);
			Serialize(ref stream, plus_hp);
			Serialize(ref stream, skill_key);
			Serialize(ref stream, apply_type);
			Serialize(ref stream, damageType);
			Serialize(ref stream, counter_attacker);
		}

		public void Deserialize(ref ByteStream stream)
		{
			battle_id = (Int32)Deserialize(ref stream, battle_id);
			hp = (Int32)Deserialize(ref stream, hp);
			plus_hp = (Int32)Deserialize(ref stream, plus_hp);
			skill_key = (Int32)Deserialize(ref stream, skill_key);
			apply_type = (Byte)Deserialize(ref stream, apply_type);
			damageType = (Byte)Deserialize(ref stream, damageType);
			// counter_attacker is cast back to bool, which matches the bool that Serialize writes
			// last.
			counter_attacker = (bool)Deserialize(ref stream, counter_attacker);
		}
	}
}
