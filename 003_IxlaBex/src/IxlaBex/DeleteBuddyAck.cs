/*
 * Decodes the reply to deleting a friend. After the PacketBase part it reads tmp1, a result byte
 * and the removed buddy's account number.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 삭제 응답
	/// </summary>
	public class DeleteBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong buddy_account_no = 0L;

        public DeleteBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_DeleteBuddyAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // Reads run in sequence on the shared stream, so field order must match the sender's.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			buddy_account_no = (ulong)this.Deserialize(ref bs, buddy_account_no);
		}
	}
}
