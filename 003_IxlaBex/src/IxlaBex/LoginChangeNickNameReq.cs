/*
 * Builds the nickname change request (type 10118). After the header it writes two UInt64/Int16
 * pairs, the 13-char name buffer and select_account_no, in declaration order.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 닉네임 변경 요청 : C->F
/// </summary>
	public class LoginChangeNickNameReq : PacketBase
	{
		public UInt64 tmp1 ;
		public Int16 tmp2 ;
		public UInt64 tmp3 ;
		public Int16 tmp4 ;
		public char[] name = new char[13] ;
		public UInt64 select_account_no ;

		public LoginChangeNickNameReq()
		{
			this.type = 10118;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			Serialize(ref stream, tmp3);
			Serialize(ref stream, tmp4);
			// The name goes between the second pair and select_account_no, and this order must
			// match the reader's.
			Serialize(ref stream, name);
			Serialize(ref stream, select_account_no);
			return stream.Data;
		}
	}
}
