/*
 * Serializes a friend search request: the PacketBase part, tmp1, tmp2 and a 13-char search_name.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 검색 요청
	/// </summary>
	public class SearchBuddyReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public char[] search_name = new char[13];

        public SearchBuddyReq()
            : base()
		{
			type = (ushort)PacketType.Packet_SearchBuddyReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The name is the last field, written as a fixed-length char array.
			this.Serialize(ref bs, search_name);
			
			return bs.Data;
		}
	}
}
