/*
 * Decodes the list of friend requests received. After tmp1 it reads a result byte, ten BuddyInfo
 * entries and a buddy count.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 받은 목록 응답
	/// </summary>
	public class GetBuddyReceiveListAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public BuddyInfo[] buddy_data = new BuddyInfo[10];
		public byte buddy_count = (byte)0;

        public GetBuddyReceiveListAck()
            : base()
		{
			type = (ushort)PacketType.Packet_GetBuddyReceiveListAck;
			
			// Creates all ten entries, because ByteToPacket only fills existing objects.
			for(int i=0;i<10;++i) this.buddy_data[i] = new BuddyInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			// All ten are read regardless of buddy_count. The count is the last byte, after the
			// whole block.
			for(int i=0;i<10;++i) buddy_data[i].Deserialize(ref bs);
			buddy_count = (byte)this.Deserialize(ref bs, buddy_count);
		}
	}
}
