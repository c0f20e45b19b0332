/*
 * Decodes the reply to signing a guest book. It reads tmp1 and then the guestbook_no assigned to
 * the new entry.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 방명록 등록 응답
	/// </summary>
	public class SignGuestBookAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public ulong guestbook_no = 0L;

		public SignGuestBookAck()
            : base()
		{
			type = (ushort)PacketType.Packet_SignGuestBookAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// Both values are ulong, read in declaration order.
			guestbook_no = (ulong)this.Deserialize(ref bs, guestbook_no);
		}
	}
}
