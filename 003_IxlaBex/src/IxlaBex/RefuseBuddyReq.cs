/*
 * Serializes a refusal of a friend request: the PacketBase part, tmp1, tmp2 and the
 * buddy_account_no being refused.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 거절 요청
	/// </summary>
	public class RefuseBuddyReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong buddy_account_no = 0L;

        public RefuseBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_RefuseBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // Keep this order; the receiver reads the fields back by position.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			this.Serialize(ref bs, buddy_account_no);
			
			return bs.Data;
		}
	}
}
