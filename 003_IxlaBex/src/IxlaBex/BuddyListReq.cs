/*
 * Serializes a friend-list request as the PacketBase part followed by tmp1 (ulong) and tmp2
 * (ushort), and returns the stream's byte array.
 */
using UnityEngine;

namespace IxlaBex
{
    /// <summary>
    /// 친구 목록 요청
    /// </summary>
	public class BuddyListReq : PacketBase 
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;

        public BuddyListReq()
            : base()
		{
			type = (ushort)PacketType.Packet_BuddyListReq;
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
