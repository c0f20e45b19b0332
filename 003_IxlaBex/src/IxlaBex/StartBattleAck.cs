/*
 * Decodes the battle start result (type 11002): a UInt64, the result byte, planet and mission as
 * UInt16 values, and then teamID and sector.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 전투 시작 결과 : S->C
/// </summary>
	public class StartBattleAck : PacketBase
	{
		public UInt64 tmp1 ;
		public Byte result ;
		public UInt16 planet ;
		public UInt16 mission ;
		public Byte teamID ;
		public Byte sector ;

		public StartBattleAck()
		{
			this.type = 11002;
		}

/// <summary>
/// 전투 시작 결과 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			// Each read advances the shared stream, so the order here must match the sender's
			// field order.
			tmp1 = (UInt64)Deserialize(ref stream, tmp1);
			result = (Byte)Deserialize(ref stream, result);
			planet = (UInt16)Deserialize(ref stream, planet);
			mission = (UInt16)Deserialize(ref stream, mission);
			teamID = (Byte)Deserialize(ref stream, teamID);
			sector = (Byte)Deserialize(ref stream, sector);
		}

	}
}
