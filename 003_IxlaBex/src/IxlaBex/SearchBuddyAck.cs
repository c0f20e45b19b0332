/*
 * Decodes a friend search result as one BuddyInfo record followed by a 33-char message, read after
 * tmp1.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구 검색 응답
	/// </summary>
	public class SearchBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public BuddyInfo search_data = new BuddyInfo();
		public char[] message = new char[33];

        public SearchBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_SearchBuddyAck;
			
			// The constructor assigns a fresh BuddyInfo, and ByteToPacket then deserializes into
			// it in place.
			this.search_data = new BuddyInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// The record must consume exactly its own bytes for the message to be read correctly.
			search_data.Deserialize(ref bs);
			message = (char[])this.Deserialize(ref bs, message);
		}
	}
}
