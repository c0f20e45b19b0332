/*
 * Decodes the reply to receiving friend help. After tmp1, the result and the buddy's account
 * number, it reads two honor values.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 도우미 지원 응답
	/// </summary>
	public class ReceiveBuddyHelpAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong buddy_account_no = 0L;
		/// <summary>
		/// Per the field comments, result_honor is the amount gained and honor is the total
		/// reached; both are ushort.
		/// </summary>
		public ushort result_honor = (ushort)0;      // 지원 결과로 받은 명예의 증표
		public ushort honor = (ushort)0;             // 도우미 지원으로 최종 도달한 명예의 증표

        public ReceiveBuddyHelpAck()
            : base()
		{
			type = (ushort)PacketType.Packet_ReceiveBuddyHelpAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			buddy_account_no = (ulong)this.Deserialize(ref bs, buddy_account_no);
			// result_honor precedes honor on the wire.
			result_honor = (ushort)this.Deserialize(ref bs, result_honor);
			honor = (ushort)this.Deserialize(ref bs, honor);
		}
	}
}
