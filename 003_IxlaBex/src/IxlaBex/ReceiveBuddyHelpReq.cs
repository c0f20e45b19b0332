/*
 * Serializes a receive-help request as the PacketBase part, tmp1, tmp2 and the buddy_account_no of
 * the helping friend.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 도우미 지원 요청
	/// </summary>
	public class ReceiveBuddyHelpReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong buddy_account_no = 0L;

        public ReceiveBuddyHelpReq()
            : base()
		{
			type = (ushort)PacketType.Packet_ReceiveBuddyHelpReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The account number is written after the two-byte tmp2.
			this.Serialize(ref bs, buddy_account_no);
			
			return bs.Data;
		}
	}
}
