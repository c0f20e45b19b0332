/*
 * Decodes one page of guest book entries: ten GuestBookInfo slots, then count, current_page and
 * next_page, all read after tmp1.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 방명록 리스트 응답
	/// </summary>
	public class GetGuestBookAck : PacketBase
	{
        public ulong tmp1 = 0L;
        public GuestBookInfo[] guestbook_data = new GuestBookInfo[10];
		public byte count = (byte)0;
		public byte current_page = (byte)0;
		public byte next_page = (byte)0;

		public GetGuestBookAck()
            : base()
		{
			type = (ushort)PacketType.Packet_GetGuestBookAck;
			
			// Every slot gets an object up front, because ByteToPacket fills entries in place.
			for(int i=0;i<10;++i) guestbook_data[i] = new GuestBookInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// Ten entries are read every time. count follows this fixed block, and the two page
			// bytes come after it.
			for(int i=0;i<10;++i) guestbook_data[i].Deserialize(ref bs);
			count = (byte)this.Deserialize(ref bs, count);
			current_page = (byte)this.Deserialize(ref bs, current_page);
			next_page = (byte)this.Deserialize(ref bs, next_page);
		}
	}
}
