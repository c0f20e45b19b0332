/*
 * Serializes a guest book entry: a secret flag byte, a 13-char name and a 65-char message, after
 * the PacketBase part, tmp1 and tmp2.
 */
using UnityEngine;

namespace IxlaBex
{
	/// <summary>
	/// 방명록 등록 요청
	/// </summary>
	public class SignGuestBookReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public byte secret = (byte)0;
		public char[] name = new char[13];
		public char[] message = new char[65];
		
		public SignGuestBookReq()
            : base()
		{
			type = (ushort)PacketType.Packet_SignGuestBookReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The secret byte goes before the two char arrays, name first and then message.
			this.Serialize(ref bs, secret);
			this.Serialize(ref bs, name);
			this.Serialize(ref bs, message);
			
			return bs.Data;
		}
	}
}
