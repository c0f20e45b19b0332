using System;

namespace IxlaBex
{
/// <summary>
/// 기본 공격 선공 순서 : S->C
/// </summary>
	public class SetNormalAttackOrderListAck : PacketBase
	{
		public Byte count ;
		public Int64 tmp1 ;
		/// <summary>
		/// Ten fixed ids; count says how many are in use.
		/// </summary>
		public Byte[]	battle_id = new Byte[10] ;

		public SetNormalAttackOrderListAck()
		{
			this.type = 11030;
		}

/// <summary>
/// 기본 공격 선공 순서 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; the array is read before count despite the field order.
			Deserialize(ref stream);
			battle_id = (Byte[])Deserialize(ref stream, battle_id);
			// count is read after the array it describes.
			count = (Byte)Deserialize(ref stream, count);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
