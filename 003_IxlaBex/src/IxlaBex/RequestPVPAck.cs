using System;

namespace IxlaBex
{
/// <summary>
/// PVP준비 결과 : S->C
/// </summary>
	public class RequestPVPAck : PacketBase
	{
		public Int64 publisher_no ;
		public UInt64 tmp1 ;

		public RequestPVPAck()
		{
			this.type = 11025;
		}

/// <summary>
/// PVP준비 결과 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Header first; publisher_no comes before tmp1.
			Deserialize(ref stream);
			publisher_no = (Int64)Deserialize(ref stream, publisher_no);
			// tmp1 is the last field in this message.
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
		}

	}
}
