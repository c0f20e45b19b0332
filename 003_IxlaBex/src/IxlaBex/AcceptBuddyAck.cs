/*
 * Decodes the server's reply to accepting a friend request into public fields, reading the
 * PacketBase part before this packet's own values.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 수락 응답
	/// </summary>
	public class AcceptBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong buddy_account_no = 0L;

		public AcceptBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_AcceptBuddyAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // Fields are read in wire order, so reordering these lines would shift every later
            // value.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			buddy_account_no = (ulong)this.Deserialize(ref bs, buddy_account_no);
		}
	}
}
