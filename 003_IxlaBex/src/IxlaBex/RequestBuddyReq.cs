/*
 * Serializes a friend request by name. It writes the PacketBase part, tmp1, tmp2 and a 13-char
 * buddy_name.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 요청
	/// </summary>
	public class RequestBuddyReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public char[] buddy_name = new char[13];

        public RequestBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_RequestBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The name is written as a fixed 13-char array after tmp2.
			this.Serialize(ref bs, buddy_name);
			
			return bs.Data;
		}
	}
}
