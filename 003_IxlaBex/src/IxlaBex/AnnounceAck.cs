using System;

namespace IxlaBex
{
/// <summary>
/// 공지 수신 응답
/// </summary>
	public class AnnounceAck : PacketBase
	{
		/// <summary>
		/// The array length fixes how many chars are read, so it must match the sender's fixed
		/// field width.
		/// </summary>
		public char[] message = new char[65];

		public AnnounceAck()
		{
			this.type = 30005;
		}

/// <summary>
/// 공지 수신 응답 : B->F->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			// Reads the base header first; every later field depends on this offset.
			Deserialize(ref stream);
			message = (char[])Deserialize(ref stream , message);
		}

	}
}
