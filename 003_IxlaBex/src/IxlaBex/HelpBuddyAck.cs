using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 도우미 응답
	/// </summary>
	public class HelpBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong buddy_account_no = 0L;

		public HelpBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_HelpBuddyAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // The account number is echoed so the reply can be matched to its request.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			buddy_account_no = (ulong)this.Deserialize(ref bs, buddy_account_no);
		}
	}
}
