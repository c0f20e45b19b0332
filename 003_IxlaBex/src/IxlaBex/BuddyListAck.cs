/*
 * Decodes one batch of the friend list: five BuddyInfo slots, then a buddy count and a sequence
 * byte, all after tmp1.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 리스트 응답
	/// </summary>
	public class BuddyListAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public BuddyInfo[] buddy_data = new BuddyInfo[5];
		public byte buddy_count = (byte)0;
		public byte sequence = (byte)0;
			
		public BuddyListAck()
            : base()
		{
			type = (ushort)PacketType.Packet_BuddyListAck;

			// Each slot needs an object up front, because ByteToPacket deserializes into the
			// existing entries instead of creating them.
			for(int i=0;i<5;++i) buddy_data[i] = new BuddyInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// All five slots are always read, whatever buddy_count holds. With a count of 2, slots
			// 2 to 4 are still consumed from the stream.
			for(int i=0;i<5;++i) buddy_data[i].Deserialize(ref bs);
			buddy_count = (byte)this.Deserialize(ref bs, buddy_count);
			sequence = (byte)this.Deserialize(ref bs, sequence);
		}
	}
}
