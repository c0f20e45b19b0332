/*
 * Decodes a status-effect update (type 11017): five SetAbnormalInfo records, then count,
 * info_start and an Int64.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 영웅 이상상태정보 갱신 명령 : S->C
/// </summary>
	public class HeroAbnormalInfoAck : PacketBase
	{
		public SetAbnormalInfo[] abn_info = new SetAbnormalInfo[5] ;
		public Byte count ;
		public Byte info_start ;
		public Int64 tmp1 ;

		public HeroAbnormalInfoAck()
		{
			this.type = 11017;
			// The five records are created here so that ByteToPacket can fill them in place. All
			// five are always read from the stream, whatever value count holds.
			for (int i=0 ; i<5 ; ++i)
				this.abn_info[i] = new SetAbnormalInfo();
		}

/// <summary>
/// 영웅 이상상태정보 갱신 명령 : S->C
/// </summary>
		public void ByteToPacket(Byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			Deserialize(ref stream);
			for (int i=0 ; i<5 ; ++i)
				abn_info[i].Deserialize(ref stream );
			count = (Byte)Deserialize(ref stream, count);
			info_start = (Byte)Deserialize(ref stream, info_start);
			tmp1 = (Int64)Deserialize(ref stream, tmp1);
		}

	}
}
