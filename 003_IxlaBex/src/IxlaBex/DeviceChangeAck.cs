using System;

namespace IxlaBex
{
/// <summary>
/// 기기변경 응답 : B->C
/// </summary>
	public class DeviceChangeAck : PacketBase
	{
		public UInt64 account_no ;
		public Byte result ;

		public DeviceChangeAck()
		{
			this.type = 10113;
		}

/// <summary>
/// 기기변경 응답 : B->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first, then fields in the same order the sender wrote them.
			Deserialize(ref stream);
			// The cast must match the declared field type or unboxing throws.
			account_no = (UInt64)Deserialize(ref stream, account_no);
			result = (Byte)Deserialize(ref stream, result);
		}

	}
}
