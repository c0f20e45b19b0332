using System;

namespace IxlaBex
{
/// <summary>
/// 초대한 페이스북 친구 요청 : C->F
/// </summary>
	public class InvitedFacebookFriendReq : PacketBase
	{
		/// <summary>
		/// Zero or no key marks a new invitation, per the field comment.
		/// </summary>
		public UInt64 invitation_no ; //고유키 없으면 신규

		public InvitedFacebookFriendReq()
		{
			this.type = 10120;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			// Header first, then the single 8-byte key.
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, invitation_no);
			return stream.Data;
		}
	}
}
