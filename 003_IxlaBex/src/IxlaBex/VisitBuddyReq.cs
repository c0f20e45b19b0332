/*
 * Serializes a friend visit request with a 13-char buddy_name and a visit_code byte, after the
 * PacketBase part, tmp1 and tmp2.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 방문 요청
	/// </summary>
	public class VisitBuddyReq : PacketBase 
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public byte visit_code = (byte)0;
		public char[] buddy_name = new char[13];

        public VisitBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_VisitBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// buddy_name is written before visit_code, the reverse of the declaration order; these
			// writes define the layout.
			this.Serialize(ref bs, buddy_name);
			this.Serialize(ref bs, visit_code);
			
			return bs.Data;
		}
	}
}
