using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 도우미 요청
	/// </summary>
	public class HelpBuddyReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong buddy_account_no = 0L;

		public HelpBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_HelpBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // The buddy is identified by account number after the two placeholder fields.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			this.Serialize(ref bs, buddy_account_no);
			
			return bs.Data;
		}
	}
}
