/*
 * Decodes the real-PVP user info (type 11015): level, a 13-char name, five hero keys, the leader
 * key and an Int64, read in that order after the header.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 리얼PVP유저의 정보 전송 : S->C
/// </summary>
	public class RealPVPInfoAck : PacketBase
	{
		public Int16 level ;
		public char[] name = new char[13] ;
		public Int32[] hero_key = new Int32[5] ;
		public Int32 leader_character_key ;
		public Int64 tmp1 ;

		public RealPVPInfoAck()
		{
			this.type = 11015;
		}

/// <summary>
/// 리얼PVP유저의 정보 전송 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			level = (Int16)Deserialize(ref stream, level);
			name = (char[])Deserialize(ref stream, name);
			// The five-element hero_key array is passed in, and the array that Deserialize returns
			// replaces it.
			hero_key = (Int32[])Deserialize(ref stream, hero_key);
			leader_character_key = (Int32)Deserialize(ref stream, leader_character_key);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
