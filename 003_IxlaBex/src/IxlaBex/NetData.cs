/*
 * Defines the network records for guilds, item trades, raids, dungeons, expeditions and shops,
 * each deriving from SerializedObject and holding public fields. Serialize passes the fields, one
 * by one, to the inherited Serialize helper with a ByteStream, and Deserialize reads them back in
 * the same sequence through the inherited Deserialize helper, casting each boxed result to the
 * field's type. Composite records such as GuildInfo or DarkRaidRankInfo call the nested record's
 * own Serialize or Deserialize at a fixed point in that sequence, so the nested fields sit inline
 * within the parent's. Several records also offer DataCopy and copy constructors that produce
 * detached copies, plus small derived properties such as IsEmpty.
 */
using UnityEngine;

namespace IxlaBex {
	/// <summary>
	/// Guild summary record, also embedded at the head of GuildInfo; its char arrays start
	/// pre-sized at 25, 13 and 51 elements, so a fresh instance holds all-'\0' text.
	/// </summary>
	public class GuildPublicInfo : SerializedObject
	{
		public long	no; // 길드 번호
		public char[] name = new char[25]; // 길드 이름
		public short level; // 길드 레벨
		public short member_count; // 멤버 수
		public char[] master_name = new char[13]; // 길드 마스터명
		public char[] introduction = new char[51]; // 길드 소개
		public byte join_type; // 가입 타입(0이면 즉시 가입, 1이면 가입 신청)
		public short limit_level; // 신청시 필요한 최소 레벨
		public int ranking; // 길드 순위
		public ushort planet_grade;		// 길드가 점령한 행성의 등급. 행성이 없으면 0
		public ushort planet_index;		// 길드가 점령한 행성의 인덱스. 행성이 없으면 0
		public long raid_expire_sec;	// 길드 레이드 참가 만료 시간(sec)


		/// <summary>
		/// Writes the twelve fields in declaration order; no tag or offset goes with any value, so
		/// its position in the sequence is all that ties it to a field, and Deserialize must follow
		/// exactly this order.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, no);
			Serialize(ref stream, name);
			Serialize(ref stream, level);
			Serialize(ref stream, member_count);
			Serialize(ref stream, master_name);
			Serialize(ref stream, introduction);
			Serialize(ref stream, join_type);
			Serialize(ref stream, limit_level);
			Serialize(ref stream, ranking);
			Serialize(ref stream, planet_grade);
			Serialize(ref stream, planet_index);
			Serialize(ref stream, raid_expire_sec);
		}

		/// <summary>
		/// Mirrors Serialize step for step; each cast must match the field's declared type (long,
		/// short, byte, ushort and so on), because an unboxing cast to any other type throws
		/// InvalidCastException.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{			
			no = (long)Deserialize(ref stream, no);
			name = (char[])Deserialize(ref stream, name);
			level = (short)Deserialize(ref stream, level);
			member_count = (short)Deserialize(ref stream, member_count);
			master_name = (char[])Deserialize(ref stream, master_name);
			introduction = (char[])Deserialize(ref stream, introduction);
			join_type = (byte)Deserialize(ref stream, join_type);
			limit_level = (short)Deserialize(ref stream, limit_level);
			ranking = (int)Deserialize(ref stream, ranking);
			planet_grade = (ushort)Deserialize(ref stream, planet_grade);
			planet_index = (ushort)Deserialize(ref stream, planet_index);
			raid_expire_sec = (long)Deserialize(ref stream, raid_expire_sec);
		}
	}

	/// <summary>
	/// Full guild record: the GuildPublicInfo block comes first, then the notice, the five tags and
	/// the point total.
	/// </summary>
	public class GuildInfo : SerializedObject
	{
		public GuildPublicInfo public_info = new GuildPublicInfo(); // 길드 공개 정보
		public char[] notice = new char[31]; // 길드 공지
		public char[][] tags = new char[5][]; // 길드 태그들(관심 표시 같은 거)
		public int point;		// 길드 포인트

		/// <summary>
		/// The field initializer only creates the outer array of five null slots, so each tag needs
		/// its own 13-char array here; without this, Serialize would pass nulls to the helper for
		/// every tag.
		/// </summary>
		public GuildInfo()
		{
			for (int i = 0; i < 5; ++i)
			{
				tags[i] = new char[13];
			}
		}

		/// <summary>
		/// The public info is written first by delegation, so its twelve fields come before notice;
		/// the tags follow as five separate char arrays, indexes 0 to 4, then point.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			public_info.Serialize(ref stream);
			Serialize(ref stream, notice);
			
			for (int i = 0; i < 5; ++i)
			{
				Serialize(ref stream, tags[i]);
			}

			Serialize(ref stream, point);
		}

		/// <summary>
		/// public_info is filled in place rather than replaced, so the instance created by the
		/// field initializer must already exist; each tag slot, by contrast, is reassigned with
		/// whatever array the helper returns.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			public_info.Deserialize(ref stream);
			notice = (char[])Deserialize(ref stream, notice);

			for (int i = 0; i < 5; ++i)
			{
				tags[i] = (char[])Deserialize(ref stream, tags[i]);
			}

			point = (int)Deserialize(ref stream, point);
		}
	}

	/// <summary>
	/// Record of one guild member; grade is read and written as a plain short, and no conversion to
	/// an enum happens in this class.
	/// </summary>
	public class GuildMemberInfo : SerializedObject
	{
		public long account_no; // 멤버 계정 번호
		public char[] name = new char[13]; // 멤버 이름
		public short level; // 멤버 레벨
		public short grade; // 멤머 등급(ePublic_GuildDutyType)
		public char[] buddy_message = new char[33]; // 멤버 소개글
		public bool is_online; // 접속중 여부
		public long time_seconds_after_disconnect; // 마지막 접속 이후 경과 시간(초)
		public int point;		// 길드 멤버의 길드 포인트

		/// <summary>
		/// Writes the eight fields in declaration order, from account_no to point; Deserialize
		/// below reads the same sequence.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, account_no);
			Serialize(ref stream, name);
			Serialize(ref stream, level);
			Serialize(ref stream, grade);
			Serialize(ref stream, buddy_message);
			Serialize(ref stream, is_online);
			Serialize(ref stream, time_seconds_after_disconnect);
			Serialize(ref stream, point);
		}

		public void Deserialize(ref ByteStream stream)
		{
			account_no = (long)Deserialize(ref stream, account_no);
			name = (char[])Deserialize(ref stream, name);
			level = (short)Deserialize(ref stream, level);
			grade = (short)Deserialize(ref stream, grade);
			buddy_message = (char[])Deserialize(ref stream, buddy_message);
			is_online = (bool)Deserialize(ref stream, is_online);
			time_seconds_after_disconnect = (long)Deserialize(ref stream, time_seconds_after_disconnect);
			point = (int)Deserialize(ref stream, point);
		}
	}

	/// <summary>
	/// Join request record whose wire order differs from its declaration order: level travels
	/// before name.
	/// </summary>
	public class RequestInfoToJoinGuild : SerializedObject
	{
		public long account_no; // 신청자 계정 번호
		public char[] name = new char[13]; // 신청자 이름
		public short level; // 신청자 레벨

		/// <summary>
		/// Writes account_no, level, then name; Deserialize uses the same order, and swapping level
		/// and name in only one of the two methods would make each read the other's data.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, account_no);
			Serialize(ref stream, level);
			Serialize(ref stream, name);
		}

		public void Deserialize(ref ByteStream stream)
		{
			account_no = (long)Deserialize(ref stream, account_no);
			level = (short)Deserialize(ref stream, level);
			name = (char[])Deserialize(ref stream, name);
		}

	}

	/// <summary>
	/// Trade listing record; the two ulong identifiers come first, then item_key, gold, sender_name
	/// and remain_time.
	/// </summary>
	public class ItemExchangeInfo : SerializedObject
	{
		public ulong trade_no; // 교환 게시물 번호
		public ulong item_no; // 교환 아이템 번호
		public ushort item_key; // 교환 아이템 키
		public uint gold; // 구매 요청 골드 양
		public char[] sender_name = new char[13]; // 등록자 이름
		public int remain_time; 

		/// <summary>
		/// Writes the six fields in declaration order; remain_time is an int here, so it takes the
		/// int path in both methods.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, trade_no);
			Serialize(ref stream, item_no);
			Serialize(ref stream, item_key);
			Serialize(ref stream, gold);
			Serialize(ref stream, sender_name);
			Serialize(ref stream, remain_time);
		}

		public void Deserialize(ref ByteStream stream)
		{
			trade_no = (ulong)Deserialize(ref stream, trade_no);
			item_no = (ulong)Deserialize(ref stream, item_no);
			item_key = (ushort)Deserialize(ref stream, item_key);
			gold = (uint)Deserialize(ref stream, gold);
			sender_name = (char[])Deserialize(ref stream, sender_name);
			remain_time = (int)Deserialize(ref stream, remain_time);
		}
	}

	/// <summary>
	/// 해당 시즌에 받아야 하는 월드레이드 길드 보상
	/// </summary>
	public class GuildWorldRaidRankInfo : SerializedObject
	{
		/// <summary>
		/// rank and rating are unsigned, so negative values cannot be carried; the nested
		/// MiniGuildInfo goes last on the stream.
		/// </summary>
		public uint rank;
		public uint rating;
		public byte participant;
		public MiniGuildInfo guild_info = new MiniGuildInfo();

		/// <summary>
		/// The three scalars go first and the guild record last through its own Serialize;
		/// Deserialize fills the existing guild_info instance in the same position.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, rank);
			Serialize(ref stream, rating);
			Serialize(ref stream, participant);
			guild_info.Serialize(ref stream);
		}

		public void Deserialize(ref ByteStream stream)
		{
			rank = (uint)Deserialize(ref stream, rank);
			rating = (uint)Deserialize(ref stream, rating);
			participant = (byte)Deserialize(ref stream, participant);
			guild_info.Deserialize(ref stream);
		}

	}

	
	/// <summary>
	/// Login character entry; level is a ushort here, unlike the short levels in the guild records,
	/// so the two are read as different types.
	/// </summary>
	public class LoginPlayerList : SerializedObject
	{
		public ulong account_no;
		public char[] name = new char[13];
		public ushort leader_hero_key;
		public ushort level;
		public bool isDuplicationName; // 중복 체크용


		/// <summary>
		/// Writes the five fields in declaration order, ending with the isDuplicationName flag;
		/// Deserialize reads the same order.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, account_no);
			Serialize(ref stream, name);
			Serialize(ref stream, leader_hero_key);
			Serialize(ref stream, level);
			Serialize(ref stream, isDuplicationName);
		}

		public void Deserialize(ref ByteStream stream)
		{
			account_no = (ulong)Deserialize(ref stream, account_no);
			name = (char[])Deserialize(ref stream,name);
			leader_hero_key = (ushort)Deserialize(ref stream,leader_hero_key);
			level = (ushort)Deserialize(ref stream,level);
			isDuplicationName = (bool)Deserialize(ref stream, isDuplicationName);
		}

	}

	/// <summary>
	/// Guild buff entry: a short key followed by two int second counters, read back in the same
	/// order.
	/// </summary>
	public class GuildBuffInfo : SerializedObject
	{
		public short buff_key;
		public int remain_time_seconds;
		public int remain_cooltime_seconds;

		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, buff_key);
			Serialize(ref stream, remain_time_seconds);
			Serialize(ref stream, remain_cooltime_seconds);
		}

		public void Deserialize(ref ByteStream stream)
		{
			buff_key = (short)Deserialize(ref stream, buff_key);
			remain_time_seconds = (int)Deserialize(ref stream, remain_time_seconds);
			remain_cooltime_seconds = (int)Deserialize(ref stream, remain_cooltime_seconds);
		}
	}

	/// <summary>
	/// Ranking row that repeats a subset of GuildPublicInfo (number, name, level, member count)
	/// plus guild_point, but as a separate, shorter record.
	/// </summary>
	public class GuildRankingInfo : SerializedObject
	{
		public long guild_no; // 길드번호
		public char[] guild_name = new char[25]; // 길드 이름
		public short guild_level; // 길드 레벨
		public short member_count; // 멤버 수
		public int guild_point; // 길드 경험치


		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, guild_no);
			Serialize(ref stream, guild_name);
			Serialize(ref stream, guild_level);
			Serialize(ref stream, member_count);
			Serialize(ref stream, guild_point);
		}

		public void Deserialize(ref ByteStream stream)
		{
			guild_no = (long)Deserialize(ref stream, guild_no);
			guild_name = (char[])Deserialize(ref stream, guild_name);
			guild_level = (short)Deserialize(ref stream, guild_level);
			member_count = (short)Deserialize(ref stream, member_count);
			guild_point = (int)Deserialize(ref stream, guild_point);
		}
	}

    /// <summary>
    /// Continent status record; continent_grade and continent are ushorts and the two
    /// remaining-time counters are ints, which is where it differs from GuildRaidInfo.
    /// </summary>
    public class GuildRaidContinentInfo : SerializedObject
	{
		public byte state; // 컨티넨트 상태
		public ushort continent_grade;	// 컨티넨트 등급
		public ushort continent;
		public long guild_no; // 점령중인 길드의 번호
		public char[] guild_name = new char[25]; // 점령중인 길드의 이름
		public int open_remain_sec; // 컨티넨트 활성화까지 남은 시간
		public int end_remain_sec; // 컨티넨트 비활성화까지 남은 시간
		public int season_no; // 시즌 정보


		/// <summary>
		/// Writes the eight fields in declaration order, with guild_no and guild_name between the
		/// continent identifiers and the timers.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, state);
			Serialize(ref stream, continent_grade);
			Serialize(ref stream, continent);
			Serialize(ref stream, guild_no);
			Serialize(ref stream, guild_name);
			Serialize(ref stream, open_remain_sec);
			Serialize(ref stream, end_remain_sec);
			Serialize(ref stream, season_no);
		}

		public void Deserialize(ref ByteStream stream)
		{
			state = (byte)Deserialize(ref stream, state);
			continent_grade = (ushort)Deserialize(ref stream, continent_grade);
			continent = (ushort)Deserialize(ref stream, continent);
			guild_no = (long)Deserialize(ref stream, guild_no);			
			guild_name = (char[])Deserialize(ref stream,guild_name);			
			open_remain_sec = (int)Deserialize(ref stream, open_remain_sec);
			end_remain_sec = (int)Deserialize(ref stream, end_remain_sec);
			season_no = (int)Deserialize(ref stream, season_no);
		}
	}
	
    /// <summary>
    /// Near twin of GuildRaidContinentInfo, but continent_grade and continent are ints, the timers
    /// are doubles, boss fields are added and there is no season_no, so one record cannot be read
    /// as the other.
    /// </summary>
    public class GuildRaidInfo : SerializedObject
	{
		public byte state; // 컨티넨트 상태
		public int continent_grade;	// 컨티넨트 등급
		public int continent;
		public long guild_no; // 점령중인 길드의 번호
		public char[] guild_name = new char[25]; // 점령중인 길드의 이름
		public int boss_key; // 보스키
		public int boss_current_hp; // 보스 현재 HP
		public double open_remain_sec; // 컨티넨트 활성화까지 남은 시간
		public double end_remain_sec; // 컨티넨트 비활성화까지 남은 시간


		/// <summary>
		/// Order is state, grade, continent, guild, boss key and HP, then the two double timers;
		/// Deserialize repeats it with matching int and double casts.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, state);
			Serialize(ref stream, continent_grade);
			Serialize(ref stream, continent);
			Serialize(ref stream, guild_no);
			Serialize(ref stream, guild_name);
			Serialize(ref stream, boss_key);
			Serialize(ref stream, boss_current_hp);
			Serialize(ref stream, open_remain_sec);
			Serialize(ref stream, end_remain_sec);
		}

		public void Deserialize(ref ByteStream stream)
		{
			state = (byte)Deserialize(ref stream, state);
			continent_grade = (int)Deserialize(ref stream, continent_grade);
			continent = (int)Deserialize(ref stream, continent);
			guild_no = (long)Deserialize(ref stream, guild_no);
			guild_name = (char[])Deserialize(ref stream, guild_name);
			boss_key = (int)Deserialize(ref stream, boss_key);
			boss_current_hp = (int)Deserialize(ref stream, boss_current_hp);
			open_remain_sec = (double)Deserialize(ref stream, open_remain_sec);
			end_remain_sec = (double)Deserialize(ref stream, end_remain_sec);
		}

	}

    /// <summary>
    /// Raid ranking row: four int counters followed by the nested MiniGuildInfo.
    /// </summary>
    public class GuildRaidRankInfo : SerializedObject
    {
        public int score;
        public int guild_level;
        public int attend_member_cnt;
        public int total_rank;
        public MiniGuildInfo guild_info = new MiniGuildInfo();

        /// <summary>
        /// The nested guild record is written last; Deserialize fills the existing guild_info in
        /// place at the same position.
        /// </summary>
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, score);
            Serialize(ref stream, guild_level);
            Serialize(ref stream, attend_member_cnt);
            Serialize(ref stream, total_rank);
            guild_info.Serialize(ref stream);
        }

        public void Deserialize(ref ByteStream stream)
        {
            score = (int)Deserialize(ref stream, score);
            guild_level = (int)Deserialize(ref stream, guild_level);
            attend_member_cnt = (int)Deserialize(ref stream, attend_member_cnt);
            total_rank = (int)Deserialize(ref stream, total_rank);
            guild_info.Deserialize(ref stream);
        }
    }

	/// <summary>
	/// 파견 정보
	/// </summary>
	public class ExpeditionInfo : SerializedObject
	{
		/// <summary>
		/// Five hero identifiers, one per slot; the array is passed to the helpers whole rather
		/// than element by element.
		/// </summary>
		public ulong[] hero_no = new ulong[5];
		public int map_key;
		public long reset_remain_time_sec;
		public int expedition_key;
		public short expedition_state;
		public long expedition_expire_time_sec;
		public short slot_no;
		public long slot_expire_time_sec;

		public ExpeditionInfo() { }
		/// <summary>
		/// Copy constructor: DataCopy assigns every field, including a cloned hero array, so the
		/// new instance shares no array with the source.
		/// </summary>
		public ExpeditionInfo(ExpeditionInfo original) 
		{ 
			DataCopy(original); 
		}
		/// <summary>
		/// Plain cast of the stored short to fcE_EXPEDITION_STATE_TYPE; C# permits a cast to an
		/// enum type from a number with no matching member, so no range check happens here.
		/// </summary>
		public fcE_EXPEDITION_STATE_TYPE p_expeditionState
		{
			get
			{ 
				return (fcE_EXPEDITION_STATE_TYPE)expedition_state; 
			}
		}

		/// <summary>
		/// Copies the seven scalar fields and replaces hero_no with a clone; ulong elements are
		/// values, so later edits to either array do not reach the other.
		/// </summary>
		public void DataCopy(ExpeditionInfo original)
		{
			slot_no = original.slot_no;
			slot_expire_time_sec = original.slot_expire_time_sec;
			expedition_key = original.expedition_key;
			map_key = original.map_key;
			reset_remain_time_sec = original.reset_remain_time_sec;
			expedition_state = original.expedition_state;
			expedition_expire_time_sec = original.expedition_expire_time_sec;
			hero_no = (ulong[])original.hero_no.Clone();
		}
		/// <summary>
		/// Wire order is slot_no, slot_expire_time_sec, expedition_key, map_key,
		/// reset_remain_time_sec, expedition_state, expedition_expire_time_sec, then hero_no, which
		/// is not the declaration order; Deserialize follows this same order.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, slot_no);
			Serialize(ref stream, slot_expire_time_sec);
			Serialize(ref stream, expedition_key);
			Serialize(ref stream, map_key);
			Serialize(ref stream, reset_remain_time_sec);
			Serialize(ref stream, expedition_state);
			Serialize(ref stream, expedition_expire_time_sec);
			Serialize(ref stream, hero_no);
		}

		/// <summary>
		/// Reads in the Serialize order, with hero_no last; the returned array replaces the one
		/// built by the field initializer.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			slot_no   =  (short)Deserialize(ref stream, slot_no);
			slot_expire_time_sec = (long)Deserialize(ref stream, slot_expire_time_sec);
			expedition_key  =  (int)Deserialize(ref stream, expedition_key);
			map_key			=  (int)Deserialize(ref stream, map_key);
			reset_remain_time_sec = (long)Deserialize(ref stream, reset_remain_time_sec);
			expedition_state = (short)Deserialize(ref stream, expedition_state);			
			expedition_expire_time_sec = (long)Deserialize(ref stream, expedition_expire_time_sec);
			hero_no = (ulong[])Deserialize(ref stream,hero_no);
		}
    }

	// 어둠의 던전 정보
	public class DarkDungeonInfo : SerializedObject
	{
		/// <summary>
		/// Underscore-prefixed season fields; _state is kept as a raw int and exposed as an enum
		/// through p_darkDungeonState.
		/// </summary>
		public int _season_no;		// 어둠의 던전 시즌 넘버
		public int _total_time;		// 어둠의 던전 전체 시즌 기간
		public long _remain_time;		// 어둠의 던전 시즌 남은 시간
		public int _state;			// 어둠의 던전 진행 상황
		public bool _season_reset;	// 어둠의 던전이 리셋되었는지 확인하는 값

		public DarkDungeonInfo() { }
		/// <summary>
		/// Copy constructor built on DataCopy; every field is a value type, so the copy is fully
		/// independent.
		/// </summary>
		public DarkDungeonInfo(DarkDungeonInfo original) 
		{ 
			DataCopy(original);
		}

		/// <summary>
		/// Casts _state to DarkDungeonState without validation, so an unknown number comes through
		/// as an unnamed enum value.
		/// </summary>
		public DarkDungeonState p_darkDungeonState
		{
			get { return (DarkDungeonState)_state; }
		}

		public void DataCopy(DarkDungeonInfo original)
		{
			_season_no = original._season_no;
			_total_time = original._total_time;
			_remain_time = original._remain_time;
			_state = original._state;
			_season_reset = original._season_reset;
		}
		/// <summary>
		/// Writes the five fields in declaration order, from _season_no to _season_reset;
		/// Deserialize reads them back in the same order.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, _season_no);
			Serialize(ref stream, _total_time);
			Serialize(ref stream, _remain_time);
			Serialize(ref stream, _state);
			Serialize(ref stream, _season_reset);
		}

		public void Deserialize(ref ByteStream stream)
		{
			_season_no = (int)Deserialize(ref stream, _season_no);
			_total_time = (int)Deserialize(ref stream, _total_time);
			_remain_time = (long)Deserialize(ref stream, _remain_time);
			_state = (int)Deserialize(ref stream, _state);
			_season_reset = (bool)Deserialize(ref stream, _season_reset);
		}
    }

	// 덱(간략 영웅 정보)
	public class MiniHeroInfo : SerializedObject
	{
		/// <summary>
		/// Compact hero entry, used in five-element arrays by the dungeon and clear-history records
		/// below.
		/// </summary>
		public ulong _id;		// 영웅 ID
		public ushort _key;		// 영웅 key
		public int _level;			// 영웅 레벨
		public ushort _reinforcement_grade;

		public MiniHeroInfo() { }
		/// <summary>
		/// Sets the three given values and leaves _reinforcement_grade at its default of 0.
		/// </summary>
		public MiniHeroInfo(ulong id, ushort key, int level)
		{
			_id = id;
			_key = key;
			_level = level;
		}
		public MiniHeroInfo(MiniHeroInfo original) 
		{ 
			DataCopy(original); 
		}

		/// <summary>
		/// Copies all four fields, including _reinforcement_grade, which the three-argument
		/// constructor does not set.
		/// </summary>
		public void DataCopy(MiniHeroInfo original)
		{
			_id = original._id;
			_key = original._key;
			_level = original._level;
			_reinforcement_grade = original._reinforcement_grade;
		}
		/// <summary>
		/// Writes _id, _key, _level and _reinforcement_grade in that order; containing records call
		/// this once per slot, so five entries sit back to back.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream,_id);
			Serialize(ref stream,_key);
			Serialize(ref stream,_level);
			Serialize(ref stream,_reinforcement_grade);
		}

		public void Deserialize(ref ByteStream stream)
		{
			_id = (ulong)Deserialize(ref stream,_id);
			_key = (ushort)Deserialize(ref stream,_key);
			_level = (int)Deserialize(ref stream,_level);
			_reinforcement_grade = (ushort)Deserialize(ref stream,_reinforcement_grade);
		}

		/// <summary>
		/// _key is a ushort and cannot go below 0, so this is true only when the key is 0, as in a
		/// newly constructed or default instance.
		/// </summary>
		public bool IsEmpty
		{
			get { return (_key <= 0);  }
		}
	}

	// dark dungeon deck 정보
	public class DarkDungeonDeckHistoryInfo : SerializedObject
	{
		public bool _is_win;
		/// <summary>
		/// Fixed at 13 chars initially; IsEmpty below reads element 0, and a new instance holds
		/// '\0' there, so it starts out empty.
		/// </summary>
		public char[] _nick_name = new char[13];
		public int _enemy_level;
		public MiniGuildInfo _guild_info = new MiniGuildInfo();
		/// <summary>
		/// The field initializer creates five null slots; both constructors fill them before
		/// anything calls methods on the entries.
		/// </summary>
		public MiniHeroInfo[] _mini_hero_info = new MiniHeroInfo[5];

		/// <summary>
		/// Each slot needs a MiniHeroInfo before Serialize or Deserialize loop over them, because
		/// those loops call methods on each element rather than assigning new ones.
		/// </summary>
		public DarkDungeonDeckHistoryInfo()
		{
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i] = new MiniHeroInfo();

		}
		/// <summary>
		/// The slots must be allocated before DataCopy runs, because DataCopy calls DataCopy on
		/// each existing entry rather than creating it; without this loop the first call would
		/// throw NullReferenceException.
		/// </summary>
		public DarkDungeonDeckHistoryInfo(DarkDungeonDeckHistoryInfo original) 
		{ 
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i] = new MiniHeroInfo();
			
			DataCopy(original);
		}

		/// <summary>
		/// Copies the scalars, fills _guild_info in place through its own DataCopy, clones the
		/// nickname array and copies each of the five heroes into the entries this instance already
		/// owns.
		/// </summary>
		public void DataCopy(DarkDungeonDeckHistoryInfo original)
		{
			_is_win = original._is_win;
			_enemy_level = original._enemy_level;
			_guild_info.DataCopy(original._guild_info);
			_nick_name = (char[])original._nick_name.Clone();

			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i].DataCopy(original._mini_hero_info[i]);
		}
		/// <summary>
		/// Wire order is _is_win, _enemy_level, the guild record, _nick_name and then five hero
		/// entries, not the declaration order; Deserialize mirrors it exactly.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, _is_win);
			Serialize(ref stream, _enemy_level);
			_guild_info.Serialize(ref stream);
			Serialize(ref stream, _nick_name);
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i].Serialize(ref stream);
		}

		
		/// <summary>
		/// Fills _guild_info and each hero entry in place, so those objects must already exist;
		/// only the flag, level and name fields are reassigned.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			_is_win = (bool)Deserialize(ref stream, _is_win);
			_enemy_level = (int)Deserialize(ref stream, _enemy_level);
			_guild_info.Deserialize(ref stream);
			_nick_name = (char[])Deserialize(ref stream,_nick_name);
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i].Deserialize(ref stream);
		}

		/// <summary>
		/// Looks only at the first character of the nickname, so a name whose first char is '\0'
		/// counts as empty whatever follows.
		/// </summary>
		public bool IsEmpty
		{
			get { return (_nick_name[0] == '\0');  }
		}
	}

	// 어둠 던전 DarkShop 보상 품목
	public class DarkDungeonShopReward : SerializedObject
	{
		/// <summary>
		/// Shop entry; price is a ushort and attach_type a byte, and the wire order matches the
		/// declaration order.
		/// </summary>
		public int seq_no;
		public ushort price;
		public byte attach_type;
		public int attach_value;
		public bool is_sold_out;

		public DarkDungeonShopReward() { }
		public DarkDungeonShopReward(DarkDungeonShopReward original) 
		{ 
			DataCopy(original); 
		}

		/// <summary>
		/// Field-by-field copy of five value-type fields, so the copy shares nothing with the
		/// original.
		/// </summary>
		public void DataCopy(DarkDungeonShopReward original)
		{
			seq_no = original.seq_no;
			price = original.price;
			attach_type = original.attach_type;
			attach_value = original.attach_value;
			is_sold_out = original.is_sold_out;
		}
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, seq_no);
			Serialize(ref stream, price);
			Serialize(ref stream, attach_type);
			Serialize(ref stream, attach_value);
			Serialize(ref stream, is_sold_out);
		}

		public void Deserialize(ref ByteStream stream)
		{
			seq_no = (int)Deserialize(ref stream, seq_no);
			price = (ushort)Deserialize(ref stream, price);
			attach_type = (byte)Deserialize(ref stream, attach_type);
			attach_value = (int)Deserialize(ref stream, attach_value);
			is_sold_out = (bool)Deserialize(ref stream, is_sold_out);
		}
	}

	public class DungeonClearHistoryInfo : SerializedObject
	{
		/// <summary>
		/// Same layout as NormalClearHistoryInfo (name, guild record, five heroes), but with
		/// non-prefixed field names and a copy constructor.
		/// </summary>
		public char[] nick_name = new char[13];		// 던전 클리어 기록을 남긴 본인의 닉네임
		public MiniGuildInfo mini_guild_info = new MiniGuildInfo();				// 던전 클리어 기록을 남긴 본인의 길드 정보
		public MiniHeroInfo[] mini_hero_info = new MiniHeroInfo[5];				// 영웅 덱 정보

		/// <summary>
		/// Gives each of the five hero slots a MiniHeroInfo, since Serialize, Deserialize and
		/// DataCopy all call methods on the existing entries.
		/// </summary>
		public DungeonClearHistoryInfo()
		{
			for (int i = 0; i < 5; ++i)
				mini_hero_info[i] = new MiniHeroInfo();
		}

		/// <summary>
		/// Allocates the hero entries before DataCopy, which copies into them instead of creating
		/// them.
		/// </summary>
		public DungeonClearHistoryInfo(DungeonClearHistoryInfo original)
		{
			for (int i = 0; i < 5; ++i)
				mini_hero_info[i] = new MiniHeroInfo();

			DataCopy(original);
		}

		/// <summary>
		/// Clones the nickname so the two records hold separate arrays; the guild record and each
		/// hero are copied through their own DataCopy into this instance's existing objects.
		/// </summary>
		public void DataCopy(DungeonClearHistoryInfo original)
		{
			nick_name = (char[])original.nick_name.Clone();
			mini_guild_info.DataCopy(original.mini_guild_info);

			for (int i = 0; i < 5; ++i)
				mini_hero_info[i].DataCopy(original.mini_hero_info[i]);
		}
		/// <summary>
		/// Order is nick_name, the guild record, then the five hero entries; the loop writes index
		/// 0 first and Deserialize reads them back in the same sequence.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, nick_name);
			mini_guild_info.Serialize(ref stream);
			for (int i = 0; i < 5; ++i)
				mini_hero_info[i].Serialize(ref stream);
		}


		/// <summary>
		/// Only nick_name is reassigned; the guild and hero entries are filled in place, so the
		/// objects created earlier stay the same references.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			nick_name = (char[])Deserialize(ref stream, nick_name);
			mini_guild_info.Deserialize(ref stream);
			for (int i = 0; i < 5; ++i)
				mini_hero_info[i].Deserialize(ref stream);
		}

		/// <summary>
		/// True when the first nickname char is '\0', which holds for a freshly constructed record.
		/// </summary>
		public bool IsEmpty
		{
			get { return (nick_name[0] == '\0'); }
		}
	}

	/// <summary>
	/// 암흑의 제단 레이드 랭킹 데이터
	/// </summary>
	public class DarkRaidRankInfo : SerializedObject
	{
		/// <summary>
		/// 순위.
		/// </summary>
		public byte rank;

		/// <summary>
		/// 레벨
		/// </summary>
		public ushort level;

		/// <summary>
		/// 이미지
		/// </summary>
		public ushort image;

		/// <summary>
		/// 닉네임
		/// </summary>
		public char[] name = new char[13];

		/// <summary>
		/// 데미지.
		/// </summary>
		public ulong damage;

		/// <summary>
		/// 길드 정보
		/// </summary>
		public MiniGuildInfo guild_info = new MiniGuildInfo();
		
		/// <summary>
		/// 암흑의 제단 보상 등급.
		/// </summary>
		public sbyte dark_raid_reward_grade;

		/// <summary>
		/// Default constructor; the field initializers already create the 13-char name and the
		/// nested guild record.
		/// </summary>
		public DarkRaidRankInfo() { }

		public DarkRaidRankInfo(DarkRaidRankInfo original)
		{
			DataCopy(original);
		}

		/// <summary>
		/// Copies the scalars, clones the name array so the copy owns its own chars, and copies
		/// guild_info through its own DataCopy into the existing instance.
		/// </summary>
		public void DataCopy(DarkRaidRankInfo original)
		{
			rank = original.rank;
			level = original.level;
			image = original.image;
			name = (char[]) original.name.Clone();
			damage = original.damage;
			guild_info.DataCopy(original.guild_info);
			dark_raid_reward_grade = original.dark_raid_reward_grade;
		}

		/// <summary>
		/// Order is rank, level, image, name, damage, the nested guild record, then
		/// dark_raid_reward_grade; the signed grade comes after the guild data, so both methods
		/// must keep it last.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, rank);
			Serialize(ref stream, level);
			Serialize(ref stream, image);
			Serialize(ref stream, name);
			Serialize(ref stream, damage);
			guild_info.Serialize(ref stream);
			Serialize(ref stream, dark_raid_reward_grade);
		}

		
		/// <summary>
		/// Reads in Serialize's order; dark_raid_reward_grade is an sbyte, so it can hold negative
		/// values, unlike the byte rank.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			rank = (byte)Deserialize(ref stream, rank);
			level = (ushort)Deserialize(ref stream, level);
			image = (ushort)Deserialize(ref stream, image);
			name = (char[])Deserialize(ref stream, name);
			damage = (ulong)Deserialize(ref stream, damage);
			guild_info.Deserialize(ref stream);
			dark_raid_reward_grade = (sbyte)Deserialize(ref stream, dark_raid_reward_grade);
		}
	}
	
	/// <summary>
	/// 현재 한정 상품들의 구매 수량 정보.
	/// </summary>
	public class TermProductionInfo : SerializedObject
	{
		/// <summary>
		/// SHOP_PRODUCT 테이블의 seq_no.
		/// </summary>
		public int product_no;
		
		/// <summary>
		/// 구매 총 수량.
		/// </summary>
		public uint buy_cnt;
		
		/// <summary>
		/// 남은 시간.
		/// </summary>
		public long remain_time;

		/// <summary>
		/// Only a reading method is defined, so this record is filled from the stream and nothing
		/// in this class writes it back; the order is product_no, buy_cnt, remain_time.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			product_no = (int)Deserialize(ref stream, product_no);
			buy_cnt = (uint)Deserialize(ref stream, buy_cnt);
			remain_time = (long)Deserialize(ref stream, remain_time);
		}
	}

	// 던전 클리어 정보
	public class NormalClearHistoryInfo : SerializedObject
	{
		/// <summary>
		/// Same structure as DungeonClearHistoryInfo, but with underscore-prefixed names and no
		/// DataCopy or copy constructor.
		/// </summary>
		public char[] _name = new char[13];		// 던전 클리어 기록을 남긴 본인의 닉네임
		public MiniGuildInfo _mini_guild_info = new MiniGuildInfo();				// 던전 클리어 기록을 남긴 본인의 길드 정보
		public MiniHeroInfo[] _mini_hero_info = new MiniHeroInfo[5];				// 영웅 덱 정보

		/// <summary>
		/// Fills the five hero slots, because Serialize and Deserialize call methods on each entry
		/// and would meet nulls otherwise.
		/// </summary>
		public NormalClearHistoryInfo() 
		{
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i] = new MiniHeroInfo();
		}

		/// <summary>
		/// Writes _name, then the guild record, then the five heroes in index order; Deserialize
		/// reads the same sequence.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, _name);
			_mini_guild_info.Serialize(ref stream);
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i].Serialize(ref stream);
		}


		public void Deserialize(ref ByteStream stream)
		{
			_name = (char[])Deserialize(ref stream, _name);
			_mini_guild_info.Deserialize(ref stream);
			for(int i = 0; i < 5; ++i)
				_mini_hero_info[i].Deserialize(ref stream);
		}

		/// <summary>
		/// Checks only _name[0]; a new instance has '\0' there, so it reports empty until a name is
		/// read.
		/// </summary>
		public bool IsEmpty
		{
			get { return (_name[0] == '\0'); }
		}
	}

	/// <summary>
	/// 전설의 영웅 상점의 슬롯 정보.
	/// </summary>
	public class LegendRandomShopHeroInfo : SerializedObject
	{
		/// <summary>
		/// 판매중인 영웅 키.
		/// </summary>
		public ushort hero_key;

		/// <summary>
		/// 판매 완료 플래그. - 1이면 판매 완료처리.
		/// </summary>
		public ushort sold_out;

		public LegendRandomShopHeroInfo()
		{
		}

		/// <summary>
		/// Copies both ushort fields; sold_out is copied as a raw number, and nothing here treats
		/// it as a flag.
		/// </summary>
		public void DataCopy(LegendRandomShopHeroInfo original)
		{
			hero_key = original.hero_key;
			sold_out = original.sold_out;
		}

		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, hero_key);
			Serialize(ref stream, sold_out);
		}

		public void Deserialize(ref ByteStream stream)
		{
			hero_key = (ushort)Deserialize(ref stream, hero_key);
			sold_out = (ushort)Deserialize(ref stream, sold_out);
		}
	}

	/// <summary>
	/// 전설의 영웅 상점 정보.
	/// </summary>
	public class LegendRandomShopInfo : SerializedObject
	{
		/// <summary>
		/// 최신화 까지 남은 시간. - sec.
		/// </summary>
		public long next_update_time;

		/// <summary>
		/// 구매 횟수.
		/// </summary>
		public ushort buy_cnt;

		/// <summary>
		/// 재고 리셋 횟수.
		/// </summary>
		public ushort reset_cnt;

		/// <summary>
		/// 영웅 리스트 정보.
		/// </summary>
		public LegendRandomShopHeroInfo[] hero_info = new LegendRandomShopHeroInfo[5];

		/// <summary>
		/// Allocates all five slot objects, because DataCopy, Serialize and Deserialize work on
		/// existing entries and never create them.
		/// </summary>
		public LegendRandomShopInfo()
		{
			for (var i = 0; i < 5; ++i)
				hero_info[i] = new LegendRandomShopHeroInfo();
		}

		/// <summary>
		/// Copies the three scalars, then copies slot by slot into this instance's own entries.
		/// </summary>
		public void DataCopy(LegendRandomShopInfo original)
		{
			next_update_time = original.next_update_time;
			buy_cnt = original.buy_cnt;
			reset_cnt = original.reset_cnt;
			
			// i counts the entries copied so far and stops the loop at this array's length. With a
			// 3-entry source, slots 0 to 2 are copied and slots 3 and 4 keep their old values;
			// with a 7-entry source, copying stops after slot 4.
			var i = 0;
			foreach (var x in original.hero_info)
			{
				if (hero_info.Length <= i)
					break;

				hero_info[i].DataCopy(x);
				i++;
			}
		}

		/// <summary>
		/// Writes the three scalars, then every slot in array order through each entry's own
		/// Serialize; the number of slots written is this array's current length.
		/// </summary>
		public void Serialize(ref ByteStream stream)
		{
			Serialize(ref stream, next_update_time);
			Serialize(ref stream, buy_cnt);
			Serialize(ref stream, reset_cnt);
			foreach(var x in hero_info)
				x.Serialize(ref stream);
		}

		/// <summary>
		/// Reads the scalars, then fills the existing slot objects in place, so as many slots are
		/// read as this array holds.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			next_update_time = (long)Deserialize(ref stream, next_update_time);
			buy_cnt = (ushort)Deserialize(ref stream, buy_cnt);
			reset_cnt = (ushort)Deserialize(ref stream, reset_cnt);
			foreach(var x in hero_info)
				x.Deserialize(ref stream);
		}

		/// <summary>
		/// 영웅 구입이 가능한지 체크.
		/// </summary>
		public bool IsPossibleBuyHero()
		{
			// 구매 횟수가 최대 구매 횟수 미만인지 체크.
			return buy_cnt < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iLegendRandomHeroBuyCount;
		}
	}

	/// <summary>
	/// 상품 구입 횟수 정보.
	/// </summary>
	public class ProductBuyCountInfo : SerializedObject
	{
		/// <summary>
		/// 시퀀스 넘버.
		/// </summary>
		public int product_no;

		/// <summary>
		/// 구입 횟수.
		/// </summary>
		public int buy_cnt;

		public ProductBuyCountInfo()
		{
		}

		/// <summary>
		/// Reads product_no then buy_cnt; as with TermProductionInfo, this class defines no
		/// Serialize.
		/// </summary>
		public void Deserialize(ref ByteStream stream)
		{
			product_no = (int)Deserialize(ref stream, product_no);
			buy_cnt = (int)Deserialize(ref stream, buy_cnt);
		}
	}
}
