/*
 * Decodes an error packet from raw bytes: ByteToPacket lets the base class read its part of the
 * stream, then fills each field in declared order.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ErrorNak : PacketBase
	{
		public ulong			tmp1;
		public ushort			tmp2;
		public uint				error_code;
		public byte				show_message;
		public byte				is_disconnect;
		
		public ErrorNak()
		{
			type = 0x2820;	// 10272
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			// Fields are read one after another from the same stream, so this order must match the
			// byte layout being parsed.
			tmp1 = (ulong) Deserialize(ref stream, tmp1);
			tmp2 = (ushort) Deserialize(ref stream, tmp2);
			error_code = (uint) Deserialize(ref stream, error_code);
			show_message = (byte) Deserialize(ref stream, show_message);
			is_disconnect = (byte) Deserialize(ref stream, is_disconnect);
		}
	}
}
