using System;

namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12307]    다크레이드 플레이어정보 ACK //

	public class DarkRaidPlayerAck : PacketBase
	{
		#region PROPERTIES
		public bool is_dark_raid;
		public UInt64 dark_raid_no;
		#endregion
		public DarkRaidPlayerAck()
		{
			this.type = 12307;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.is_dark_raid = (bool) this.Deserialize(ref sd, this.is_dark_raid);
			this.dark_raid_no = (UInt64) this.Deserialize(ref sd, this.dark_raid_no);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12307]    다크레이드 플레이어정보 ACK //


	// ----------------- BODY
	//	BOOLEAN			is_dark_raid,	// 95bafc	
	//	UINT64			dark_raid_no,	// 95bb00	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12308]    다크레이드 보스/전투정보 ACK //

	public class DarkRaidBattleInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort dark_raid_boss_key;
		public UInt64 dark_raid_current_hp;
		public UInt64 dark_raid_max_hp;
		public int dark_raid_battle_id;
		#endregion
		public DarkRaidBattleInfoAck()
		{
			this.type = 12308;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.dark_raid_boss_key = (ushort) this.Deserialize(ref sd, this.dark_raid_boss_key);
			this.dark_raid_current_hp = (UInt64) this.Deserialize(ref sd, this.dark_raid_current_hp);
			this.dark_raid_max_hp = (UInt64) this.Deserialize(ref sd, this.dark_raid_max_hp);
			this.dark_raid_battle_id = (int) this.Deserialize(ref sd, this.dark_raid_battle_id);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12308]    다크레이드 보스/전투정보 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	
	//	USHORT			dark_raid_boss_key,	// 95bb04	
	//	UINT64			dark_raid_current_hp,	// 95bb08	
	//	UINT64			dark_raid_max_hp,	// 95bb10	
	//	INT32			dark_raid_battle_id,	// 95bb18	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12309]    다크레이드 보스상태 강하게 만들기 ACK //

	public class DarkRaidBossPowerUpAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		#endregion
		public DarkRaidBossPowerUpAck()
		{
			this.type = 12309;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12309]    다크레이드 보스상태 강하게 만들기 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12310]    다크레이드 종료되었다고 플레이어에게 알려줌 ACK //

	public class NotifyFinishDarkRaidAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 dark_raid_no;
		public Int64 next_dark_raid_start_time;
		#endregion
		public NotifyFinishDarkRaidAck()
		{
			this.type = 12310;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.dark_raid_no = (UInt64) this.Deserialize(ref sd, this.dark_raid_no);
			this.next_dark_raid_start_time = (Int64) this.Deserialize(ref sd, this.next_dark_raid_start_time);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12310]    다크레이드 종료되었다고 플레이어에게 알려줌 ACK //


	// ----------------- BODY
	//	UINT64			dark_raid_no,	// 95bafc	
	//	INT64			next_dark_raid_start_time,	// 95bb04	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12311]    다크레이드 시작되었다고 알려줌 ACK //

	public class NotifyStartDarkRaidAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 dark_raid_no;
		#endregion
		public NotifyStartDarkRaidAck()
		{
			this.type = 12311;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.dark_raid_no = (UInt64) this.Deserialize(ref sd, this.dark_raid_no);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12311]    다크레이드 시작되었다고 알려줌 ACK //


	// ----------------- BODY
	//	UINT64			dark_raid_no,	// 95bafc	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12312]    다크레이드 정보 요청 //

	public class GetDarkRaidInfoReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public GetDarkRaidInfoReq()
		{
			this.type = 12312;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12312]    다크레이드 정보 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	
	//	USHORT			gateway_no,		// 95bb04	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12313]    다크레이드 정보 받음 ACK //

	public class GetDarkRaidInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public UInt64 dark_raid_boss_hp;
		public UInt64 dark_raid_boss_max_hp;
		public int player_rank;
		public UInt64 damage;
		public byte rewarded;
		public ushort attend_count;
		public char[] last_winner_name = new char[13];
		/// <summary>
		/// Constructed here because ByteToPacket deserializes into the existing instance rather
		/// than assigning a new one.
		/// </summary>
		public MiniGuildInfo last_winner_guild_info = new MiniGuildInfo();
		public Int64 season_remain_time;
		public bool is_dark_raid;
		#endregion
		public GetDarkRaidInfoAck()
		{
			this.type = 12313;
		}

		/// <summary>
		/// The name is a fixed 13-character array followed by a nested guild struct; the reads must
		/// stay in the order of the body listing.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.dark_raid_boss_hp = (UInt64) this.Deserialize(ref sd, this.dark_raid_boss_hp);
			this.dark_raid_boss_max_hp = (UInt64) this.Deserialize(ref sd, this.dark_raid_boss_max_hp);
			this.player_rank = (int) this.Deserialize(ref sd, this.player_rank);
			this.damage = (UInt64) this.Deserialize(ref sd, this.damage);
			this.rewarded = (byte) this.Deserialize(ref sd, this.rewarded);
			this.attend_count = (ushort) this.Deserialize(ref sd, this.attend_count);
			this.last_winner_name = (char[]) this.Deserialize(ref sd, this.last_winner_name);
			this.last_winner_guild_info.Deserialize(ref sd);
			this.season_remain_time = (Int64) this.Deserialize(ref sd, this.season_remain_time);
			this.is_dark_raid = (bool) this.Deserialize(ref sd, this.is_dark_raid);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12313]    다크레이드 정보 받음 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	
	//	UINT64			dark_raid_boss_hp,	// 95bb04	
	//	UINT64			dark_raid_boss_max_hp,	// 95bb0c	
	//	INT32			player_rank,	// 95bb14	
	//	UINT64			damage,			// 95bb18	
	//	BYTE			rewarded,		// 95bb20	
	//	USHORT			attend_count,	// 95bb22	
	//	WCHAR_T			last_winner_name[13],	// 95bb24	
	//	MINI_GUILD_INFO	last_winner_guild_info,	// 95bb3c	
	//	INT64			season_remain_time,	// 95bb5c	
	//	BOOLEAN			is_dark_raid,	// 95bb64	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12314]    다크레이드 내 랭킹, 랭킹정보 요청 //

	public class GetDarkRaidRankInfoReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public GetDarkRaidRankInfoReq()
		{
			this.type = 12314;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12314]    다크레이드 내 랭킹, 랭킹정보 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	
	//	USHORT			gateway_no,		// 95bb04	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12315]    다크레이드 내 랭킹, 랭킹정보 받음 ACK //

	public class GetDarkRaidRankInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		/// <summary>
		/// Twenty rank slots; dark_raid_data_count says how many are filled, and sequence follows
		/// it.
		/// </summary>
		public DarkRaidRankInfo[] dark_raid_data = new IxlaBex.DarkRaidRankInfo[20];
		public byte dark_raid_data_count;
		public byte sequence;
		#endregion
		public GetDarkRaidRankInfoAck()
		{
			this.type = 12315;

			// Creates every entry up front so the in-place Deserialize loop never meets a null
			// element.
			for(int i = 0; i < 20; i++)
			{
				this.dark_raid_data[i] = new IxlaBex.DarkRaidRankInfo();
			}
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);

			// All 20 entries are read even when the count is smaller, so the count and sequence
			// bytes come after the whole array.
			for(int i = 0; i < 20; i++)
			{
				this.dark_raid_data[i].Deserialize(ref sd);
			}
			this.dark_raid_data_count = (byte) this.Deserialize(ref sd, this.dark_raid_data_count);
			this.sequence = (byte) this.Deserialize(ref sd, this.sequence);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12315]    다크레이드 내 랭킹, 랭킹정보 받음 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	
	//	DARK_RAID_RANK_INFO	dark_raid_data[20],	// 95bb04	
	//	BYTE			dark_raid_data_count,	// 95c1d4	
	//	BYTE			sequence,		// 95c1d6	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12316]    다크레이드 보상 요청 //

	public class RequestDarkRaidRewardReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public RequestDarkRaidRewardReq()
		{
			this.type = 12316;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12316]    다크레이드 보상 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 95bafc	
	//	USHORT			gateway_no,		// 95bb04	

	#endregion
}
