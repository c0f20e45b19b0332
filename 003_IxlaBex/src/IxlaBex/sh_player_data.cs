/*
 * Defines message classes for player-state traffic, carrying energy, stamina, tutorial,
 * achievement, arena rank, carat, attendance, weekly, feature-flag and stage fields. Each class
 * sets its numeric type in the constructor. Request classes turn their fields into bytes through
 * PacketToByte, and reply classes fill their public fields from bytes through ByteToPacket. Both
 * directions open a ByteStream, make the one-argument Serialize or Deserialize call first, then
 * handle tmp1 (and tmp2 for requests) before the payload fields. The call order is the byte
 * layout, so moving, adding or dropping one call shifts every value after it.
 */
namespace IxlaBex
{
    /// <summary>
    /// Reply holding current energy and stamina plus the two update-second counters, read after
    /// tmp1 in that order.
    /// </summary>
    public class GetLatestEnergyStaminaAck : PacketBase
    {
        public GetLatestEnergyStaminaAck()
        {
            // The type code is the only thing the constructor sets. Codes in this file mostly run
            // consecutively from 10221, with each request usually one below its reply.
            type = 10221;
        }

        public void ByteToPacket(byte[] data)
        {
            // Wraps the received buffer. The same stream is passed by ref to every read below, so
            // each call picks up where the previous one stopped.
            ByteStream bst = new ByteStream(data);
            // This one-argument call runs before any field is read. Dropping it or moving it after
            // tmp1 would misalign every field that follows.
            Deserialize(ref bst);
            // The field's current value is passed in, and the result is cast back to the field's
            // own type. Changing a field's declared type therefore means changing its cast in
            // step.
            tmp1 = (long)Deserialize(ref bst, tmp1);
            // The (object) cast boxes the short before the call, so this binds to an overload that
            // accepts object, not one taking short.
            energy = (short)Deserialize(ref bst, (object)energy);
            stamina = (short)Deserialize(ref bst, (object)stamina);
            next_energy_update_second = (short)Deserialize(ref bst, (object)next_energy_update_second);
            next_stamina_update_second = (short)Deserialize(ref bst, (object)next_stamina_update_second);
        }

        /// <summary>
        /// Signed here and in the other early classes, while most classes further down declare tmp1
        /// as ulong. Each class's cast follows its own declaration.
        /// </summary>
        public long tmp1;

        public short energy;

        public short stamina;

        public short next_energy_update_second;

        public short next_stamina_update_second;
    }

    /// <summary>
    /// Same layout as GetLatestEnergyStaminaAck except for a result byte between tmp1 and energy,
    /// which is why the two classes parse separately.
    /// </summary>
    public class NotEnoughEnergyStaminaAck : PacketBase
    {
        public NotEnoughEnergyStaminaAck()
        {
            type = 10222;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            // result is read second. Reading it after the counters would put its byte into energy
            // and shift stamina and both timers by one field.
            result = (byte)Deserialize(ref bst, (object)result);
            energy = (short)Deserialize(ref bst, (object)energy);
            stamina = (short)Deserialize(ref bst, (object)stamina);
            next_energy_update_second = (short)Deserialize(ref bst, (object)next_energy_update_second);
            next_stamina_update_second = (short)Deserialize(ref bst, (object)next_stamina_update_second);
        }

        public long tmp1;

        public byte result;

        public short energy;

        public short stamina;

        public short next_energy_update_second;

        public short next_stamina_update_second;
    }

    /// <summary>
    /// Energy-only counterpart of the stamina reply, with an extra int read after the energy timer.
    /// </summary>
    public class ConsumeEnergyAck : PacketBase
    {
        public ConsumeEnergyAck()
        {
            type = 10223;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            energy = (short)Deserialize(ref bst, (object)energy);
            next_energy_update_second = (short)Deserialize(ref bst, (object)next_energy_update_second);
            // time_attack_point is the last value, so it is read after both energy fields.
            time_attack_point = (int)Deserialize(ref bst, (object)time_attack_point);
        }

        public long tmp1;

        public short energy;

        public short next_energy_update_second;

        public int time_attack_point;
    }

    /// <summary>
    /// Stamina-only counterpart of ConsumeEnergyAck, ending with the stamina timer and no trailing
    /// extra field.
    /// </summary>
    public class ConsumeStaminaAck : PacketBase
    {
        public ConsumeStaminaAck()
        {
            type = 10224;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            stamina = (short)Deserialize(ref bst, (object)stamina);
            next_stamina_update_second = (short)Deserialize(ref bst, (object)next_stamina_update_second);
        }

        public long tmp1;

        public short stamina;

        public short next_stamina_update_second;
    }

    /// <summary>
    /// Outgoing request. Its bytes are the base part, tmp1, tmp2 and then tutorial_key.
    /// </summary>
    public class CompleteTutorialReq : PacketBase
    {
        public CompleteTutorialReq()
        {
            type = 10225;
        }

        /// <summary>
        /// Builds the bytes from the fields as they are at call time, so tutorial_key must be set
        /// before calling. Each call starts a new ByteStream.
        /// </summary>
        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            // Declared short here while CompleteTutorialAck reads it as ushort. Both are 16-bit,
            // so values from 0 to 32767 mean the same number on either side.
            Serialize(ref bst, tutorial_key);
            // Returns the stream's Data after all four writes have been made.
            return bst.Data;
        }

        public long tmp1;

        public short tmp2;

        public short tutorial_key;
    }

    public class CompleteTutorialAck : PacketBase
    {
        public CompleteTutorialAck()
        {
            type = 10226;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            // The result byte comes before tutorial_key, so a reply echoing the key is read in
            // this order.
            result = (byte)Deserialize(ref bst, (object)result);
            tutorial_key = (ushort)Deserialize(ref bst, (object)tutorial_key);
        }

        public long tmp1;

        public byte result;

        public ushort tutorial_key;
    }

    /// <summary>
    /// Reply carrying a single byte array after tmp1.
    /// </summary>
    public class CollectionInfoAck : PacketBase
    {
        public CollectionInfoAck()
        {
            type = 10227;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            // The preallocated 1024-element array is handed to Deserialize, and whatever comes
            // back replaces the field. After parsing, collection may refer to a different array
            // than the one created with the object.
            collection = (byte[])Deserialize(ref bst, collection);
        }

        public long tmp1;

        /// <summary>
        /// Starts as 1024 zero bytes and holds only those until ByteToPacket runs.
        /// </summary>
        public byte[] collection = new byte[1024];
    }

    /// <summary>
    /// Request with no payload: only the base part, tmp1 and tmp2 are written.
    /// </summary>
    public class GetPlayerAchievementReq : PacketBase
    {
        public GetPlayerAchievementReq()
        {
            type = 10228;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public long tmp1;

        public short tmp2;
    }

    /// <summary>
    /// Reply carrying a fixed block of 31 AchievementInfo entries, followed by count and sequence
    /// bytes.
    /// </summary>
    public class GetPlayerAchievementAck : PacketBase
    {
        public GetPlayerAchievementAck()
        {
            type = 10229;
            // Creates all 31 entries up front because ByteToPacket calls Deserialize on existing
            // elements instead of creating them. Replacing the array with a new, empty one would
            // make that loop throw NullReferenceException.
            for (int i = 0; i < 31; i++)
            {
                achievement_data[i] = new AchievementInfo();
            }
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            // Always reads exactly 31 entries, whatever count later says, so the entry block is
            // fixed in size regardless of how many entries count reports.
            for (int i = 0; i < 31; i++)
            {
                // Each entry reads its own fields from the shared stream, so the next entry starts
                // right where this one ended.
                achievement_data[i].Deserialize(ref bst);
            }
            // count is read only after the whole block. The loop does not use it, and it does not
            // limit how many entries were read.
            count = (byte)Deserialize(ref bst, count);
            // sequence is the final byte and is not used inside this method.
            sequence = (byte)Deserialize(ref bst, sequence);
        }

        public long tmp1;

        /// <summary>
        /// The length 31 must match both loops above. A shorter array would throw
        /// IndexOutOfRangeException in the constructor.
        /// </summary>
        public AchievementInfo[] achievement_data = new AchievementInfo[31];

        public byte count;

        public byte sequence;
    }

    public class CompleteAchievementAck : PacketBase
    {
        public CompleteAchievementAck()
        {
            type = 10230;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            // key is followed by a 64-bit complete_time. Both are cast to the field types declared
            // below.
            key = (ushort)Deserialize(ref bst, (object)key);
            complete_time = (long)Deserialize(ref bst, (object)complete_time);
        }

        public long tmp1;

        public ushort key;

        public long complete_time;
    }

    /// <summary>
    /// Request carrying a fixed-size char buffer after tmp1 and tmp2.
    /// </summary>
    public class SetPlayerMessageReq : PacketBase
    {
        public SetPlayerMessageReq()
        {
            type = 10231;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            // The whole msg array is passed to Serialize, including any '\0' elements after the
            // text.
            Serialize(ref bst, msg);
            return bst.Data;
        }

        public long tmp1;

        public short tmp2;

        /// <summary>
        /// Allocated with 33 elements, so any elements the caller does not fill stay '\0' from
        /// allocation.
        /// </summary>
        public char[] msg = new char[33];
    }

    /// <summary>
    /// Reply with only a result byte after tmp1.
    /// </summary>
    public class SetPlayerMessageAck : PacketBase
    {
        public SetPlayerMessageAck()
        {
            type = 10232;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            result = (byte)Deserialize(ref bst, (object)result);
        }

        public long tmp1;

        public byte result;
    }

    /// <summary>
    /// From here on, tmp1 and tmp2 are declared ulong and ushort instead of long and short. Values
    /// written in these requests follow the unsigned types.
    /// </summary>
    public class SetRepresentativeHeroReq : PacketBase
    {
        public SetRepresentativeHeroReq()
        {
            type = 10233;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            // hero_no is written last, after the two leading values.
            Serialize(ref bst, hero_no);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;

        public ulong hero_no;
    }

    /// <summary>
    /// Reply that echoes hero_no after the result byte.
    /// </summary>
    public class SetRepresentativeHeroAck : PacketBase
    {
        public SetRepresentativeHeroAck()
        {
            type = 10234;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            result = (byte)Deserialize(ref bst, (object)result);
            // hero_no is read after result, mirroring the request order with a result byte
            // inserted.
            hero_no = (ulong)Deserialize(ref bst, (object)hero_no);
        }

        public ulong tmp1;

        public byte result;

        public ulong hero_no;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class GetDeckPvpRankInfoReq : PacketBase
    {
        public GetDeckPvpRankInfoReq()
        {
            type = 10235;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    /// <summary>
    /// Reply with twelve rank values after tmp1. Their order mixes current and previous figures, so
    /// the reads must stay exactly as listed.
    /// </summary>
    public class GetDeckPvpRankInfoAck : PacketBase
    {
        public GetDeckPvpRankInfoAck()
        {
            type = 10236;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            total_participant = (uint)Deserialize(ref bst, (object)total_participant);
            rank = (uint)Deserialize(ref bst, (object)rank);
            // rating is ushort while the surrounding counters are uint, so each cast follows its
            // own field's width.
            rating = (ushort)Deserialize(ref bst, (object)rating);
            win = (uint)Deserialize(ref bst, (object)win);
            lost = (uint)Deserialize(ref bst, (object)lost);
            prev_rank = (uint)Deserialize(ref bst, (object)prev_rank);
            prev_rating = (ushort)Deserialize(ref bst, (object)prev_rating);
            prev_participant = (uint)Deserialize(ref bst, (object)prev_participant);
            // This single byte sits between prev_participant and prev_win. Moving it would shift
            // both previous win/loss values.
            can_receive_arena_reward = (byte)Deserialize(ref bst, (object)can_receive_arena_reward);
            prev_win = (uint)Deserialize(ref bst, (object)prev_win);
            prev_lost = (uint)Deserialize(ref bst, (object)prev_lost);
            // The season number is the last value and is declared as signed int.
            arena_season_no = (int)Deserialize(ref bst, (object)arena_season_no);
        }

        public ulong tmp1;

        public uint total_participant;

        public uint rank;

        public ushort rating;

        public uint win;

        public uint lost;

        public uint prev_rank;

        public ushort prev_rating;

        public uint prev_participant;

        public byte can_receive_arena_reward;

        public uint prev_win;

        public uint prev_lost;

        public int arena_season_no;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class GetDeckPvpRankListReq : PacketBase
    {
        public GetDeckPvpRankListReq()
        {
            type = 10237;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    /// <summary>
    /// Reply carrying a fixed block of 20 DecPvpRankInfo entries, followed by a count and a
    /// sequence byte.
    /// </summary>
    public class GetDeckPvpRankListAck : PacketBase
    {
        public GetDeckPvpRankListAck()
        {
            type = 10238;
            // Creates all 20 entries because ByteToPacket calls Deserialize on existing objects.
            // Without this step the loop would throw NullReferenceException.
            for (int i = 0; i < 20; i++)
            {
                pvp_rank_data[i] = new DecPvpRankInfo();
            }
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            // Always reads all 20 entries, so the block has a fixed size whatever
            // pvp_rank_data_count says.
            for (int i = 0; i < 20; i++)
            {
                pvp_rank_data[i].Deserialize(ref bst);
            }
            // The count comes after the block and is not used to bound the loop above.
            pvp_rank_data_count = (byte)Deserialize(ref bst, pvp_rank_data_count);
            sequence = (byte)Deserialize(ref bst, sequence);
        }

        public ulong tmp1;

        public DecPvpRankInfo[] pvp_rank_data = new DecPvpRankInfo[20];

        public byte pvp_rank_data_count;

        public byte sequence;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class ReceiveCaratReq : PacketBase
    {
        public ReceiveCaratReq()
        {
            type = 10239;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    public class ReceiveCaratAck : PacketBase
    {
        public ReceiveCaratAck()
        {
            type = 10240;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            result = (byte)Deserialize(ref bst, (object)result);
            result_carat = (int)Deserialize(ref bst, (object)result_carat);
            // next_receive_time is the final 64-bit field, read after result and result_carat.
            next_receive_time = (long)Deserialize(ref bst, (object)next_receive_time);
        }

        public ulong tmp1;

        public byte result;

        public int result_carat;

        public long next_receive_time;
    }

    /// <summary>
    /// Request carrying a fixed 13-element char buffer after tmp1 and tmp2.
    /// </summary>
    public class RecommendPlayerReq : PacketBase
    {
        public RecommendPlayerReq()
        {
            type = 10241;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            // The whole name array is passed, so unfilled elements are included as '\0' values.
            Serialize(ref bst, name);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;

        /// <summary>
        /// Allocated with 13 elements, so elements the caller does not fill stay '\0'.
        /// </summary>
        public char[] name = new char[13];
    }

    public class RecommendPlayerAck : PacketBase
    {
        public RecommendPlayerAck()
        {
            type = 10242;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            result = (byte)Deserialize(ref bst, (object)result);
            result_carat = (int)Deserialize(ref bst, (object)result_carat);
        }

        public ulong tmp1;

        public byte result;

        public int result_carat;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class SyncTimeReq : PacketBase
    {
        public SyncTimeReq()
        {
            type = 10243;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    public class SyncTimeAck : PacketBase
    {
        public SyncTimeAck()
        {
            type = 10244;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            result = (byte)Deserialize(ref bst, (object)result);
            // Two 64-bit time values follow the result byte, with the raid time first.
            next_raid_start_time = (long)Deserialize(ref bst, (object)next_raid_start_time);
            next_receive_carat_time = (long)Deserialize(ref bst, (object)next_receive_carat_time);
        }

        public ulong tmp1;

        public byte result;

        public long next_raid_start_time;

        public long next_receive_carat_time;
    }

    /// <summary>
    /// Reply with a ushort key followed by a long time value.
    /// </summary>
    public class GetTimeAttackBuffAck : PacketBase
    {
        public GetTimeAttackBuffAck()
        {
            type = 10245;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            timeattack_buff_key = (ushort)Deserialize(ref bst, (object)timeattack_buff_key);
            timeattack_buff_time = (long)Deserialize(ref bst, (object)timeattack_buff_time);
        }

        public ulong tmp1;

        public ushort timeattack_buff_key;

        public long timeattack_buff_time;
    }

    /// <summary>
    /// Request whose only payload is the deck_no byte.
    /// </summary>
    public class ChangeHeroDeckReq : PacketBase
    {
        public ChangeHeroDeckReq()
        {
            type = 10246;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            Serialize(ref bst, deck_no);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;

        public byte deck_no;
    }

    /// <summary>
    /// Reply that echoes deck_no after tmp1, with no result byte.
    /// </summary>
    public class ChangeHeroDeckAck : PacketBase
    {
        public ChangeHeroDeckAck()
        {
            type = 10247;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            deck_no = (byte)Deserialize(ref bst, (object)deck_no);
        }

        public ulong tmp1;

        public byte deck_no;
    }

    /// <summary>
    /// Reply with a long run of flags. There is one bool, then three ints, then seventeen more
    /// bools, all read in declaration order.
    /// </summary>
    public class ContentsDataLevelAck : PacketBase
    {
        public ContentsDataLevelAck()
        {
            type = 10248;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            // The first bool comes before the three ints. Moving it after them would make the ints
            // read from the wrong place.
            enable_first_purchase_in_term = (bool)Deserialize(ref bst, (object)enable_first_purchase_in_term);
            open_continent = (int)Deserialize(ref bst, (object)open_continent);
            open_stage_grade = (int)Deserialize(ref bst, (object)open_stage_grade);
            dungeon_floor = (int)Deserialize(ref bst, (object)dungeon_floor);
            // Seventeen bool reads follow, all cast with (bool). Adding a flag in the middle
            // shifts every flag after it.
            enable_transcendence = (bool)Deserialize(ref bst, (object)enable_transcendence);
            enable_accessory = (bool)Deserialize(ref bst, (object)enable_accessory);
            enable_change_hero = (bool)Deserialize(ref bst, (object)enable_change_hero);
            enable_attendance = (bool)Deserialize(ref bst, (object)enable_attendance);
            enable_event_dungeon = (bool)Deserialize(ref bst, (object)enable_event_dungeon);
            enable_daily_quest = (bool)Deserialize(ref bst, (object)enable_daily_quest);
            enable_guild = (bool)Deserialize(ref bst, (object)enable_guild);
            enable_item_trade = (bool)Deserialize(ref bst, (object)enable_item_trade);
            enable_guild_raid = (bool)Deserialize(ref bst, (object)enable_guild_raid);
            enable_expedition = (bool)Deserialize(ref bst, (object)enable_expedition);
            enable_dark_dungeon = (bool)Deserialize(ref bst, (object)enable_dark_dungeon);
            enable_world_dark_raid = (bool)Deserialize(ref bst, (object)enable_world_dark_raid);
            enable_promotion_hero = (bool)Deserialize(ref bst, (object)enable_promotion_hero);
            enable_random_promotion_hero = (bool)Deserialize(ref bst, (object)enable_random_promotion_hero);
            enable_transcendence_item = (bool)Deserialize(ref bst, (object)enable_transcendence_item);
            enable_promotion_item = (bool)Deserialize(ref bst, (object)enable_promotion_item);
            enable_random_promotion_item = (bool)Deserialize(ref bst, (object)enable_random_promotion_item);
        }

        public ulong tmp1;

        public bool enable_first_purchase_in_term;

        public int open_continent;

        public int open_stage_grade;

        public int dungeon_floor;

        public bool enable_transcendence;

        public bool enable_accessory;

        public bool enable_change_hero;

        public bool enable_attendance;

        public bool enable_event_dungeon;

        public bool enable_daily_quest;

        public bool enable_guild;

        public bool enable_item_trade;

        public bool enable_guild_raid;

        public bool enable_expedition;

        public bool enable_dark_dungeon;

        public bool enable_world_dark_raid;

        public bool enable_promotion_hero;

        public bool enable_random_promotion_hero;

        public bool enable_transcendence_item;

        public bool enable_promotion_item;

        public bool enable_random_promotion_item;
    }

    /// <summary>
    /// Reply with 30 attendance entries followed by a count byte.
    /// </summary>
    public class CheckAttendanceInfoAck : PacketBase
    {
        public CheckAttendanceInfoAck()
        {
            type = 10250;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            for (int i = 0; i < 30; i++)
            {
                // Unlike the achievement and rank-list replies, entries are created here during
                // parsing. Each ByteToPacket call replaces all 30 with new objects, and the array
                // holds only nulls until the first parse.
                attendance_data[i] = new CheckAttendanceData();
                attendance_data[i].Deserialize(ref bst);
            }
            // The count is read after the 30 entries even though the field is declared before the
            // array. Declaration order does not matter, but read order does.
            attendance_data_count = (byte)Deserialize(ref bst, attendance_data_count);
        }

        public ulong tmp1;

        public byte attendance_data_count;

        /// <summary>
        /// Length 30 must match the loop. The constructor leaves every slot null.
        /// </summary>
        public CheckAttendanceData[] attendance_data = new CheckAttendanceData[30];
    }

    /// <summary>
    /// Reply with a single byte after tmp1.
    /// </summary>
    public class ExtraDataInfoAck : PacketBase
    {
        public ExtraDataInfoAck()
        {
            type = 10251;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            attendance_count = (byte)Deserialize(ref bst, (object)attendance_count);
        }

        public ulong tmp1;

        public byte attendance_count;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class GetWeeklyReq : PacketBase
    {
        public GetWeeklyReq()
        {
            type = 10252;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    public class GetWeeklyAck : PacketBase
    {
        public GetWeeklyAck()
        {
            type = 10253;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            weekly_key = (byte)Deserialize(ref bst, (object)weekly_key);
            // weekly_value is a uint between two bytes. Its read sits second of the four payload
            // reads.
            weekly_value = (uint)Deserialize(ref bst, (object)weekly_value);
            weekly_count = (byte)Deserialize(ref bst, (object)weekly_count);
            weekly_complete = (byte)Deserialize(ref bst, (object)weekly_complete);
        }

        public ulong tmp1;

        public byte weekly_key;

        public uint weekly_value;

        public byte weekly_count;

        public byte weekly_complete;
    }

    /// <summary>
    /// Reply with two bytes after tmp1.
    /// </summary>
    public class WeeklyCompleteAck : PacketBase
    {
        public WeeklyCompleteAck()
        {
            type = 10254;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            weekly_key = (byte)Deserialize(ref bst, (object)weekly_key);
            weekly_count = (byte)Deserialize(ref bst, (object)weekly_count);
        }

        public ulong tmp1;

        public byte weekly_key;

        public byte weekly_count;
    }

    /// <summary>
    /// Reply with one int after tmp1.
    /// </summary>
    public class ResultPvpScoreAck : PacketBase
    {
        public ResultPvpScoreAck()
        {
            type = 10255;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            score = (int)Deserialize(ref bst, (object)score);
        }

        public ulong tmp1;

        public int score;
    }

    /// <summary>
    /// Reply with a count byte, then a fixed block of 20 ints, then a sequence byte.
    /// </summary>
    public class NotifyNotAvailableHeroesAck : PacketBase
    {
        public NotifyNotAvailableHeroesAck()
        {
            type = 10256;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            // Here the count is read before the array, unlike the achievement and rank-list
            // replies where it follows the block.
            not_available_hero_count = (byte)Deserialize(ref bst, (object)not_available_hero_count);
            // Always reads all 20 ints, whatever not_available_hero_count holds.
            for (int i = 0; i < 20; i++)
            {
                // The int elements need no construction, so the constructor has no setup loop.
                // Each slot's current value is boxed and passed in, and the result is cast back to
                // int.
                not_available_heroes[i] = (int)Deserialize(ref bst, (object)not_available_heroes[i]);
            }
            sequence = (byte)Deserialize(ref bst, (object)sequence);
        }

        public ulong tmp1;

        public byte not_available_hero_count;

        public int[] not_available_heroes = new int[20];

        public byte sequence;
    }

    /// <summary>
    /// Reply with only tmp1 after the base part.
    /// </summary>
    public class NotifyOutOfSyncAck : PacketBase
    {
        public NotifyOutOfSyncAck()
        {
            type = 10257;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
        }

        public ulong tmp1;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class RefreshMessageReq : PacketBase
    {
        public RefreshMessageReq()
        {
            type = 10258;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    public class RefreshMessageAck : PacketBase
    {
        public RefreshMessageAck()
        {
            type = 10259;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            // Three byte values are read in order: message, present, then guild join requests.
            new_message = (byte)Deserialize(ref bst, (object)new_message);
            new_present = (byte)Deserialize(ref bst, (object)new_present);
            new_requests_to_join_guild = (byte)Deserialize(ref bst, (object)new_requests_to_join_guild);
        }

        public ulong tmp1;

        public byte new_message;

        public byte new_present;

        public byte new_requests_to_join_guild;
    }

    /// <summary>
    /// Request whose type 10333 falls outside the 10221–10275 range used by every other class in
    /// this file.
    /// </summary>
    public class NotifyHeroReq : PacketBase
    {
        public NotifyHeroReq()
        {
            type = 10333;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            // key is a signed short written after tmp1 and tmp2.
            Serialize(ref bst, key);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;

        public short key;
    }

    /// <summary>
    /// Its type 10260 continues the sequence after RefreshMessageAck's 10259, even though
    /// NotifyHeroReq is declared between them.
    /// </summary>
    public class ChangeHeroCareInfoAck : PacketBase
    {
        public ChangeHeroCareInfoAck()
        {
            type = 10260;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            // tmp1 is signed long again here, so the cast is (long).
            tmp1 = (long)Deserialize(ref bst, tmp1);
            care_remain_time = (int)Deserialize(ref bst, (object)care_remain_time);
            care_count = (ushort)Deserialize(ref bst, (object)care_count);
        }

        public long tmp1;

        public int care_remain_time;

        public ushort care_count;
    }

    /// <summary>
    /// Reply with a type byte, two (hero_no, hero_key) pairs, a gold int and a step byte.
    /// </summary>
    public class PrepareHeroTutorialAck : PacketBase
    {
        public PrepareHeroTutorialAck()
        {
            type = 10261;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            hero_tutorial_type = (byte)Deserialize(ref bst, (object)hero_tutorial_type);
            // Each pair is read as a ulong followed by a ushort, first pair first. Swapping pair
            // fields would change how many bytes are read for each.
            hero_no_1 = (ulong)Deserialize(ref bst, (object)hero_no_1);
            hero_key_1 = (ushort)Deserialize(ref bst, (object)hero_key_1);
            hero_no_2 = (ulong)Deserialize(ref bst, (object)hero_no_2);
            hero_key_2 = (ushort)Deserialize(ref bst, (object)hero_key_2);
            result_gold = (int)Deserialize(ref bst, (object)result_gold);
            result_step = (byte)Deserialize(ref bst, (object)result_step);
        }

        public long tmp1;

        public byte hero_tutorial_type;

        public ulong hero_no_1;

        public ushort hero_key_1;

        public ulong hero_no_2;

        public ushort hero_key_2;

        public int result_gold;

        public byte result_step;
    }

    /// <summary>
    /// Reply with only tmp1 after the base part.
    /// </summary>
    public class ReviewAck : PacketBase
    {
        public ReviewAck()
        {
            type = 10262;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
        }

        public ulong tmp1;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class RewardReviewReq : PacketBase
    {
        public RewardReviewReq()
        {
            type = 10263;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    /// <summary>
    /// Reply with only tmp1, declared as a signed long.
    /// </summary>
    public class RewardReviewAck : PacketBase
    {
        public RewardReviewAck()
        {
            type = 10264;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
        }

        public long tmp1;
    }

    /// <summary>
    /// Reply with a single long after tmp1.
    /// </summary>
    public class GetSpecialShopInfoAck : PacketBase
    {
        public GetSpecialShopInfoAck()
        {
            type = 10265;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (long)Deserialize(ref bst, tmp1);
            special_shop_remain_time = (long)Deserialize(ref bst, (object)special_shop_remain_time);
        }

        public long tmp1;

        public long special_shop_remain_time;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class RecommendMineInfoReq : PacketBase
    {
        public RecommendMineInfoReq()
        {
            type = 10266;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    public class RecommendMineInfoAck : PacketBase
    {
        public RecommendMineInfoAck()
        {
            type = 10267;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            // The bool is read before the ushort and the two ints.
            is_clear = (bool)Deserialize(ref bst, (object)is_clear);
            current_point = (ushort)Deserialize(ref bst, (object)current_point);
            current_carat = (int)Deserialize(ref bst, (object)current_carat);
            recommanded_count = (int)Deserialize(ref bst, (object)recommanded_count);
        }

        public ulong tmp1;

        public bool is_clear;

        public ushort current_point;

        public int current_carat;

        public int recommanded_count;
    }

    /// <summary>
    /// Request with no payload beyond tmp1 and tmp2.
    /// </summary>
    public class ReceiveRecommendMineCaratReq : PacketBase
    {
        public ReceiveRecommendMineCaratReq()
        {
            type = 10268;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;
    }

    public class ReceiveRecommendMineCaratAck : PacketBase
    {
        public ReceiveRecommendMineCaratAck()
        {
            type = 10269;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            add_carat = (int)Deserialize(ref bst, (object)add_carat);
            current_carat = (int)Deserialize(ref bst, (object)current_carat);
            // result is declared int here while other replies use byte, so this read is cast with
            // (int). It comes after both carat values, not right after tmp1.
            result = (int)Deserialize(ref bst, (object)result);
            is_clear = (bool)Deserialize(ref bst, (object)is_clear);
        }

        public ulong tmp1;

        public int add_carat;

        public int current_carat;

        public int result;

        public bool is_clear;
    }

    /// <summary>
    /// Request whose only payload is the is_use byte.
    /// </summary>
    public class TimeAttackRewardSelectReq : PacketBase
    {
        public TimeAttackRewardSelectReq()
        {
            type = 10270;
        }

        public byte[] PacketToByte()
        {
            ByteStream bst = new ByteStream();
            Serialize(ref bst);
            Serialize(ref bst, tmp1);
            Serialize(ref bst, tmp2);
            Serialize(ref bst, is_use);
            return bst.Data;
        }

        public ulong tmp1;

        public ushort tmp2;

        public byte is_use;
    }

    public class TimeAttackRewardSelectAck : PacketBase
    {
        public TimeAttackRewardSelectAck()
        {
            type = 10271;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            tmp1 = (ulong)Deserialize(ref bst, tmp1);
            buff_key = (ushort)Deserialize(ref bst, (object)buff_key);
            buff_time = (long)Deserialize(ref bst, (object)buff_time);
            // point is an int read after the ushort key and the long time value.
            point = (int)Deserialize(ref bst, (object)point);
        }

        public ulong tmp1;

        public ushort buff_key;

        public long buff_time;

        public int point;
    }

    /// <summary>
    /// Reply carrying a 12 by 10 grid of shorts after one leading 64-bit value.
    /// </summary>
    public class GetPlayerStageInfoAck : PacketBase
    {
        public GetPlayerStageInfoAck()
        {
            type = 10275;
            // Allocates all 12 rows of 10 shorts because ByteToPacket writes into stage_step[i][j]
            // without creating rows. Without this loop the first write would throw
            // NullReferenceException.
            for (int i = 0; i < 12; i++)
            {
                stage_step[i] = new short[10];
            }
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream bst = new ByteStream(data);
            Deserialize(ref bst);
            // The leading 64-bit value is stored in account_no here rather than tmp1, but it is
            // read in the same position.
            account_no = (ulong)Deserialize(ref bst, account_no);
            // Reads row by row, all 10 values of row 0 and then row 1, for 120 shorts in total.
            // For example, the 15th value read (zero-based index 14) lands in stage_step[1][4].
            for (int i = 0; i < 12; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    stage_step[i][j] = (short)Deserialize(ref bst, (object)stage_step[i][j]);
                }
            }
        }

        public ulong account_no;

        /// <summary>
        /// The outer array has 12 row slots. Each row is created in the constructor, not here.
        /// </summary>
        public short[][] stage_step = new short[12][];
    }
}
