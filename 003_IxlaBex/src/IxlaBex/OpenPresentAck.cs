/*
 * Decodes the reply to opening a present. After tmp1, the result and present_no, it reads the
 * resulting resource totals, the hero and item keys, and the material and item piece values.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 선물 열기 응답
  ///</summary>
	public class OpenPresentAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong present_no = 0L;
		/// <summary>
		/// The field widths are mixed: honor, energy, stamina and the keys are ushort; gold and
		/// item piece value are uint; the carat and material values are signed int.
		/// </summary>
		public ushort result_honor = (ushort)0;
		public uint result_gold = (uint)0;
		public int result_carat_purchase = 0;
		public int result_carat_reward = 0;
		public ushort result_energy = (ushort)0;
		public ushort result_stamina = (ushort)0;
		public ushort hero_key = (ushort)0;
		public ushort item_key = (ushort)0;
		public int result_material_value = 0;
		public uint result_item_piece_value = (uint)0;

        public OpenPresentAck()
            : base()
		{
			type = (ushort)PacketType.Packet_OpenPresentAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			present_no = (ulong)this.Deserialize(ref bs, present_no);
			result_honor = (ushort)this.Deserialize(ref bs, result_honor);
			// Each cast must match the wire width. Reading result_gold as ushort, for example,
			// would shift every later field by two bytes.
			result_gold = (uint)this.Deserialize(ref bs, result_gold);
			result_carat_purchase = (int)this.Deserialize(ref bs, result_carat_purchase);
			result_carat_reward = (int)this.Deserialize(ref bs, result_carat_reward);
			result_energy = (ushort)this.Deserialize(ref bs, result_energy);
			result_stamina = (ushort)this.Deserialize(ref bs, result_stamina);
			// hero_key and item_key come after stamina and before the material value.
			hero_key = (ushort)this.Deserialize(ref bs, hero_key);
			item_key = (ushort)this.Deserialize(ref bs, item_key);
			result_material_value = (int)this.Deserialize(ref bs, result_material_value);
			// The item piece value is the last field read.
			result_item_piece_value = (uint)this.Deserialize(ref bs, result_item_piece_value);
		}
	}
}
