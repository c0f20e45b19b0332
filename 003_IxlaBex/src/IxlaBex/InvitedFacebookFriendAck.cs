using System;

namespace IxlaBex
{
/// <summary>
/// 초대한 페이스북 친구 응답 : F->C
/// </summary>
	public class InvitedFacebookFriendAck : PacketBase
	{
		public Byte is_success ;

		public InvitedFacebookFriendAck()
		{
			this.type = 10121;
		}

/// <summary>
/// 초대한 페이스북 친구 응답 : F->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			// Header first, then a single byte.
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			// Only one byte follows the header in this message.
			is_success = (Byte)Deserialize(ref stream, is_success);
		}

	}
}
