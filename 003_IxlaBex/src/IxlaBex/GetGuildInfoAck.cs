/*
 * Decodes a guild info reply: after the base part and tmp1 it reads a result byte, then lets the
 * preallocated GuildInfo read the rest.
 */
using UnityEngine;
using System;

namespace IxlaBex
{
	public class GetGuildInfoAck : PacketBase
	{
		public Int64				tmp1;
		public byte					result;
		public GuildInfo			guild_info = new GuildInfo();
		
		public GetGuildInfoAck()
		{
			type = 0x2E1A;	// 11802
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream				stream = new ByteStream(data);
			
			Deserialize(ref stream);
			tmp1 = (Int64) Deserialize(ref stream, tmp1);
			result = (byte) Deserialize(ref stream, result);
			guild_info.Deserialize(ref stream);
		}
	}
}
