using System;

namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10356]    영웅 부활 타임 ACK //

	public class UpdateHeroResurrectionTimeAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ulong resurrection_time;
		public ulong[] hero_no = new ulong[5];
		/// <summary>
		/// Parallel to hero_no: entry i holds the count for hero_no[i].
		/// </summary>
		public int[] dark_raid_attend_cnt = new int[5];
		#endregion
		public UpdateHeroResurrectionTimeAck()
		{
			this.type = 10356;
		}

		/// <summary>
		/// resurrection_time is declared second but read last, after both arrays; the read order
		/// follows the wire, not the declarations.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.hero_no = (ulong[]) this.Deserialize(ref sd, this.hero_no);
			this.dark_raid_attend_cnt = (int[]) this.Deserialize(ref sd, this.dark_raid_attend_cnt);
			this.resurrection_time = (ulong) this.Deserialize(ref sd, this.resurrection_time);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10356]    영웅 부활 타임 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e6a0	
	//	UINT64			hero_no[5],		// 94e6b0	
	//	INT32			dark_raid_attend_cnt[5],	// 94e6de	
	//	UINT64			resurrection_time,	// 94e6f2	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10357]   다크레이드 덱설정 요청  //

	public class SetDarkRaidHeroDeckReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		/// <summary>
		/// Always exactly 5 hero numbers on the wire.
		/// </summary>
		public ulong[] hero_no = new ulong[5];
		#endregion
		public SetDarkRaidHeroDeckReq()
		{
			this.type = 10357;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);
			this.Serialize(ref sd, this.hero_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10357]   다크레이드 덱설정 요청  //


	// ----------------- BODY
	//	UINT64			account_no,		// 94a334	
	//	USHORT			gateway_no,		// 94a33c	
	//	UINT64			hero_no[5],		// 94a33e	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10358]    다크레이드 덱설정 응답 //

	public class SetDarkRaidHeroDeckAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public byte result;
		public ulong[] hero_no = new ulong[5];
		#endregion
		public SetDarkRaidHeroDeckAck()
		{
			this.type = 10358;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.hero_no = (ulong[]) this.Deserialize(ref sd, this.hero_no);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10358]    다크레이드 덱설정 응답 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94a334	
	//	BYTE			result,			// 94a33c	
	//	UINT64			hero_no[5],		// 94a33d	

	#endregion
}
