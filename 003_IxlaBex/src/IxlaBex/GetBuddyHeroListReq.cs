/*
 * Serializes a friend hero list request as the PacketBase part, tmp1 and tmp2. Here tmp2 is a
 * signed short.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 영웅 목록 요청
	/// </summary>
	public class GetBuddyHeroListReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public short tmp2 = (short)0;

        public GetBuddyHeroListReq()
            : base()
		{
			type = (ushort)PacketType.Packet_GetBuddyHeroListReq;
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
