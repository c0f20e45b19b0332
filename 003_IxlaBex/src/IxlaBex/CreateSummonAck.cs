/*
 * Decodes the summon command (type 11019). After the header and an Int64, a nested HeroInfo reads
 * its own fields from the same stream, and then the team_id and index bytes follow.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 소환 명령
/// </summary>
	public class CreateSummonAck : PacketBase
	{
		public Int64 tmp1 ;
		public HeroInfo hero_data = new HeroInfo() ;
		public Byte team_id ;
		public Byte index ;

		public CreateSummonAck()
		{
			this.type = 11019;
		}

/// <summary>
/// 소환 명령
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
			hero_data.Deserialize(ref stream );
			team_id = (Byte)Deserialize(ref stream, team_id);
			index = (Byte)Deserialize(ref stream, index);
		}

	}
}
