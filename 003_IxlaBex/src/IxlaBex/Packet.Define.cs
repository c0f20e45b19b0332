/*
 * Defines network message records. One packet class parses a raw byte array. The rest are
 * SerializedObject records, and each one writes and reads its fields through a shared ByteStream
 * passed by ref. Composite records such as BuddyInfo, the two rank rows and GameEventInfo call
 * their nested records' Serialize and Deserialize partway through their own sequence, so a single
 * stream position runs through the whole tree. In every record the reads must follow the writes
 * field by field, because each read takes the next value from the stream. Nested objects and
 * fixed-size arrays are created in initializers or constructors, so in-place reads always have a
 * target.
 */
namespace IxlaBex
{
    /// <summary>
    /// Packet holding an account number, a result byte, two int material values, a signed reward
    /// grade and an expiry time. It only defines parsing, through ByteToPacket, and has no matching
    /// write method here.
    /// </summary>
    public class RequestDarkRaidRewardAck : PacketBase
    {
        public ulong account_no;
        public byte result;
        public int material_value;
        public int result_material_value;
        /// <summary>
        /// Declared as sbyte, so negative grades can be represented. BuddyInfo, WorldRaidRankInfo
        /// and DecPvpRankInfo carry a field of the same name and type, so a grade read here can be
        /// assigned to them without a cast.
        /// </summary>
        public sbyte dark_raid_reward_grade;
        public long dark_raid_reward_expire_time;

        public RequestDarkRaidRewardAck()
            : base()
        {
            // Assigned after base() has run, so this value replaces anything the base constructor
            // put in type, and every new instance carries this packet's type number.
            type = 12317;
        }

        /// <summary>
        /// Declared with new rather than override, so this method hides any inherited ByteToPacket
        /// instead of overriding it. A call made through a PacketBase-typed reference would not
        /// reach this method, and these six fields would stay at their defaults.
        /// </summary>
        new public void ByteToPacket(byte[] data)
        {
            // A new stream is built over the whole array on every call, so each call parses from
            // the start of data, and calling it twice re-reads the same bytes.
            ByteStream stream = new ByteStream(data);
            // Runs before the field reads, so the six fields are read from wherever the stream
            // stands after this call. Moving or removing it would shift every read below.
            Deserialize(ref stream);
            // The current field value is passed in and the returned value is cast back to the
            // field's type. The reads go in declaration order, so the bytes must hold account_no,
            // result, material_value, result_material_value, the grade and the expiry time in
            // exactly that sequence.
            account_no = (ulong)Deserialize(ref stream, this.account_no);
            result = (byte)Deserialize(ref stream, this.result);
            material_value = (int)Deserialize(ref stream, this.material_value);
            result_material_value = (int)Deserialize(ref stream, this.result_material_value);
            dark_raid_reward_grade = (sbyte)Deserialize(ref stream, this.dark_raid_reward_grade);
            dark_raid_reward_expire_time = (long)Deserialize(ref stream, this.dark_raid_reward_expire_time);
        }
    }

    /// <summary>
    /// Full hero record. Serialize, Deserialize and DataCopy each cover every field. Serialize and
    /// Deserialize use the same order, with the dark dungeon and dark raid fields placed after
    /// vitality.
    /// </summary>
    public class HeroInfo : SerializedObject
    {
        public ulong id;
        public short key;
        public short level;
        public int exp;
        /// <summary>
        /// Three slots, like unequipcnt. Deserialize assigns the returned array back to this field,
        /// so after a read the reference may not be the array created here.
        /// </summary>
        public short[] item = new short[3];
        public short[] unequipcnt = new short[3];
        public byte state;
        public long time;
        public ushort reinforcement;
    	public byte transcend;
        public byte item_tap;
        /// <summary>
        /// Three int keys. The array goes through a single Serialize or Deserialize call, like item
        /// and unequipcnt.
        /// </summary>
        public int[] awakening_skill_key = new int[3];
        public bool hero_lock;
        public ushort vitality;

        /// <summary>
        /// These four fields sit between vitality and dark_raid_attend_cnt in both methods. Any new
        /// field has to go at the same position in Serialize and Deserialize, or every later read
        /// is misaligned.
        /// </summary>
        public bool dark_dungeon_attend;
        public bool dark_dungeon_hero_dead;
        public byte dark_dungeon_resurrect_cnt;
        public byte dark_dungeon_recovery_cnt;
        
        public int dark_raid_attend_cnt;
		
        public HeroInfo() : base()
        {

        }
        /// <summary>
        /// Writes all fields in declaration order, one call per field; each array is passed whole
        /// to a single call.
        /// </summary>
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, this.id);
            Serialize(ref stream, this.key);
            Serialize(ref stream, this.level);
            Serialize(ref stream, this.exp);
            Serialize(ref stream, this.item);
            Serialize(ref stream, this.unequipcnt);
            Serialize(ref stream, this.state);
            Serialize(ref stream, this.time);
            Serialize(ref stream, this.reinforcement);
            Serialize(ref stream, this.transcend);
            Serialize(ref stream, this.item_tap);
            Serialize(ref stream, this.awakening_skill_key);
            Serialize(ref stream, this.hero_lock);
            Serialize(ref stream, this.vitality);

            Serialize(ref stream, this.dark_dungeon_attend);
            Serialize(ref stream, this.dark_dungeon_hero_dead);
            Serialize(ref stream, this.dark_dungeon_resurrect_cnt);
            Serialize(ref stream, this.dark_dungeon_recovery_cnt);
            
            // The field is passed without this., but it names the same member, so its position in
            // the sequence is unaffected.
            Serialize(ref stream, dark_raid_attend_cnt);
        }
        /// <summary>
        /// Mirror of Serialize. It reads the same fields in the same order and reassigns each one
        /// from the cast result. If a field is added to one method and not the other, every later
        /// value for this hero, and for any record read after it from the same stream, shifts.
        /// </summary>
        public void Deserialize(ref ByteStream stream)
        {
            this.id = (ulong)Deserialize(ref stream, this.id);
            this.key = (short)Deserialize(ref stream, this.key);
            this.level = (short)Deserialize(ref stream, this.level);
            this.exp = (int)Deserialize(ref stream, this.exp);
            // The array fields are reassigned from the result rather than filled in place. Code
            // that kept a reference to the previous item array should not assume that array holds
            // the new values.
            this.item = (short[])Deserialize(ref stream, this.item);
            this.unequipcnt = (short[])Deserialize(ref stream, this.unequipcnt);
            this.state = (byte)Deserialize(ref stream, this.state);
            this.time = (long)Deserialize(ref stream, this.time);
            this.reinforcement = (ushort)Deserialize(ref stream, this.reinforcement);
            this.transcend = (byte)Deserialize(ref stream, this.transcend);
            this.item_tap = (byte)Deserialize(ref stream, this.item_tap);
            this.awakening_skill_key = (int[])Deserialize(ref stream, this.awakening_skill_key);
            this.hero_lock = (bool)Deserialize(ref stream, this.hero_lock);
            this.vitality = (ushort)Deserialize(ref stream, this.vitality);

            this.dark_dungeon_attend = (bool)Deserialize(ref stream, this.dark_dungeon_attend);
            this.dark_dungeon_hero_dead = (bool)Deserialize(ref stream, this.dark_dungeon_hero_dead);
            this.dark_dungeon_resurrect_cnt = (byte)Deserialize(ref stream, this.dark_dungeon_resurrect_cnt);
            this.dark_dungeon_recovery_cnt = (byte)Deserialize(ref stream, this.dark_dungeon_recovery_cnt);
            
            this.dark_raid_attend_cnt = (int)Deserialize(ref stream, dark_raid_attend_cnt);
        }

        /// <summary>
        /// Copies every field from original. Scalars are copied by value and the three arrays are
        /// cloned, so a later change to one hero's item, unequipcnt or awakening_skill_key does not
        /// reach the other. A null original, or a null array inside it, throws
        /// NullReferenceException.
        /// </summary>
        public void DataCopy(HeroInfo original)
        {
            id = original.id;
            key = original.key;
            level = original.level;
            exp = original.exp;
            // Clone returns object, hence the cast. Because the elements are value types, this
            // shallow clone is already a fully separate array.
            item = (short[])original.item.Clone();
            unequipcnt = (short[])original.unequipcnt.Clone();
            state = original.state;
            time = original.time;
            reinforcement = original.reinforcement;
            transcend = original.transcend;
            item_tap = original.item_tap;
            awakening_skill_key = (int[])original.awakening_skill_key.Clone();
            hero_lock = original.hero_lock;
            vitality = original.vitality;
            dark_dungeon_attend = original.dark_dungeon_attend;
            dark_dungeon_hero_dead = original.dark_dungeon_hero_dead;
            dark_dungeon_resurrect_cnt = original.dark_dungeon_resurrect_cnt;
            dark_dungeon_recovery_cnt = original.dark_dungeon_recovery_cnt;
            dark_raid_attend_cnt = original.dark_raid_attend_cnt;
        }
    }
    /// <summary>
    /// Item record of six scalar fields, written and read in the same order. Unlike HeroInfo, it
    /// defines no DataCopy.
    /// </summary>
    public class ItemInfo : SerializedObject
    {
        public ulong id;
        public short key;
        public byte position;
        public uint remain_sec;
        public ushort state;
        /// <summary>
        /// A single ushort here, whereas HeroInfo's field of the same name is a three-element short
        /// array. The two cannot be assigned to each other directly.
        /// </summary>
        public ushort unequipcnt;

        public ItemInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, id);
            Serialize(ref stream, key);
            Serialize(ref stream, position);
            Serialize(ref stream, remain_sec);
            Serialize(ref stream, state);
            Serialize(ref stream, unequipcnt);
        }
        public void Deserialize(ref ByteStream stream)
        {
            id = (ulong)Deserialize(ref stream, id);
            key = (short)Deserialize(ref stream, key);
            position = (byte)Deserialize(ref stream, position);
            remain_sec = (uint)Deserialize(ref stream, remain_sec);
            state = (ushort)Deserialize(ref stream, state);
            unequipcnt = (ushort)Deserialize(ref stream, unequipcnt);
        }
    }
    /// <summary>
    /// Short guild summary. BuddyInfo, WorldRaidRankInfo and DecPvpRankInfo embed it, and they call
    /// its Serialize and Deserialize at a fixed point in their own sequences.
    /// </summary>
    public class MiniGuildInfo : SerializedObject
    {
        public long guild_no = 0;
        /// <summary>
        /// Fixed 25-char buffer. DataCopy clones it, and Deserialize replaces it with the returned
        /// array.
        /// </summary>
        public char[] guild_name = new char[25];
        public int guild_ranking = 0;

        public MiniGuildInfo() : base()
        {

        }

        /// <summary>
        /// Copies the number and the ranking and clones the name buffer, so editing one copy's
        /// guild_name leaves the other unchanged.
        /// </summary>
        public void DataCopy(MiniGuildInfo original)
        {
            guild_no = original.guild_no;
            guild_name = (char[])original.guild_name.Clone();
            guild_ranking = original.guild_ranking;
        }

        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, this.guild_no);
            Serialize(ref stream, this.guild_name);
            Serialize(ref stream, this.guild_ranking);
        }

        /// <summary>
        /// Reads in the same order as Serialize: number, then name, then ranking.
        /// </summary>
        public void Deserialize(ref ByteStream stream)
        {
            this.guild_no = (long)Deserialize(ref stream, this.guild_no);
            this.guild_name = (char[])Deserialize(ref stream, this.guild_name);
            this.guild_ranking = (int)Deserialize(ref stream, this.guild_ranking);
        }
    }
    /// <summary>
    /// Friend-list entry made of a 13-char name, account and publisher numbers, level, image, three
    /// byte flags, last logout time, a nested guild summary and a reward grade.
    /// </summary>
    public class BuddyInfo : SerializedObject
    {
        /// <summary>
        /// Same 13-char size as the name buffers in GuestBookInfo, PresentInfo, WorldRaidRankInfo
        /// and DecPvpRankInfo.
        /// </summary>
        public char[] name = new char[13];
        public ulong account_no;
        public long publisher_no;
        
        public ushort level;
        public ushort image;
        
        public byte is_login;
        public byte can_get_honor;
        public byte can_help;

        public long last_logout_time;

        /// <summary>
        /// Created by the initializer because Serialize and Deserialize both call straight into it.
        /// If it were set to null, both methods would throw.
        /// </summary>
        public MiniGuildInfo guild_info = new MiniGuildInfo();

        public sbyte dark_raid_reward_grade;

        public BuddyInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, this.name);
            Serialize(ref stream, this.account_no);
            Serialize(ref stream, this.publisher_no);
            Serialize(ref stream, this.level);
            Serialize(ref stream, this.image);
            Serialize(ref stream, this.is_login);
            Serialize(ref stream, this.can_get_honor);
            Serialize(ref stream, this.can_help);
            Serialize(ref stream, this.last_logout_time);
            // The nested guild record is written between last_logout_time and
            // dark_raid_reward_grade, so the reader has to consume it at exactly this point.
            guild_info.Serialize(ref stream);
            
            Serialize(ref stream, dark_raid_reward_grade);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.name = (char[])Deserialize(ref stream, this.name);
            this.account_no = (ulong)Deserialize(ref stream, account_no);
            this.publisher_no = (long)Deserialize(ref stream, this.publisher_no);
            this.level = (ushort)Deserialize(ref stream, this.level);
            this.image = (ushort)Deserialize(ref stream, this.image);
            this.is_login = (byte)Deserialize(ref stream, this.is_login);
            this.can_get_honor = (byte)Deserialize(ref stream, this.can_get_honor);
            this.can_help = (byte)Deserialize(ref stream, this.can_help);
            this.last_logout_time = (long)Deserialize(ref stream, this.last_logout_time);
            // Fills the existing guild_info in place rather than replacing it, unlike the name
            // array above, which is reassigned.
            guild_info.Deserialize(ref stream);
            
            this.dark_raid_reward_grade = (sbyte)Deserialize(ref stream, this.dark_raid_reward_grade);
        }
    }
    /// <summary>
    /// Guest book entry with an id, a 13-char guest name, the guest's level and image, a 65-char
    /// message, a time and a secret byte, written and read in that order.
    /// </summary>
    public class GuestBookInfo : SerializedObject
    {
        public ulong id;
        public char[] guest_name = new char[13];
        public ushort guest_level;
        public ushort guest_image;
        /// <summary>
        /// 65 chars, the same size as PresentInfo's message buffer.
        /// </summary>
        public char[] message = new char[65];
        public long time;
        public byte secret;
        
        public GuestBookInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, id);
            Serialize(ref stream, guest_name);
            Serialize(ref stream, guest_level);
            Serialize(ref stream, guest_image);
            Serialize(ref stream, message);
            Serialize(ref stream, time);
            Serialize(ref stream, secret);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.id = (ulong)Deserialize(ref stream, id);
            this.guest_name = (char[])Deserialize(ref stream, guest_name);
            this.guest_level = (ushort)Deserialize(ref stream, guest_level);
            this.guest_image = (ushort)Deserialize(ref stream, guest_image);
            this.message = (char[])Deserialize(ref stream, message);
            this.time = (long)Deserialize(ref stream, time);
            this.secret = (byte)Deserialize(ref stream, secret);
        }
    }
    /// <summary>
    /// Present record: id, 13-char sender name, 65-char message, an attachment given as a type byte
    /// and an int value, and creation and expiry times.
    /// </summary>
    public class PresentInfo : SerializedObject
    {
        public ulong id;
        public char[] sender_name = new char[13];
        public char[] message = new char[65];
        public byte attatch_type;
        public int attatch_value;
        public long create_time;
        public long expire_time;
        
        public PresentInfo() : base()
        {

        }
        /// <summary>
        /// Write order here is the order Deserialize reads: id, sender_name, message, attatch_type,
        /// attatch_value, create_time, expire_time.
        /// </summary>
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, id);
            Serialize(ref stream, sender_name);
            Serialize(ref stream, message);
            Serialize(ref stream, attatch_type);
            Serialize(ref stream, attatch_value);
            Serialize(ref stream, create_time);
            Serialize(ref stream, expire_time);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.id = (ulong)Deserialize(ref stream, id);
            this.sender_name = (char[])Deserialize(ref stream, sender_name);
            this.message = (char[])Deserialize(ref stream, message);
            this.attatch_type = (byte)Deserialize(ref stream, attatch_type);
            this.attatch_value = (int)Deserialize(ref stream, attatch_value);
            this.create_time = (long)Deserialize(ref stream, create_time);
            this.expire_time = (long)Deserialize(ref stream, expire_time);
        }
    }
    /// <summary>
    /// Achievement entry: a ushort key, a uint progress value, a completion time and a bool for the
    /// reward, written and read in that order.
    /// </summary>
    public class AchievementInfo : SerializedObject
    {
        public ushort key;
        public uint value;
        public long complete_time;
        public bool complete_reward;
        
        public AchievementInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, key);
            Serialize(ref stream, value);
            Serialize(ref stream, complete_time);
            Serialize(ref stream, complete_reward);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.key = (ushort)Deserialize(ref stream, key);
            this.value = (uint)Deserialize(ref stream, value);
            this.complete_time = (long)Deserialize(ref stream, complete_time);
            this.complete_reward = (bool)Deserialize(ref stream, complete_reward);
        }

    }
    /// <summary>
    /// Raid ranking row. rank is a byte, so it holds 0 to 255. damage is a ulong. The nested guild
    /// record sits between damage and the reward grade in both methods.
    /// </summary>
    public class WorldRaidRankInfo : SerializedObject
    {
        public byte rank;
        public ushort level;
        public ushort image;
        public char[] name = new char[13];
        public ulong damage;
        public MiniGuildInfo guild_info = new MiniGuildInfo();

        public sbyte dark_raid_reward_grade;

        public WorldRaidRankInfo()
            : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, rank);
            Serialize(ref stream, level);
            Serialize(ref stream, image);
            Serialize(ref stream, name);
            Serialize(ref stream, damage);
            // Written at this point, so Deserialize reads guild_info right after damage, filling
            // the existing object.
            guild_info.Serialize(ref stream);

            Serialize(ref stream, dark_raid_reward_grade);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.rank = (byte)Deserialize(ref stream, rank);
            this.level = (ushort)Deserialize(ref stream, level);
            this.image = (ushort)Deserialize(ref stream, image);
            this.name = (char[])Deserialize(ref stream, name);
            this.damage = (ulong)Deserialize(ref stream, damage);
            guild_info.Deserialize(ref stream);

            this.dark_raid_reward_grade = (sbyte)Deserialize(ref stream, this.dark_raid_reward_grade);
        }
    }
    /// <summary>
    /// Same shape as WorldRaidRankInfo, with two differences: a uint arena_rank follows the byte
    /// rank, and a uint rating takes the place of the ulong damage. Because of this, the two rows
    /// have different layouts on the stream.
    /// </summary>
    public class DecPvpRankInfo : SerializedObject
    {
        public byte rank;
        public uint arena_rank;
        public ushort level;
        public ushort image;
        public char[] name = new char[13];
        public uint rating;
        public MiniGuildInfo guild_info = new MiniGuildInfo();
        
        public sbyte dark_raid_reward_grade;
        public DecPvpRankInfo()
            : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, rank);
            Serialize(ref stream, arena_rank);
            Serialize(ref stream, level);
            Serialize(ref stream, image);
            Serialize(ref stream, name);
            Serialize(ref stream, rating);
            // The nested guild record again sits right before the trailing reward grade, matching
            // the read in Deserialize.
            guild_info.Serialize(ref stream);

            Serialize(ref stream, dark_raid_reward_grade);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.rank = (byte)Deserialize(ref stream, rank);
            this.arena_rank = (uint)Deserialize(ref stream, arena_rank);
            this.level = (ushort)Deserialize(ref stream, level);
            this.image = (ushort)Deserialize(ref stream, image);
            this.name = (char[])Deserialize(ref stream, name);
            this.rating = (uint)Deserialize(ref stream, rating);
            guild_info.Deserialize(ref stream);
            
            this.dark_raid_reward_grade = (sbyte)Deserialize(ref stream, this.dark_raid_reward_grade);
        }
    }
    /// <summary>
    /// Pair of a type byte and an int value. GameEventSet uses it for both its conditions and its
    /// rewards.
    /// </summary>
    public class GameEventTerm : SerializedObject
    {
        public byte type;
        public int value;

        public GameEventTerm() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, type);
            Serialize(ref stream, value);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.type = (byte)Deserialize(ref stream, type);
            this.value = (int)Deserialize(ref stream, value);
        }
    }
    /// <summary>
    /// One set inside a game event: a category byte, then a condition count with three condition
    /// slots, then a reward count with five reward slots.
    /// </summary>
    public class GameEventSet : SerializedObject
    {
        public byte category;

        /// <summary>
        /// The count travels next to the array but does not limit how many terms are written or
        /// read.
        /// </summary>
        public byte condition_count;
        public GameEventTerm[] conditions = new GameEventTerm[3];

        public byte reward_count;
        public GameEventTerm[] rewards = new GameEventTerm[5];

        /// <summary>
        /// Fills every slot with a fresh term, because both Serialize and Deserialize call methods
        /// on each element and would throw on a null slot.
        /// </summary>
        public GameEventSet() : base()
        {
            for (int i = 0; i < conditions.Length; ++i)
            {
                conditions[i] = new GameEventTerm();
            }
            for (int i = 0; i < rewards.Length; ++i)
            {
                rewards[i] = new GameEventTerm();
            }
        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, category);

            Serialize(ref stream, condition_count);
            // Always writes all three conditions, whatever condition_count says. With
            // condition_count 1, the stream still gets three terms, so the set's layout never
            // varies. The literal 3 has to match the array size created above.
            for (int i = 0; i < 3; i++)
                conditions[i].Serialize(ref stream);

            Serialize(ref stream, reward_count);
            // Likewise always five rewards. For example, reward_count 2 still writes rewards[0]
            // through rewards[4].
            for (int i = 0; i < 5; i++)
                rewards[i].Serialize(ref stream);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.category = (byte)Deserialize(ref stream, category);

            this.condition_count = (byte)Deserialize(ref stream, condition_count);
            // Reads into the existing term objects in place, which is why the constructor creates
            // them first.
            for (int i = 0; i < 3; i++)
                conditions[i].Deserialize(ref stream);

            this.reward_count = (byte)Deserialize(ref stream, reward_count);
            for (int i = 0; i < 5; i++)
                rewards[i].Deserialize(ref stream);
        }
    }
    /// <summary>
    /// Game event schedule: an id, a loop type and value, a begin and end period, activation and
    /// deactivation hour and minute bytes, then up to five event sets behind a count.
    /// </summary>
    public class GameEventInfo : SerializedObject
    {
        public int no = 0;
        public byte loop_type;
        public short loop_value;
        public long period_begin_time;
        public long period_end_time;
        public byte activating_hour;
        public byte activating_minute;
        public byte deactivating_hour;
        public byte deactivating_minute;
        public byte event_set_count = 0;
        /// <summary>
        /// Five sets, each holding 3 conditions and 5 rewards, so every GameEventInfo carries 5 × 8
        /// = 40 GameEventTerm objects on the stream regardless of event_set_count.
        /// </summary>
        public GameEventSet[] event_sets = new GameEventSet[5];

        /// <summary>
        /// Creates all five sets up front, and each set's own constructor creates its eight terms,
        /// so the whole tree exists before any read.
        /// </summary>
        public GameEventInfo() : base()
        {
            for (int i = 0; i < event_sets.Length; ++i)
            {
                event_sets[i] = new GameEventSet();
            }
        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, no);
            Serialize(ref stream, loop_type);
            Serialize(ref stream, loop_value);
            Serialize(ref stream, period_begin_time);
            Serialize(ref stream, period_end_time);
            Serialize(ref stream, activating_hour);
            Serialize(ref stream, activating_minute);
            Serialize(ref stream, deactivating_hour);
            Serialize(ref stream, deactivating_minute);

            Serialize(ref stream, event_set_count);
            // Writes all five sets even when event_set_count is smaller. The literal 5 has to
            // match the array size.
            for (int i = 0; i < 5; i++)
                event_sets[i].Serialize(ref stream);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.no = (int)Deserialize(ref stream, no);
            this.loop_type = (byte)Deserialize(ref stream, loop_type);
            this.loop_value = (short)Deserialize(ref stream, loop_value);
            this.period_begin_time = (long)Deserialize(ref stream, period_begin_time);
            this.period_end_time = (long)Deserialize(ref stream, period_end_time);
            this.activating_hour = (byte)Deserialize(ref stream, activating_hour);
            this.activating_minute = (byte)Deserialize(ref stream, activating_minute);
            this.deactivating_hour = (byte)Deserialize(ref stream, deactivating_hour);
            this.deactivating_minute = (byte)Deserialize(ref stream, deactivating_minute);

            this.event_set_count = (byte)Deserialize(ref stream, event_set_count);
            // Reads all five sets in place, mirroring Serialize.
            for (int i = 0; i < 5; i++)
                event_sets[i].Deserialize(ref stream);
        }
    }
    /// <summary>
    /// Purchase entry with a ulong date, whereas the other records in this file keep times as long,
    /// and an int carat amount.
    /// </summary>
    public class PurchaseInfo : SerializedObject
    {
        public ulong date;
        public int carat;

        public PurchaseInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, date);
            Serialize(ref stream, carat);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.date = (ulong)Deserialize(ref stream, date);
            this.carat = (int)Deserialize(ref stream, carat);
        }
    }
    /// <summary>
    /// Attendance entry made of a type byte and a uint value, written and read in that order.
    /// </summary>
    public class CheckAttendanceData : SerializedObject
    {
        public byte attendance_type;
        public uint attendance_value;

        public CheckAttendanceData() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, attendance_type);
            Serialize(ref stream, attendance_value);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.attendance_type = (byte)Deserialize(ref stream, attendance_type);
            this.attendance_value = (uint)Deserialize(ref stream, attendance_value);
        }
    }
    /// <summary>
    /// Event dungeon entry: season number, dungeon number, planet number and finish time, written
    /// and read in that order.
    /// </summary>
    public class EventDungeonInfo : SerializedObject
    {
        public long season_no;
        public byte dungeon_no;
        public short planet_no;
        public long finish_time;

        public EventDungeonInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, season_no);
            Serialize(ref stream, dungeon_no);
            Serialize(ref stream, planet_no);
            Serialize(ref stream, finish_time);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.season_no = (long)Deserialize(ref stream, season_no);
            this.dungeon_no = (byte)Deserialize(ref stream, dungeon_no);
            this.planet_no = (short)Deserialize(ref stream, planet_no);
            this.finish_time = (long)Deserialize(ref stream, finish_time);
        }
    }
    /// <summary>
    /// Per-planet completion count. planet_no has the same short type as in EventDungeonInfo, so
    /// values can be compared without a cast.
    /// </summary>
    public class CompleteEventDungeonCount : SerializedObject
    {
        public short planet_no;
        public short complete_count;

        public CompleteEventDungeonCount() : base()
        {

        }

        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, planet_no);
            Serialize(ref stream, complete_count);
        }

        public void Deserialize(ref ByteStream stream)
        {
            this.planet_no = (short)Deserialize(ref stream, planet_no);
            this.complete_count = (short)Deserialize(ref stream, complete_count);
        }
    }
    /// <summary>
    /// Shares id, key, level, exp and reinforcement with HeroInfo, with the same types, and adds a
    /// reason byte. Its own field order differs from HeroInfo's, so the two records cannot be read
    /// in place of each other.
    /// </summary>
    public class AddHeroInfo : SerializedObject
    {
        public ulong id;
        public short key;
        public short level;
        public int exp;
        public ushort reinforcement;
        public byte reason;

        public AddHeroInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, id);
            Serialize(ref stream, key);
            Serialize(ref stream, level);
            Serialize(ref stream, exp);
            Serialize(ref stream, reinforcement);
            Serialize(ref stream, reason);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.id = (ulong)Deserialize(ref stream, id);
            this.key = (short)Deserialize(ref stream, key);
            this.level = (short)Deserialize(ref stream, level);
            this.exp = (int)Deserialize(ref stream, exp);
            this.reinforcement = (ushort)Deserialize(ref stream, reinforcement);
            this.reason = (byte)Deserialize(ref stream, reason);
        }
    }
    /// <summary>
    /// hero_no is a ulong like HeroInfo.id. level and exp use the same short and int types as
    /// HeroInfo, so the values can be assigned across without casts. The master byte is written
    /// last and read last.
    /// </summary>
    public class UpdateHeroLevelExpInfo : SerializedObject
    {
        public ulong hero_no;
        public short level;
        public int exp;
        public byte master;

        public UpdateHeroLevelExpInfo() : base()
        {

        }
        public void Serialize(ref ByteStream stream)
        {
            Serialize(ref stream, hero_no);
            Serialize(ref stream, level);
            Serialize(ref stream, exp);
            Serialize(ref stream, master);
        }
        public void Deserialize(ref ByteStream stream)
        {
            this.hero_no = (ulong)Deserialize(ref stream, hero_no);
            this.level = (short)Deserialize(ref stream, level);
            this.exp = (int)Deserialize(ref stream, exp);
            this.master = (byte)Deserialize(ref stream, master);
        }
    }
}
