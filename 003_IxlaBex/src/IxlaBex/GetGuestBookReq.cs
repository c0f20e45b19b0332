/*
 * Serializes a guest book page request with the owner's name, a page byte and the last
 * guestbook_no already received.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 방명록 리스트 요청
	/// </summary>
	public class GetGuestBookReq : PacketBase 
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public byte page = (byte)0;
		public ulong last_guestbook_no = 0L;
		public char[] name = new char[13];

        public GetGuestBookReq()
            : base()
		{
			type = (ushort)PacketType.Packet_GetGuestBookReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The wire order is tmp1, tmp2, name, page, last_guestbook_no, which differs from the
			// field declaration order; the writes define the layout.
			this.Serialize(ref bs, name);
			this.Serialize(ref bs, page);
			this.Serialize(ref bs, last_guestbook_no);
			
			return bs.Data;
		}
	}
}
