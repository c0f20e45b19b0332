/*
 * Builds the request to accept a friend request. PacketToByte writes the PacketBase part, then
 * tmp1, tmp2 and buddy_account_no, and returns the stream's bytes.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 수락 요청
	/// </summary>
	public class AcceptBuddyReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong buddy_account_no = 0L;

        public AcceptBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_AcceptBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // The write order is the byte layout the receiver reads back.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			this.Serialize(ref bs, buddy_account_no);
			
			return bs.Data;
		}
	}
}
