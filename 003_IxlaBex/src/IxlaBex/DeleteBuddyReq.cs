/*
 * Serializes a delete-friend request: the PacketBase part, tmp1, tmp2, then the buddy_account_no
 * of the friend to remove.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 삭제 요청
	/// </summary>
	public class DeleteBuddyReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong buddy_account_no = 0L;

        public DeleteBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_DeleteBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // Keep this order; the receiver reads the fields back positionally.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			this.Serialize(ref bs, buddy_account_no);
			
			return bs.Data;
		}
	}
}
