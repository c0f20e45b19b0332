/*
 * Serializes a guild info request as the base part, tmp1, tmp2 and then guild_no, in that fixed
 * order, and returns the stream's Data.
 */
using UnityEngine;
using System;

namespace IxlaBex
{
	public class GetGuildInfoReq : PacketBase
	{
		public Int64			tmp1;
		public short			tmp2;
		public Int64			guild_no;
		
		public GetGuildInfoReq()
		{
			type = 0x2E19;	// 11801
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			Serialize(ref stream, guild_no);
			
			return stream.Data;
		}
	}
}
