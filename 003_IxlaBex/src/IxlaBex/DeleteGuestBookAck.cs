/*
 * Decodes the reply to deleting a guest book entry. It reads tmp1 and then the guestbook_no of the
 * affected entry.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 방명록 삭제 응답
	/// </summary>
	public class DeleteGuestBookAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public ulong guestbook_no = 0L;

        public DeleteGuestBookAck()
            : base()
		{
			type = (ushort)PacketType.Packet_DeleteGuestBookAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // Both values are ulong and are read in declaration order.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			guestbook_no = (ulong)this.Deserialize(ref bs, guestbook_no);
		}
	}
}
