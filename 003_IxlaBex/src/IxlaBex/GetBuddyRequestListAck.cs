/*
 * Decodes the list of friend requests sent. It has the same layout as the received-list reply:
 * tmp1, result, ten BuddyInfo entries, then buddy_count.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 목록 응답
	/// </summary>
	public class GetBuddyRequestListAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public BuddyInfo[] buddy_data = new BuddyInfo[10];
		public byte buddy_count = (byte)0;

		public GetBuddyRequestListAck()
            : base()
		{
			type = (ushort)PacketType.Packet_GetBuddyRequestListAck;
			
			// Pre-creates the ten entries that ByteToPacket deserializes into.
			for(int i=0;i<10;++i) this.buddy_data[i] = new BuddyInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			// Ten entries are always consumed, so buddy_count tells how many hold real data.
			for(int i=0;i<10;++i) buddy_data[i].Deserialize(ref bs);
			buddy_count = (byte)this.Deserialize(ref bs, buddy_count);
		}
	}
}
