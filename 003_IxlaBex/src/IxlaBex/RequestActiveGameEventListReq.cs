/*
 * Serializes a request for the active event list by writing the base part, then tmp1 and tmp2, and
 * returns the stream's buffer.
 */
using UnityEngine;

namespace IxlaBex
{
	public class RequestActiveGameEventListReq : PacketBase
	{
		public ulong			tmp1;
		public uint				tmp2;
		
		public RequestActiveGameEventListReq()
		{
			type = 0x2CED;	// 11501
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			
			return stream.Data;
		}
	}
}
