/*
 * Serializes a request for sent friend requests as the PacketBase part, tmp1 and tmp2, and returns
 * the stream's bytes.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 목록 요청
	/// </summary>
	public class GetBuddyRequestListReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;

		public GetBuddyRequestListReq()
            : base()
		{
			type = (ushort)PacketType.Packet_GetBuddyRequestListReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
				
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			
			return bs.Data;
		}
	}
}
