/*
 * Holds one world raid ranking entry: rank, level, image, damage, a guild number and two
 * fixed-size char buffers of 13 and 25. It writes and reads these fields on a ByteStream through
 * the helpers it inherits from SerializedObject.
 */
using System;

namespace IxlaBex
{
	public class WorldRaidInfo : SerializedObject
	{
		public byte rank;
		public ushort level;
		public ushort image;
		public char[] name = new char[13];
		public ulong damage;
		public Int64 guild_no;
		public char[] guild_name = new char[25];

		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, rank);
			Serialize(ref stream, level);
			Serialize(ref stream, image);
			Serialize(ref stream, name);
			Serialize(ref stream, damage);
			Serialize(ref stream, guild_no);
			Serialize(ref stream, guild_name);
		}

		public void Deserialize(ref ByteStream stream)
		{
			// Reads must follow the same field order as Serialize, because a swapped pair would
			// misalign every later field in the stream.
			rank = (byte)Deserialize(ref stream, rank);
			level = (System.UInt16)Deserialize(ref stream, level);
			image = (System.UInt16)Deserialize(ref stream, image);
			name = (char[])Deserialize(ref stream, name);
			damage = (UInt64)Deserialize(ref stream, damage);
			guild_no = (Int64)Deserialize(ref stream, guild_no);	
			guild_name = (char[])Deserialize(ref stream, guild_name);	
		}
	}
}
