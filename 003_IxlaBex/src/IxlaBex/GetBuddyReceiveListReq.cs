/*
 * Serializes a request for received friend requests: the PacketBase part, tmp1 (ulong) and tmp2
 * (ushort), returned as bytes.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 받은 목록 요청
	/// </summary>
	public class GetBuddyReceiveListReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;

        public GetBuddyReceiveListReq()
            : base()
		{
			type = (ushort)PacketType.Packet_GetBuddyReceiveListReq;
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
