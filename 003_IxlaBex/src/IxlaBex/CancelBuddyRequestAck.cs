/*
 * Decodes the reply to cancelling a sent friend request. It reads tmp1, a result byte and the
 * affected buddy's account number after the PacketBase part.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 취소 응답
	/// </summary>
	public class CancelBuddyRequestAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong buddy_account_no = 0L;

        public CancelBuddyRequestAck()
            : base()
		{
			type = (ushort)PacketType.Packet_CancelBuddyRequestAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // Each read resumes where the previous one stopped, so these lines must keep the
            // sender's order.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			buddy_account_no = (ulong)this.Deserialize(ref bs, buddy_account_no);
		}
	}
}
