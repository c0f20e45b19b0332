/*
 * Decodes a reply that holds one GuildInfo: the base part and tmp1 are read first, then the
 * preallocated guild_info fills itself from the stream.
 */
using UnityEngine;
using System;

namespace IxlaBex
{
	public class GetGuildInfoRequestedToJoinAck : PacketBase
	{
		public Int64			tmp1;
		public GuildInfo		guild_info = new GuildInfo();
		
		public GetGuildInfoRequestedToJoinAck()
		{
			type = 0x2E1B;	// 11803
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			tmp1 = (Int64) Deserialize(ref stream, tmp1);
			guild_info.Deserialize(ref stream);
		}
	}
}
