/*
 * Serializes a guest book deletion request as the PacketBase part, tmp1, tmp2 and the guestbook_no
 * identifying the entry.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 방명록 삭제 요청
	/// </summary>
	public class DeleteGuestBookReq : PacketBase 
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong guestbook_no = 0L;

        public DeleteGuestBookReq()
            : base()
		{
			type = (ushort)PacketType.Packet_DeleteGuestBookReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // The entry number is written last, after the ushort tmp2.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			this.Serialize(ref bs, guestbook_no);
			
			return bs.Data;
		}
	}
}
