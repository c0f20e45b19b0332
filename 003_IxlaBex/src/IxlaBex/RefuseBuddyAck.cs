/*
 * Decodes the reply to refusing a friend request. After the PacketBase part it reads tmp1, a
 * result byte and the refused buddy's account number.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 거절 응답
	/// </summary>
	public class RefuseBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong buddy_account_no = 0L;

		public RefuseBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_RefuseBuddyAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // The reads follow the sender's field order on the shared stream.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			buddy_account_no = (ulong)this.Deserialize(ref bs, buddy_account_no);
		}
	}
}
