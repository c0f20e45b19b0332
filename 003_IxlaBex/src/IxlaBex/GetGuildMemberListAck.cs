/*
 * Decodes one page of a guild member list into five reusable GuildMemberInfo slots, and reads the
 * sequence byte after them.
 */
using UnityEngine;
using System;

namespace IxlaBex
{
	public class GetGuildMemberListAck : PacketBase
	{
		public Int64				tmp1;
		public Int64				guild_no;
		public byte					member_count;
		public byte					sequence;
		public GuildMemberInfo[]	member_infos = new GuildMemberInfo[5];
		
		public GetGuildMemberListAck()
		{
			type = 0x2E1C;	// 11804
			
			for(int i = 0; i < 5 ; ++ i)
				member_infos[i] = new GuildMemberInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			tmp1 = (Int64) Deserialize(ref stream, tmp1);
			guild_no = (Int64) Deserialize(ref stream, guild_no);
			member_count = (byte) Deserialize(ref stream, member_count);
			// All five slots are read regardless of member_count, so sequence always comes right
			// after the fifth entry.
			for(int i = 0; i < 5; ++ i)
				member_infos[i].Deserialize(ref stream);
			sequence = (byte) Deserialize(ref stream, sequence);
		}
	}
}
