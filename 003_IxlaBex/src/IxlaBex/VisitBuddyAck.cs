/*
 * Decodes the reply to visiting a friend: level, a representative key, five slot keys and their
 * five transcend bytes, the honor gained, a 33-char message and a raid reward grade.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 방문 응답
	/// </summary>
	public class VisitBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort level = (ushort)0;
		public ushort representative_key = (ushort)0;
		/// <summary>
		/// The five slots are separate ushort fields rather than an array, so each has its own read
		/// line.
		/// </summary>
		public ushort slot_0 = (ushort)0;
		public ushort slot_1 = (ushort)0;
		public ushort slot_2 = (ushort)0;
		public ushort slot_3 = (ushort)0;
		public ushort slot_4 = (ushort)0;
		/// <summary>
		/// Each transcend byte pairs with the slot field of the same number, for example
		/// slot_2_transcend with slot_2.
		/// </summary>
		public byte slot_0_transcend = (byte)0;
		public byte slot_1_transcend = (byte)0;
		public byte slot_2_transcend = (byte)0;
		public byte slot_3_transcend = (byte)0;
		public byte slot_4_transcend = (byte)0;
		public ushort result_honor = (ushort)0;      // 방문 결과로 얻는 명예의 증표
		public char[] message = new char[33];
        public byte dark_raid_reward_grade = 0;

		public VisitBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_VisitBuddyAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
            ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			level = (ushort)this.Deserialize(ref bs, level);
			representative_key = (ushort)this.Deserialize(ref bs, representative_key);
			// On the wire all five slot keys come first, then all five transcend bytes; they are
			// grouped, not interleaved per slot.
			slot_0 = (ushort)this.Deserialize(ref bs, slot_0);
			slot_1 = (ushort)this.Deserialize(ref bs, slot_1);
			slot_2 = (ushort)this.Deserialize(ref bs, slot_2);
			slot_3 = (ushort)this.Deserialize(ref bs, slot_3);
			slot_4 = (ushort)this.Deserialize(ref bs, slot_4);
			slot_0_transcend = (byte)this.Deserialize(ref bs, slot_0_transcend);
			slot_1_transcend = (byte)this.Deserialize(ref bs, slot_1_transcend);
			slot_2_transcend = (byte)this.Deserialize(ref bs, slot_2_transcend);
			slot_3_transcend = (byte)this.Deserialize(ref bs, slot_3_transcend);
			slot_4_transcend = (byte)this.Deserialize(ref bs, slot_4_transcend);
			result_honor = (ushort)this.Deserialize(ref bs, result_honor);
			// The message array is reassigned from Deserialize.
			message = (char[])this.Deserialize(ref bs, message);
            // dark_raid_reward_grade is the final byte read.
            dark_raid_reward_grade = (byte)this.Deserialize(ref bs, dark_raid_reward_grade);
		}
	}
}
