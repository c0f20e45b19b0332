/*
 * Decodes one batch of a friend's heroes: twenty HeroInfo slots followed by hero_count and a
 * sequence byte, all after tmp1.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 영웅 목록 응답
	/// </summary>
	public class GetBuddyHeroListAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public HeroInfo[] hero_data = new HeroInfo[20];
		public byte hero_count = (byte)0;
		public byte sequence = (byte)0;
			
		public GetBuddyHeroListAck()
            : base()
		{
			type = (ushort)PacketType.Packet_GetBuddyHeroListAck;

			// Fills all twenty slots so ByteToPacket can deserialize into them in place.
			for(int i=0;i<20;++i) hero_data[i] = new HeroInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// All twenty entries are read even when hero_count is smaller, so the count byte
			// always sits after a fixed-size block.
			for(int i=0;i<20;++i) hero_data[i].Deserialize(ref bs);
			hero_count = (byte)this.Deserialize(ref bs, hero_count);
			sequence = (byte)this.Deserialize(ref bs, sequence);
		}
	}
}
