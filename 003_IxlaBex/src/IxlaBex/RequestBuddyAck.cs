/*
 * Decodes the reply to sending a friend request. It reads tmp1, a result byte and the 13-char name
 * of the requested buddy.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 친구신청 응답
	/// </summary>
	public class RequestBuddyAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public char[] buddy_name = new char[13];

        public RequestBuddyAck()
            : base()
		{
			type = (ushort)PacketType.Packet_RequestBuddyAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			// buddy_name is reassigned from Deserialize and may refer to a new array afterwards.
			buddy_name = (char[])this.Deserialize(ref bs, buddy_name);
		}
	}
}
