/*
 * Builds the account upgrade request (type 10114). The constructor fills id, its Base64 form and
 * access_token from FB. PacketToByte then writes them between the account and gateway numbers and
 * publisher_no.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 페이스북 업그레이드 요청 : C->B->F
/// </summary>
	public class UpgradeAccountReq : PacketBase
	{
		public UInt64 account_no ;
		public UInt16 gateway_no ;
		public char[] id = new char[37] ;
		public char[] id_encode = new char[49] ;
		public char[] access_token = new char[1025] ;
		public Int64 publisher_no ;

		public UpgradeAccountReq()
		{
			this.type = 10114;
			// PadRight fills with '\0' up to 37 chars but never truncates, so a longer UserId
			// yields a longer array.
			this.id = FB.UserId.PadRight(37, '\0').ToCharArray();
			// For example, a 15-char id becomes 20 Base64 chars, which are then padded to 49.
			string Encode_ID = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(FB.UserId));
			this.id_encode = Encode_ID.PadRight(49, '\0').ToCharArray();
			// Both buffers go to EncodeString with lengths one less than their padded sizes: 36
			// and 48.
			fcSingleton<fcNetManager>.Instance.EncodeString(ref this.id, 37-1);
			fcSingleton<fcNetManager>.Instance.EncodeString(ref this.id_encode, 48);
			this.access_token = FB.AccessToken.PadRight(1025, '\0').ToCharArray();
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, id);
			Serialize(ref stream, id_encode);
			Serialize(ref stream, access_token);
			Serialize(ref stream, publisher_no);
			return stream.Data;
		}
	}
}
