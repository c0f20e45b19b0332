/*
 * Decodes a team HP refresh (type 11016): the team byte, a five-entry Int32 HP array, then an
 * Int64.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투-자석HP 갱신 연출
/// </summary>
	public class TeamHeroHPAck : PacketBase
	{
		public Byte team_id ;
		public Int32[] hp = new Int32[5] ;
		public Int64 tmp1 ;

		public TeamHeroHPAck()
		{
			this.type = 11016;
		}

/// <summary>
/// 전투-자석HP 갱신 연출
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			team_id = (Byte)Deserialize(ref stream, team_id);
			// The existing five-slot array is passed in and replaced by the one returned.
			hp = (Int32[])Deserialize(ref stream, hp);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
