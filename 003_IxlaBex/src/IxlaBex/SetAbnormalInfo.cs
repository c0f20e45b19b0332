/*
 * Holds one status-effect entry and writes or reads it as a headerless record embedded in
 * HeroAbnormalInfoAck. Both directions use the same field order: battle_id, abn_key, abn_index.
 */
using System;

namespace IxlaBex
{
	public class SetAbnormalInfo : SerializedObject
	{
		public Int32 battle_id ;
		public Int32 abn_key ;
		public Byte abn_index ;

		public SetAbnormalInfo()
		{
		}

		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, battle_id);
			Serialize(ref stream, abn_key);
			Serialize(ref stream, abn_index);
		}

		public void Deserialize(ref ByteStream stream)
		{
			battle_id = (Int32)Deserialize(ref stream, battle_id);
			abn_key = (Int32)Deserialize(ref stream, abn_key);
			abn_index = (Byte)Deserialize(ref stream, abn_index);
		}
	}
}
