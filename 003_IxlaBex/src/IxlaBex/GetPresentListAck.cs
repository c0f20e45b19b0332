/*
 * Decodes one page of presents: ten PresentInfo slots, then present_count, current_page and
 * next_page, all after tmp1.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 선물 리스트 응답
  ///</summary>
	public class GetPresentListAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public PresentInfo[] present_data = new PresentInfo[10];
		public byte present_count = (byte)0;
		public byte current_page = (byte)0;
		public byte next_page = (byte)0;

        public GetPresentListAck()
            : base()
		{
			type = (ushort)PacketType.Packet_GetPresentListAck;
			
			// Creates all ten entries, since ByteToPacket deserializes into existing objects.
			for(int i=0;i<10;++i) this.present_data[i] = new PresentInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// All ten entries are consumed before present_count, so the count is needed to tell
			// filled slots from empty ones.
			for(int i=0;i<10;++i) present_data[i].Deserialize(ref bs);
			present_count = (byte)this.Deserialize(ref bs, present_count);
			current_page = (byte)this.Deserialize(ref bs, current_page);
			next_page = (byte)this.Deserialize(ref bs, next_page);
		}
	}
}
