using System;

namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12203]    영웅 위기 던전 상세 정보  요청 //

	public class GetDarkDungeonInfoReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		public bool is_rematching;
		#endregion
		public GetDarkDungeonInfoReq()
		{
			this.type = 12203;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);
			// The bool goes last, after the 16-bit gateway_no, as the body listing shows.
			this.Serialize(ref sd, this.is_rematching);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12203]    영웅 위기 던전 상세 정보  요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	USHORT			gateway_no,		// 94e908	
	//	BOOLEAN			is_rematching,	// 94e90a	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12204]    영웅 위기 던전  정보 ACK  //

	public class GetDarkDungeonInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public DarkDungeonInfo dark_dungeon_info = new DarkDungeonInfo();
		public int level;
		public UInt64 leaderID;
		public MiniGuildInfo guild_info = new MiniGuildInfo();
		public char[] nick_name = new char[13];
		/// <summary>
		/// The array holds slots only; the constructor fills them, because ByteToPacket
		/// deserializes into existing elements.
		/// </summary>
		public MiniHeroInfo[] mini_hero_info = new IxlaBex.MiniHeroInfo[5];
		public bool is_monster;
		/// <summary>
		/// Four grades, read one by one as 16-bit values. The battle-info reply uses bytes for its
		/// buffGrade instead.
		/// </summary>
		public ushort[] buffGrade = new ushort[4];
		public byte dark_dungeon_retry_cnt;
		public int result_gold;
		public ushort name_key;
		#endregion
		public GetDarkDungeonInfoAck()
		{
			this.type = 12204;

			// Every slot must be non-null before ByteToPacket runs, or the per-element Deserialize
			// call fails.
			for(int i = 0; i < 5; i++)
			{
				this.mini_hero_info[i] = new IxlaBex.MiniHeroInfo();
			}
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			// Nested structs deserialize themselves from the same stream, so they take their place
			// in the field order like a plain field.
			this.dark_dungeon_info.Deserialize(ref sd);
			this.level = (int) this.Deserialize(ref sd, this.level);
			this.leaderID = (UInt64) this.Deserialize(ref sd, this.leaderID);
			this.guild_info.Deserialize(ref sd);
			this.nick_name = (char[]) this.Deserialize(ref sd, this.nick_name);

			// All 5 hero entries are always read, whether or not the opponent fills them.
			for(int i = 0; i < 5; i++)
			{
				this.mini_hero_info[i].Deserialize(ref sd);
			}
			this.is_monster = (bool) this.Deserialize(ref sd, this.is_monster);
			this.buffGrade[0] = (ushort) this.Deserialize(ref sd, this.buffGrade[0]);
			this.buffGrade[1] = (ushort) this.Deserialize(ref sd, this.buffGrade[1]);
			this.buffGrade[2] = (ushort) this.Deserialize(ref sd, this.buffGrade[2]);
			this.buffGrade[3] = (ushort) this.Deserialize(ref sd, this.buffGrade[3]);
			this.dark_dungeon_retry_cnt = (byte) this.Deserialize(ref sd, this.dark_dungeon_retry_cnt);
			this.result_gold = (int) this.Deserialize(ref sd, this.result_gold);
			this.name_key = (ushort) this.Deserialize(ref sd, this.name_key);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12204]    영웅 위기 던전  정보 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 8fd840	
	//	DARK_DUNGEON_INFO	dark_dungeon_info,	// 8fd860	
	//	INT32			level,			// 8fd898	
	//	UINT64			leaderID,		// 8fd89c	
	//	MINI_GUILD_INFO	guild_info,		// 8fd8a4	
	//	WCHAR_T			nick_name[13],	// 8fd8c4	
	//	MINI_HERO_INFO	mini_hero_info[5],	// 8fd8d8	
	//	BOOLEAN			is_monster,		// 8feaac	
	//	UINT16			buffGrade[4],	// 8feaae	
	//	BYTE			dark_dungeon_retry_cnt,	// 8feab6	
	//	INT32			result_gold,	// 8feab8	
	//	UINT16			name_key,		// 8feabc	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12205]    영웅 위기 던전 영웅덱 설정 요청 //

	public class SetDarkDungeonHeroDeckReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		public bool is_attack_deck;
		public ulong[] hero_no = new ulong[5];
		#endregion
		public SetDarkDungeonHeroDeckReq()
		{
			this.type = 12205;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);
			this.Serialize(ref sd, this.is_attack_deck);
			// All five hero numbers are always sent; the array must keep 5 elements for the layout
			// to match.
			this.Serialize(ref sd, this.hero_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12205]    영웅 위기 던전 영웅덱 설정 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 8fd840	
	//	USHORT			gateway_no,		// 8fd848	
	//	BOOLEAN			is_attack_deck,	// 8fd84a	
	//	UINT64			hero_no[5],		// 8fd84e	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12206]    영웅 위기 던전 영웅덱 설정 ACK //

	public class SetDarkDungeonHeroDeckAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public bool is_attack_deck;
		public byte result;
		public ulong[] hero_no = new ulong[5];
		public bool is_set_dark_dungeon_defence_deck;
		#endregion
		public SetDarkDungeonHeroDeckAck()
		{
			this.type = 12206;
		}

		/// <summary>
		/// Here is_attack_deck comes before result, the reverse of most other replies, so keep this
		/// order.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.is_attack_deck = (bool) this.Deserialize(ref sd, this.is_attack_deck);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.hero_no = (ulong[]) this.Deserialize(ref sd, this.hero_no);
			this.is_set_dark_dungeon_defence_deck = (bool) this.Deserialize(ref sd, this.is_set_dark_dungeon_defence_deck);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12206]    영웅 위기 던전 영웅덱 설정 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94a4c6	
	//	BOOLEAN			is_attack_deck,	// 94a4ce	
	//	BYTE			result,			// 94a4cf	
	//	UINT64			hero_no[5],		// 94a4d0	
	//	BOOLEAN			is_set_dark_dungeon_defence_deck,	// 94a5c0	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12207]    영웅 위기 던전 강화버프 설정 요청 //

	public class SetDarkDungeonBuffReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		public ushort buff_type;
		#endregion
		public SetDarkDungeonBuffReq()
		{
			this.type = 12207;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);
			this.Serialize(ref sd, this.buff_type);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12207]    영웅 위기 던전 강화버프 설정 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 8fd840	
	//	USHORT			gateway_no,		// 8fd848	
	//	USHORT			buff_type,		// 8fd84a	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12208]    영웅 위기 던전 강화버프 설정 ACK //

	public class SetDarkDungeonBuffAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort buff_type;
		public ushort buff_grade;
		public int result_gold;
		#endregion
		public SetDarkDungeonBuffAck()
		{
			this.type = 12208;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.buff_type = (ushort) this.Deserialize(ref sd, this.buff_type);
			this.buff_grade = (ushort) this.Deserialize(ref sd, this.buff_grade);
			this.result_gold = (int) this.Deserialize(ref sd, this.result_gold);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12208]    영웅 위기 던전 강화버프 설정 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	USHORT			buff_type,		// 94e908	
	//	USHORT			buff_grade,		// 94e90c	
	//	INT32			result_gold,	// 94e910	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12209]    영웅 위기 던전 수비 히스토리  요청 //

	public class GetDarkDungeonDefenceHistoryReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public GetDarkDungeonDefenceHistoryReq()
		{
			this.type = 12209;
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
	// [ 47]-47 06[ 12209]    영웅 위기 던전 수비 히스토리  요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94c0f0	
	//	USHORT			gateway_no,		// 94c0f8	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12210]    영웅 위기 던전 수비 히스토리  ACK //

	public class GetDarkDungeonDefenceHistoryAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public int defence_coin;
		/// <summary>
		/// Ten history slots, created in the constructor so that each one can deserialize itself in
		/// place.
		/// </summary>
		public DarkDungeonDeckHistoryInfo[] dark_dungeon_deck_history_info = new IxlaBex.DarkDungeonDeckHistoryInfo[10];
		#endregion
		public GetDarkDungeonDefenceHistoryAck()
		{
			this.type = 12210;

			for(int i = 0; i < 10; i++)
			{
				this.dark_dungeon_deck_history_info[i] = new IxlaBex.DarkDungeonDeckHistoryInfo();
			}
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.defence_coin = (int) this.Deserialize(ref sd, this.defence_coin);

			// Exactly 10 entries are always read, with no count field.
			for(int i = 0; i < 10; i++)
			{
				this.dark_dungeon_deck_history_info[i].Deserialize(ref sd);
			}
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12210]    영웅 위기 던전 수비 히스토리  ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94fa50	
	//	INT32			defence_coin,	// 94fa60	
	//	DARK_DUNGEON_DECK_HISTORY_INFO	dark_dungeon_deck_history_info[10],	// 94fa64	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12211]    영웅 위기 던전 수비 보상가져가기  요청 //

	public class ReceiveDarkDungeonDefenceCoinReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public ReceiveDarkDungeonDefenceCoinReq()
		{
			this.type = 12211;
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
	// [ 47]-47 06[ 12211]    영웅 위기 던전 수비 보상가져가기  요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 8f9c10	
	//	USHORT			gateway_no,		// 8f9c18	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12212]    영웅 위기 던전 수비 보상가져가기  ACK //

	public class ReceiveDarkDungeonDefenceCoinAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public int result_defence_coin;
		#endregion
		public ReceiveDarkDungeonDefenceCoinAck()
		{
			this.type = 12212;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.result_defence_coin = (int) this.Deserialize(ref sd, this.result_defence_coin);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12212]    영웅 위기 던전 수비 보상가져가기  ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	INT32			result_defence_coin,	// 94e908	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12213]    영웅 위기 던전 그림상점및 구매기록 요청 //

	public class GetDarkDungeonShopInfoReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public GetDarkDungeonShopInfoReq()
		{
			this.type = 12213;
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
	// [ 47]-47 06[ 12213]    영웅 위기 던전 그림상점및 구매기록 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94c0f0	
	//	USHORT			gateway_no,		// 94c0f8	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12214]    영웅 위기 던전 그림상점 ACK //

	public class GetDarkDungeonShopInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		/// <summary>
		/// Twenty shop slots, all read; dark_dungeon_shop_reward_cnt says how many are valid.
		/// </summary>
		public DarkDungeonShopReward[] dark_dungeon_shop_reward = new IxlaBex.DarkDungeonShopReward[20];
		public byte dark_dungeon_shop_reward_cnt;
		public byte sequence;
		#endregion
		public GetDarkDungeonShopInfoAck()
		{
			this.type = 12214;

			// Pre-creates every element, because ByteToPacket calls Deserialize on each one and
			// does not assign new ones.
			for(int i = 0; i < 20; i++)
			{
				this.dark_dungeon_shop_reward[i] = new IxlaBex.DarkDungeonShopReward();
			}
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);

			for(int i = 0; i < 20; i++)
			{
				this.dark_dungeon_shop_reward[i].Deserialize(ref sd);
			}
			this.dark_dungeon_shop_reward_cnt = (byte) this.Deserialize(ref sd, this.dark_dungeon_shop_reward_cnt);
			this.sequence = (byte) this.Deserialize(ref sd, this.sequence);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12214]    영웅 위기 던전 그림상점 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	DARK_DUNGEON_SHOP_REWARD	dark_dungeon_shop_reward[20],	// 94e908	
	//	BYTE			dark_dungeon_shop_reward_cnt,	// 94ed80	
	//	BYTE			sequence,		// 94ed82	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12215]    영웅 위기 던전 그림상점 구매 요청 //

	public class BuyDarkDungeonShopRewardReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		public int seq_no;
		#endregion
		public BuyDarkDungeonShopRewardReq()
		{
			this.type = 12215;
		}

		public byte[] PacketToByte()
		{
			ByteStream sd = new ByteStream();

			this.Serialize(ref sd);
			this.Serialize(ref sd, this.account_no);
			this.Serialize(ref sd, this.gateway_no);
			this.Serialize(ref sd, this.seq_no);

			return sd.Data;
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12215]    영웅 위기 던전 그림상점 구매 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94c0f0	
	//	USHORT			gateway_no,		// 94c0f8	
	//	INT32			seq_no,			// 94c0fa	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12216]    영웅 위기 던전 그림상점 구매 ACK //

	public class BuyDarkDungeonShopRewardAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public byte result;
		public int result_dark_coin;
		public int seq_no;
		#endregion
		public BuyDarkDungeonShopRewardAck()
		{
			this.type = 12216;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.result_dark_coin = (int) this.Deserialize(ref sd, this.result_dark_coin);
			this.seq_no = (int) this.Deserialize(ref sd, this.seq_no);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12216]    영웅 위기 던전 그림상점 구매 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	BYTE			result,			// 94e908	
	//	INT32			result_dark_coin,	// 94e90c	
	//	INT32			seq_no,			// 94e910	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12217]    영웅 위기 던전 영웅 부활 요청 //

	public class ResurrectDarkDungeonHeroReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		public UInt64 hero_no;
		#endregion
		public ResurrectDarkDungeonHeroReq()
		{
			this.type = 12217;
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
	// [ 47]-47 06[ 12217]    영웅 위기 던전 영웅 부활 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94c0f0	
	//	USHORT			gateway_no,		// 94c0f8	
	//	UINT64			hero_no,		// 94c0fa	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12218]    영웅 위기 던전 영웅 부활  ACK //

	public class ResurrectDarkDungeonHeroAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public UInt64 hero_no;
		public int result_carat_paid;
		public int result_carat_reward;
		public byte resurrect_cnt;
		#endregion
		public ResurrectDarkDungeonHeroAck()
		{
			this.type = 12218;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.hero_no = (UInt64) this.Deserialize(ref sd, this.hero_no);
			this.result_carat_paid = (int) this.Deserialize(ref sd, this.result_carat_paid);
			this.result_carat_reward = (int) this.Deserialize(ref sd, this.result_carat_reward);
			this.resurrect_cnt = (byte) this.Deserialize(ref sd, this.resurrect_cnt);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12218]    영웅 위기 던전 영웅 부활  ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	UINT64			hero_no,		// 94e908	
	//	INT32			result_carat_paid,	// 94e910	
	//	INT32			result_carat_reward,	// 94e914	
	//	BYTE			resurrect_cnt,	// 94e918	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12219]    영웅 위기 던전 영웅 회복 요청  //

	public class RecoveryDarkDungeonHeroReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		public UInt64 hero_no;
		#endregion
		public RecoveryDarkDungeonHeroReq()
		{
			this.type = 12219;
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
	// [ 47]-47 06[ 12219]    영웅 위기 던전 영웅 회복 요청  //


	// ----------------- BODY
	//	UINT64			account_no,		// 94c0f0	
	//	USHORT			gateway_no,		// 94c0f8	
	//	UINT64			hero_no,		// 94c0fa	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12220]    영웅 위기 던전 영웅 회복  ACK //

	public class RecoveryDarkDungeonHeroAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public UInt64 hero_no;
		public int result_carat_paid;
		public int result_carat_reward;
		public byte recovery_cnt;
		#endregion
		public RecoveryDarkDungeonHeroAck()
		{
			this.type = 12220;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.hero_no = (UInt64) this.Deserialize(ref sd, this.hero_no);
			this.result_carat_paid = (int) this.Deserialize(ref sd, this.result_carat_paid);
			this.result_carat_reward = (int) this.Deserialize(ref sd, this.result_carat_reward);
			this.recovery_cnt = (byte) this.Deserialize(ref sd, this.recovery_cnt);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12220]    영웅 위기 던전 영웅 회복  ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	UINT64			hero_no,		// 94e908	
	//	INT32			result_carat_paid,	// 94e910	
	//	INT32			result_carat_reward,	// 94e914	
	//	BYTE			recovery_cnt,	// 94e918	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12221]    영웅 위기 던전 결과창 ACK //

	public class FinishBattleDarkDungeonAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public bool is_win;
		public ulong[] hero_no = new ulong[5];
		/// <summary>
		/// The three per-hero arrays are parallel, indexed by the same position 0 to 4 as hero_no.
		/// </summary>
		public bool[] is_dead = new bool[5];
		public ushort[] vitality = new ushort[5];
		public int dark_coin;
		public int dark_coin_bonus;
		#endregion
		public FinishBattleDarkDungeonAck()
		{
			this.type = 12221;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.is_win = (bool) this.Deserialize(ref sd, this.is_win);
			this.hero_no = (ulong[]) this.Deserialize(ref sd, this.hero_no);
			this.is_dead = (bool[]) this.Deserialize(ref sd, this.is_dead);
			this.vitality = (ushort[]) this.Deserialize(ref sd, this.vitality);
			this.dark_coin = (int) this.Deserialize(ref sd, this.dark_coin);
			this.dark_coin_bonus = (int) this.Deserialize(ref sd, this.dark_coin_bonus);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12221]    영웅 위기 던전 결과창 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	BOOLEAN			is_win,			// 94e908	
	//	UINT64			hero_no[5],		// 94e90a	
	//	BOOLEAN			is_dead[5],		// 94e922	
	//	UINT16			vitality[5],	// 94e926	
	//	INT32			dark_coin,		// 94e930	
	//	INT32			dark_coin_bonus,	// 94e934	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12222]    영웅 위기 던전 시즌남은시간 요청 //

	public class GetDarkDungeonSeasonInfoReq : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public ushort gateway_no;
		#endregion
		public GetDarkDungeonSeasonInfoReq()
		{
			this.type = 12222;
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
	// [ 47]-47 06[ 12222]    영웅 위기 던전 시즌남은시간 요청 //


	// ----------------- BODY
	//	UINT64			account_no,		// 94c0f0	
	//	USHORT			gateway_no,		// 94c0f8	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12223]    영웅 위기 던전 시즌남은시간 ACK //

	public class GetDarkDungeonSeasonInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		public int total_time;
		/// <summary>
		/// total_time is 32-bit and remain_time is 64-bit; both widths matter to the byte layout.
		/// </summary>
		public Int64 remain_time;
		#endregion
		public GetDarkDungeonSeasonInfoAck()
		{
			this.type = 12223;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.total_time = (int) this.Deserialize(ref sd, this.total_time);
			this.remain_time = (Int64) this.Deserialize(ref sd, this.remain_time);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12223]    영웅 위기 던전 시즌남은시간 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	INT32			total_time,		// 94e908	
	//	INT64			remain_time,	// 94e90c	

	#endregion
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12224]    영웅 위기 던전 전투정보 ACK //

	public class NotifyDarkDungeonBattleInfoAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 account_no;
		/// <summary>
		/// Bytes here, unlike the 16-bit buffGrade in the dungeon info reply; each array is 4 bytes
		/// long.
		/// </summary>
		public byte[] buffGrade = new byte[4];
		public uint season_remain_time;
		public ushort battle_remain_time;
		public bool is_monster;
		public byte dark_dungeon_retry_cnt;
		#endregion
		public NotifyDarkDungeonBattleInfoAck()
		{
			this.type = 12224;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.account_no = (UInt64) this.Deserialize(ref sd, this.account_no);
			this.buffGrade = (byte[]) this.Deserialize(ref sd, this.buffGrade);
			this.season_remain_time = (uint) this.Deserialize(ref sd, this.season_remain_time);
			this.battle_remain_time = (ushort) this.Deserialize(ref sd, this.battle_remain_time);
			this.is_monster = (bool) this.Deserialize(ref sd, this.is_monster);
			this.dark_dungeon_retry_cnt = (byte) this.Deserialize(ref sd, this.dark_dungeon_retry_cnt);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 47]-47 06[ 12224]    영웅 위기 던전 전투정보 ACK //


	// ----------------- BODY
	//	UINT64			account_no,		// 94e900	
	//	BYTE			buffGrade[4],	// 94e908	
	//	UINT32			season_remain_time,	// 94e90c	
	//	USHORT			battle_remain_time,	// 94e910	
	//	BOOLEAN			is_monster,		// 94e912	
	//	BYTE			dark_dungeon_retry_cnt,	// 94e913	

	#endregion
}
