/*
 * Decodes the battle team setup (type 11006): an Int64, five nested HeroInfo records, and then
 * team_id, sector, reconnect_battle and leader_hero_no.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 팀 세팅 통보 : B->C
/// </summary>
	public class SetBattleTeamAck : PacketBase
	{
		public Int64 tmp1 ;
		public HeroInfo[] hero_data = new HeroInfo[5] ;
		public Byte team_id ;
		public Byte sector ;
		public Byte reconnect_battle ;
		public UInt64 leader_hero_no ;

		public SetBattleTeamAck()
		{
			this.type = 11006;
			// All five HeroInfo objects are created here because ByteToPacket calls Deserialize on
			// each entry in place without allocating. Calling it on a null slot would throw.
			for (int i=0 ; i<5 ; ++i)
				this.hero_data[i] = new HeroInfo();
		}

/// <summary>
/// 전투 팀 세팅 통보 : B->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
			for (int i=0 ; i<5 ; ++i)
				hero_data[i].Deserialize(ref stream );
			team_id = (Byte)Deserialize(ref stream, team_id);
			sector = (Byte)Deserialize(ref stream, sector);
			reconnect_battle = (Byte)Deserialize(ref stream, reconnect_battle);
			leader_hero_no = (UInt64)Deserialize(ref stream, leader_hero_no);
		}

	}
}
