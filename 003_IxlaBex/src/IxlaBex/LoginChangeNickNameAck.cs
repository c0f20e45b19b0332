using System;

namespace IxlaBex
{
/// <summary>
/// 닉네임 변경 응답 : F->C
/// </summary>
	public class LoginChangeNickNameAck : PacketBase
	{
		public UInt64 tmp1 ;
		public Byte result ;

		public LoginChangeNickNameAck()
		{
			this.type = 10119;
		}

/// <summary>
/// 닉네임 변경 응답 : F->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; tmp1 comes before result on the wire.
			Deserialize(ref stream);
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
			// result is a single byte following the 8-byte tmp1.
			result = (Byte)Deserialize(ref stream, result);
		}

	}
}
