/*
 * Serializes a request to cancel a friend request, writing the PacketBase part, tmp1, tmp2 and the
 * target buddy_account_no in that order.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 취소 요청
	/// </summary>
	public class CancelBuddyRequestReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong buddy_account_no = 0L;

        public CancelBuddyRequestReq()
            : base()
		{
			type = (ushort)PacketType.Packet_CancelBuddyRequestReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The account number goes last, after the two-byte tmp2.
			this.Serialize(ref bs, buddy_account_no);
			
			return bs.Data;
		}
	}
}
