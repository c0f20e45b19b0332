/*
 * Defines the client's hero network messages as PacketBase subclasses: request classes turn their
 * fields into bytes, and acknowledgement classes fill their fields from received bytes. Each
 * constructor sets the inherited type to the class's PacketType value, so instances must be built
 * through the constructor before use. A request's PacketToByte makes a fresh ByteStream, writes
 * the base part with Serialize(ref packet), then each field, and returns packet.Data. An
 * acknowledgement's ByteToPacket wraps the bytes, reads the base part, then reads each field back;
 * that call sequence, not field declaration order, is the wire layout both sides must share.
 */
using UnityEngine;

namespace IxlaBex
{
    // 로비 진입시 영웅 리스트 요청
    public class GetHeroListReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        /// <summary>
        /// Written right after tmp1 and before any payload; removing it or changing its type would
        /// move every field the receiver reads after it.
        /// </summary>
        public short    tmp2;

        public GetHeroListReq()
        {
            type = (ushort)PacketType.Packet_GetHeroListReq;
        }

        /// <summary>
        /// The argument-free Serialize(ref packet) call comes first, as in every request here, and
        /// is followed only by the two dummy fields, because this request has no payload of its
        /// own.
        /// </summary>
        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);


            return packet.Data;
        }
    }


    // 로비 진입시 영웅 리스트 응답
    public class GetHeroListAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        /// <summary>
        /// Read only after all twenty hero_data records, even though it is declared before them.
        /// </summary>
        public byte     hero_count;
        public byte     sequence;                   // 패킷 순서 번호
        /// <summary>
        /// Twenty slots match the literal 20 in both the constructor loop and the parse loop; the
        /// three places must change together or the parse runs past the array or leaves slots
        /// unread.
        /// </summary>
        public HeroInfo[] hero_data = new HeroInfo[20];

        public GetHeroListAck() : base()
        {
            type = (ushort)PacketType.Packet_GetHeroListAck;
            // Every slot is filled here because ByteToPacket calls Deserialize on the existing
            // elements instead of creating them; a null slot would throw NullReferenceException
            // during parsing.
            for ( int i = 0; i < 20; ++ i )
            {
                hero_data[i] = new HeroInfo();
            }
        }

        /// <summary>
        /// Parses in the order header, tmp1, twenty HeroInfo records, hero_count, sequence; reusing
        /// an instance overwrites the same twenty slots rather than adding to them.
        /// </summary>
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            // The base-class read has to come before any field so later reads start after the
            // header.
            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);
            // All twenty records are read whatever hero_count turns out to be, since the count
            // only arrives after them; the sender must supply twenty records for hero_count and
            // sequence to line up.
            for (int i = 0; i < 20; ++i)
            {
                hero_data[i].Deserialize(ref packet);
            }

            hero_count = (byte)Deserialize(ref packet, (object)hero_count);
            sequence = (byte)Deserialize(ref packet, (object)sequence);

        }
    }

    /// <summary>
    /// Same bytes as GetHeroListReq, the base part, an ulong and a short dummy, and no payload;
    /// only the PacketType set in the constructor tells them apart.
    /// </summary>
    public class GetHeroDeckReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public short    tmp2;

        public GetHeroDeckReq()
        {
            type = (ushort)PacketType.Packet_GetHeroDeckReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);


            return packet.Data;
        }
    }

    /// <summary>
    /// Reply to the deck request: after the header and tmp1 it reads a deck number and then the
    /// five hero ids.
    /// </summary>
    public class GetHeroDeckAck : PacketBase
    {
        /// <summary>
        /// The only member is given the explicit value 100; this class itself has no result field
        /// to compare it with.
        /// </summary>
        public enum Result { EXPEND = 100 }
        //dummy
        public ulong    tmp1;

        public byte     deck_no;
        /// <summary>
        /// Five slots, the same size used by both deck-setting requests and SetPvpHeroDeckAck.
        /// </summary>
        public ulong[]  hero_id = new ulong[5];

        public GetHeroDeckAck()
        {
            type = (ushort)PacketType.Packet_GetHeroDeckAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            deck_no = (byte)Deserialize(ref packet, (object)deck_no);

            // The current five-element array is passed in and the returned object, cast to
            // ulong[], is stored back in the field; if Deserialize hands back an array of another
            // element type the cast throws.
            hero_id = (ulong[])Deserialize(ref packet, hero_id);

        }
    }

    /// <summary>
    /// Sends a whole deck: after the base part and dummy fields, the five hero ids are the entire
    /// payload, with no deck number as the reply has.
    /// </summary>
    public class SetHeroDeckReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public short    tmp2;

        /// <summary>
        /// Written with one Serialize call as an array, without the object cast the scalar fields
        /// use.
        /// </summary>
        public ulong[]  hero_id = new ulong[5];

        public SetHeroDeckReq()
        {
            type = (ushort)PacketType.Packet_SetHeroDeckReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, hero_id);

            return packet.Data;
        }
    }

    /// <summary>
    /// Carries only a result byte after the header and tmp1.
    /// </summary>
    public class SetHeroDeckAck : PacketBase
    {
        /// <summary>
        /// Implicit numbering continues from 1, so the members are 1, 2 and 3; a result byte of 2
        /// cast to Result reads as EQUAL_HERO_IN_DECK, while 0 has no named member here.
        /// </summary>
        public enum Result { NO_HERO_IN_DECK = 1, EQUAL_HERO_IN_DECK, EQUAL_ADVANCEMENT_HERO_IN_DECK }
        //dummy
        public ulong    tmp1;

        public byte     result;

        public SetHeroDeckAck()
        {
            type = (ushort)PacketType.Packet_SetHeroDeckAck;
        }
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);

        }
    }

    /// <summary>
    /// Byte layout identical to SetHeroDeckReq, base part, tmp1, short tmp2, five hero ids, so only
    /// the PacketType chosen in the constructor separates them.
    /// </summary>
    public class SetPvpHeroDeckReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public short    tmp2;

        public ulong[]  hero_id = new ulong[5];

        public SetPvpHeroDeckReq()
        {
            type = (ushort)PacketType.Packet_SetPvpHeroDeckReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, hero_id);

            return packet.Data;
        }
    }

    /// <summary>
    /// Unlike SetHeroDeckAck, this reply carries the five hero ids back after its result byte.
    /// </summary>
    public class SetPvpHeroDeckAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public byte     result;
        public ulong[]  hero_id = new ulong[5];

        public SetPvpHeroDeckAck()
        {
            type = (ushort)PacketType.Packet_SetPvpHeroDeckAck;
        }
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);

            // Read last, after result, as one array replacing the preallocated field.
            hero_id = (ulong[])Deserialize(ref packet, hero_id);

        }
    }

    // 영웅 레벨 업 결과
    public class UpdateHeroLevelAndExpAck : PacketBase
    {
        /// <summary>
        /// Members take 0, 1 and 2 in declaration order; inserting one before NEW_MASTER would
        /// renumber it, and no field in this class has this type.
        /// </summary>
        public enum Result { NOMASTER, MASTER, NEW_MASTER }
        //dummy
        public ulong    tmp1;

        public ulong    id;
        public short    level;
        public int      exp;
        public int      result_gold;

        public UpdateHeroLevelAndExpAck() 
        { 
            type = (ushort)PacketType.Packet_UpdateHeroLevelAndExpAck; 
        }

        /// <summary>
        /// Reads one hero's id, level and exp, then the gold value; each cast must name the field's
        /// exact type, because unboxing a value of a different type throws InvalidCastException.
        /// </summary>
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            id = (ulong)Deserialize(ref packet, (object)id);
            level = (short)Deserialize(ref packet, (object)level);
            exp = (int)Deserialize(ref packet, (object)exp);
            result_gold = (int)Deserialize(ref packet, (object)result_gold);

        }
    }

    // 여러 영웅의 레벨 업 결과
    public class UpdateHeroesLevelAndExpAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public int result_reward_carat;
        public int result_gold;
        /// <summary>
        /// Five slots, the same literal as both loops below; the constructor fills each so the
        /// parse can write into them in place.
        /// </summary>
        public UpdateHeroLevelExpInfo[] hero_data = new UpdateHeroLevelExpInfo[5];

        public UpdateHeroesLevelAndExpAck() : base()
        {
            type = (ushort)PacketType.Packet_UpdateHeroesLevelAndExpAck;
            for (int i = 0; i < 5; ++i)
            {
                hero_data[i] = new UpdateHeroLevelExpInfo();
            }
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            // The five hero records come before the two totals in the stream, the reverse of their
            // declaration order in this class.
            for (int i = 0; i < 5; ++i)
            {
                hero_data[i].Deserialize(ref packet);
            }

            // Carat is read before gold; both are int, so swapping these two lines would silently
            // exchange the values instead of failing.
            result_reward_carat = (int)Deserialize(ref packet, (object)result_reward_carat);
            result_gold = (int)Deserialize(ref packet, (object)result_gold);
        }
    }

    // 영웅 얻음 (1:1)
    public class AddHeroAck : PacketBase
    {
        //dummy
        public ulong    tmp1;
        /// <summary>
        /// Implicit numbering runs from 0 for CREATE_HERO_UNKNOWN to 23 for
        /// CREATE_HERO_LEGEND_HERO_RANDOMSHOP; for example a reason byte of 10 maps to
        /// CREATE_HERO_COMBINE. Inserting or reordering a member shifts every later value.
        /// </summary>
        public enum CreateHeroReason
        {
            CREATE_HERO_UNKNOWN = 0,
            CREATE_HERO_ADMIN,
            CREATE_HERO_DEFAULT,
            CREATE_HERO_REWARD_TUTORIAL,
            CREATE_HERO_REWARD_WORLD_RAID,
            CREATE_HERO_REWARD_MISSION,
            CREATE_HERO_PURCHASE_HONOR,
            CREATE_HERO_PURCHASE_GOLD,
            CREATE_HERO_PURCHASE_CARAT,
            CREATE_HERO_OPEN_PRESENT,
            CREATE_HERO_COMBINE,
            CREATE_HERO_CHANGE,
            CREATE_HERO_PVP_ENEMY_LOAD,
            CREATE_HERO_PURCHASE_CARAT_PACKAGE,
            CREATE_HERO_REWARD_DUNGEON,
            CREATE_HERO_PREPARE_TUTORIAL,
            CREATE_HERO_PROMOTION,
            CREATE_HERO_OPEN_PRESENT_REWARD_MISSION,
            CREATE_HERO_PURCHASE_FREE,
            CREATE_HERO_PURCHASE_CASH,
            CREATE_HERO_RANDOM_PROMOTION,
            CREATE_HERO_BUY_COLLECTION,
            CREATE_HERO_TRANSCEND,
            CREATE_HERO_LEGEND_HERO_RANDOMSHOP,
            /// <summary>
            /// Takes the same value, 0, as CREATE_HERO_UNKNOWN, so a zero reason equals both names.
            /// </summary>
            EMPTY = CREATE_HERO_UNKNOWN,
        }

        public ulong    id;
        public short    key;
        public short    level;
        public int      exp;
        public ushort   reinforcement;
        /// <summary>
        /// Kept as a raw byte; cast it to CreateHeroReason to interpret it, and any value above 23
        /// has no named member.
        /// </summary>
        public byte     reason;

        public AddHeroAck()
        {
            type = (ushort)PacketType.Packet_AddHeroAck;
        }

        /// <summary>
        /// Fields are read in declaration order, id, key, level, exp, reinforcement, with reason as
        /// the final byte.
        /// </summary>
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            id = (ulong)Deserialize(ref packet, (object)id);
            key = (short)Deserialize(ref packet, (object)key);
            level = (short)Deserialize(ref packet, (object)level);
            exp = (int)Deserialize(ref packet, (object)exp);
            reinforcement = (ushort)Deserialize(ref packet, (object)reinforcement);
            reason = (byte)Deserialize(ref packet, (object)reason);

        }
    }

    /// <summary>
    /// Reply holding a fixed block of eleven AddHeroInfo records followed by count.
    /// </summary>
    public class AddHeroListAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public byte     count;           // 실제 존재하는 영웅 데이터 개수(대부분 1)

        /// <summary>
        /// The field shares its name with its element type; eleven slots match the loop bound in
        /// ByteToPacket.
        /// </summary>
        public AddHeroInfo[] AddHeroInfo = new AddHeroInfo[11];

        public AddHeroListAck()
        {
            type = (ushort)PacketType.Packet_AddHeroListAck;

        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            // All eleven records are parsed regardless of how many are real, because count is read
            // only after them.
            for (int i = 0; i < 11; i++ )
            {
                // A new object is created for each slot on every parse, so earlier contents are
                // replaced, not updated; until the first ByteToPacket call the slots are null,
                // since the constructor does not fill them.
                AddHeroInfo[i] = new AddHeroInfo();
                AddHeroInfo[i].Deserialize(ref packet);
            }

            // count is the last field read, after the full eleven-record block.
            count = (byte)Deserialize(ref packet, (object)count);
        }
    }

    /// <summary>
    /// Carries a single hero id after the header and tmp1.
    /// </summary>
    public class DeleteHeroAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public ulong    id;

        public DeleteHeroAck()
        {
            type = (ushort)PacketType.Packet_DeleteHeroAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            id = (ulong)Deserialize(ref packet, (object)id);

        }
    }

    /// <summary>
    /// The second dummy field here is an int rather than the short used by the list and deck
    /// requests, and the id follows it directly.
    /// </summary>
    public class SellHeroReq : PacketBase
    {
        // dummy
        public ulong    tmp1;
        public int      tmp2;

        public ulong    id;

        public SellHeroReq()
        {
            type = (ushort)PacketType.Packet_SellHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);
            Serialize(ref packet, (object)id);

            return packet.Data;
        }
    }

    /// <summary>
    /// Reads result, hero_id and result_money in that order, with the id sitting between the two
    /// numeric values.
    /// </summary>
    public class SellHeroAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public byte     result;
        public ulong    hero_id;
        public uint     result_money;

        public SellHeroAck() 
        { 
            type = (ushort)PacketType.Packet_SellHeroAck; 
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            result_money = (uint)Deserialize(ref packet, (object)result_money);

        }
    }

    /// <summary>
    /// Carries a hero id and a state byte with no result code.
    /// </summary>
    public class UpdateHeroStateAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public ulong    hero_id;
        public byte     state;

        public UpdateHeroStateAck()
        {
            type = (ushort)PacketType.Packet_UpdateHeroStateAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            state = (byte)Deserialize(ref packet, (object)state);

        }
    }

    /// <summary>
    /// Names one hero by id after the ulong and int dummy fields.
    /// </summary>
    public class GetHeroStateReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public int      tmp2;

        public ulong    hero_id;

        public GetHeroStateReq()
        {
            type = (ushort)PacketType.Packet_GetHeroStateReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)hero_id);

            return packet.Data;
        }
    }

    /// <summary>
    /// Shares hero_id, state and resurrection_time, in that order, with ResurrectHeroAck, which
    /// adds result_gold after them.
    /// </summary>
    public class GetHeroStateAck : PacketBase
    {
        // dummy
        public ulong    tmp1;

        public ulong    hero_id;
        public byte     state;
        public uint     resurrection_time;

        public GetHeroStateAck() 
        { 
            type = (ushort)PacketType.Packet_GetHeroStateAck; 
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            state = (byte)Deserialize(ref packet, (object)state);
            resurrection_time = (uint)Deserialize(ref packet, (object)resurrection_time);

        }
    }

    /// <summary>
    /// money_type is written after hero_id as the final byte of the request.
    /// </summary>
    public class ResurrectHeroReq : PacketBase
    {
        // dummy
        public ulong    tmp1;
        public int      tmp2;

        public ulong    hero_id;
        public byte     money_type; // 0:gold 1:캐럿 

        public ResurrectHeroReq()
        {
            type = (ushort)PacketType.Packet_ResurrectHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)hero_id);
            Serialize(ref packet, (object)money_type);
            return packet.Data;
        }
    }

    /// <summary>
    /// Same first three fields as GetHeroStateAck, followed by result_gold.
    /// </summary>
    public class ResurrectHeroAck : PacketBase
    {
        // dummy
        public ulong    tmp1;

        public ulong    hero_id;
        public byte     state;
        public uint     resurrection_time;
        public uint     result_gold;

        public ResurrectHeroAck() 
        { 
            type = (ushort)PacketType.Packet_ResurrectHeroAck; 
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            state = (byte)Deserialize(ref packet, (object)state);
            resurrection_time = (uint)Deserialize(ref packet, (object)resurrection_time);
            result_gold = (uint)Deserialize(ref packet, (object)result_gold);

        }
    }

    /// <summary>
    /// Same layout as GetHeroStateReq, base part, ulong and int dummies, hero_id, with only the
    /// PacketType differing.
    /// </summary>
    public class CompleteResurrectionReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public int      tmp2;

        public ulong    hero_id;

        public CompleteResurrectionReq()
        {
            type = (ushort)PacketType.Packet_CompleteResurrectionReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)hero_id);

            return packet.Data;
        }
    }

    /// <summary>
    /// Returns the hero id and a resurrection_time but, unlike GetHeroStateAck, no state byte.
    /// </summary>
    public class CompleteResurrectionAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public ulong    hero_id;
        public uint     resurrection_time;

        public CompleteResurrectionAck()
        {
            type = (ushort)PacketType.Packet_CompleteResurrectionAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            resurrection_time = (uint)Deserialize(ref packet, (object)resurrection_time);

        }
    }


    // 강화
    public class ReinforceHeroReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public int      tmp2;

        /// <summary>
        /// Written in this order after the dummy fields: master id, slave id, then point.
        /// </summary>
        public ulong    master_hero_id;
        public ulong    slave_hero_id;
        public int      point;

        public ReinforceHeroReq()
        {
            type = (ushort)PacketType.Packet_ReinforceHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)master_hero_id);
            Serialize(ref packet, (object)slave_hero_id);
            Serialize(ref packet, (object)point);

            return packet.Data;
        }
    }

    /// <summary>
    /// The result byte is read before the success bool, and result_reinforcement sits between the
    /// two hero ids rather than after them.
    /// </summary>
    public class ReinforceHeroAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public byte     result;
        public bool     success;
        public ulong    master_hero_id;
        public ushort   result_reinforcement;
        public ulong    slave_hero_id;
        public uint     result_money;

        public ReinforceHeroAck()
        {
            type = (ushort)PacketType.Packet_ReinforceHeroAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            // Unboxed as bool, so the object returned for this slot must be a boxed bool or the
            // cast throws.
            success = (bool)Deserialize(ref packet, (object)success);
            master_hero_id = (ulong)Deserialize(ref packet, (object)master_hero_id);
            result_reinforcement = (ushort)Deserialize(ref packet, (object)result_reinforcement);
            slave_hero_id = (ulong)Deserialize(ref packet, (object)slave_hero_id);
            result_money = (uint)Deserialize(ref packet, (object)result_money);

        }
    }

    // 영웅 슬롯 확장
    public class ExpandHeroSlotReq : PacketBase
    {
        //dummy
        public ulong    tmp1;
        public int      tmp2;

        public byte     slot_count;

        public ExpandHeroSlotReq()
        {
            type = (ushort)PacketType.Packet_ExpandHeroSlotReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)slot_count);

            return packet.Data;
        }
    }

    /// <summary>
    /// Reads result, result_slot and result_gold after a dummy declared as long.
    /// </summary>
    public class ExpandHeroSlotAck : PacketBase
    {
        //dummy
        public long tmp1;

        public byte     result;
        public byte     result_slot;
        public int      result_gold;

        public ExpandHeroSlotAck()
        {
            type = (ushort)PacketType.Packet_ExpandHeroSlotAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            // tmp1 is declared long here, not ulong as in most replies, and the cast matches that
            // declaration; the field type and the cast have to change together.
            tmp1 = (long)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            result_slot = (byte)Deserialize(ref packet, (object)result_slot);
            result_gold = (int)Deserialize(ref packet, (object)result_gold);

        }
    }

    /// <summary>
    /// Sends two material hero numbers and a key; select_hero_Key is a ushort, the same width as
    /// new_hero_key in the reply.
    /// </summary>
    public class CombineHeroReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint  tmp2;

        public ulong first_hero_no;                  // 합성 재료인 영웅 1의 고유번호
        public ulong second_hero_no;                 // 합성 재료인 영웅 2의 고유번호
        public ushort select_hero_Key;               // 합성 계산에 사용할 수인 기본 영웅의 키       

        public CombineHeroReq()
        {
            type = (ushort)PacketType.Packet_CombineHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)first_hero_no);
            Serialize(ref packet, (object)second_hero_no);
            Serialize(ref packet, (object)select_hero_Key);

            return packet.Data;
        }
    }

    public class CombineHeroAck : PacketBase
    {
        // dummy
        public long tmp1;

        public byte     result;
        public ulong    new_hero_no;                 // 합성 결과 발생한 새로운 영웅의 고유번호
        public ushort   new_hero_key;                // 합성 결과 발생한 새로운 영웅의 키 
        public ulong    first_hero_no;               // 합성 재료인 영웅 1의 고유번호
        public ulong    second_hero_no;              // 합성 재료인 영웅 2의 고유번호

        public CombineHeroAck()
        {
            type = (ushort)PacketType.Packet_CombineHeroAck;
        }

        /// <summary>
        /// After the result byte it reads the new hero's number and key, then the two material
        /// numbers echoed back.
        /// </summary>
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            // As in ExpandHeroSlotAck, tmp1 is long and the cast is long to match.
            tmp1 = (long)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            new_hero_no = (ulong)Deserialize(ref packet, (object)new_hero_no);
            new_hero_key = (ushort)Deserialize(ref packet, (object)new_hero_key);
            first_hero_no = (ulong)Deserialize(ref packet, (object)first_hero_no);
            second_hero_no = (ulong)Deserialize(ref packet, (object)second_hero_no);
        }
    }

    /// <summary>
    /// Sends the target hero number, then the material hero number; the reply echoes both in the
    /// same order.
    /// </summary>
    public class TranscendHeroReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint  tmp2;

        public ulong transcend_hero_no;             // 초월 대상 영웅 고유번호
        public ulong material_hero_no;              // 초월 재료로 사용되는 영웅의 고유번호

        public TranscendHeroReq()
        {
            type = (ushort)PacketType.Packet_TranscendHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);
            Serialize(ref packet, (object)transcend_hero_no);
            Serialize(ref packet, (object)material_hero_no);

            return packet.Data;
        }
    }

    public class TranscendHeroAck : PacketBase
    {
        //dummy
        public ulong    tmp1;

        public byte     result;
        public ulong    transcend_hero_no;           // 초월 진행한 영웅 고유번호
        public ulong    material_hero_no;            // 초월 재료로 사용된 영웅의 고유번호

        public byte     result_transcendence;        // 초월 완료후 영웅의 초월등급
        public uint     result_gold;                 // 초월 완료 후의 골드
        public uint     current_hero_exp;            // 초월 완료 후의 영웅경험치 수치

        public TranscendHeroAck()
        {
            type = (ushort)PacketType.Packet_TranscendHeroAck;
        }

        /// <summary>
        /// Reads result, the two hero numbers, then the transcend grade, gold and hero exp, one
        /// after another in that order.
        /// </summary>
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);

            transcend_hero_no = (ulong)Deserialize(ref packet, (object)transcend_hero_no);
            material_hero_no = (ulong)Deserialize(ref packet, (object)material_hero_no);

            result_transcendence = (byte)Deserialize(ref packet, (object)result_transcendence);
            result_gold = (uint)Deserialize(ref packet, (object)result_gold);
            current_hero_exp = (uint)Deserialize(ref packet, (object)current_hero_exp);

        }
    }

    /// <summary>
    /// Besides the hero number, the client sends gold and carat amounts as two int fields after it.
    /// </summary>
    public class ChangeHeroReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint  tmp2;

        public ulong change_hero_no;            // 변경 대상이 되는 영웅의 고유번호

        public int   gold;                      // 필요 골드
        public int   carat;                     // 필요 캐럿

        public ChangeHeroReq()
        {
            type = (ushort)PacketType.Packet_ChangeHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)change_hero_no);

            // gold goes before carat; both are int, so swapping these lines would exchange them
            // without any error.
            Serialize(ref packet, (object)gold);
            Serialize(ref packet, (object)carat);

            return packet.Data;
        }
    }

    /// <summary>
    /// result_hero_key is read before new_hero_no, and carat comes back as two separate uint
    /// values, purchase first and then reward.
    /// </summary>
    public class ChangeHeroAck : PacketBase
    {
        // dummy
        public ulong tmp1;

        public byte     result;
        public ulong    change_hero_no;

        public ushort   result_hero_key;
        public ulong    new_hero_no;

        public uint     result_gold;
        public uint     result_carat_purchase;
        public uint     result_carat_reward;

        public ChangeHeroAck()
        {
            type = (ushort)PacketType.Packet_ChangeHeroAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            change_hero_no = (ulong)Deserialize(ref packet, (object)change_hero_no);
            result_hero_key = (ushort)Deserialize(ref packet, (object)result_hero_key);
            new_hero_no = (ulong)Deserialize(ref packet, (object)new_hero_no);

            result_gold = (uint)Deserialize(ref packet, (object)result_gold);
            result_carat_purchase = (uint)Deserialize(ref packet, (object)result_carat_purchase);
            result_carat_reward = (uint)Deserialize(ref packet, (object)result_carat_reward);
        }
    }

    /// <summary>
    /// collection_count is a single byte read after the hundred-slot key array.
    /// </summary>
    public class HeroCollectionRewardListAck : PacketBase
    {
        // dummy
        public ulong tmp1;

        public byte         collection_count;
        public uint[]       collection_key = new uint[100];

        public HeroCollectionRewardListAck()
        {
            type = (ushort)PacketType.Packet_HeroCollectionRewardListAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            // The hundred-slot array is passed in and replaced by the returned one before
            // collection_count is read.
            collection_key = (uint[])Deserialize(ref packet, collection_key);
            collection_count = (byte)Deserialize(ref packet, (object)collection_count);
        }
    }

    /// <summary>
    /// Asks for one collection reward by key; the reply returns that key after a result byte.
    /// </summary>
    public class HeroCollectionRewardReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint tmp2;

        public uint     collection_key;

        public HeroCollectionRewardReq()
        {
            type = (ushort)PacketType.Packet_HeroCollectionRewardReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)collection_key);

            return packet.Data;
        }
    }

    public class HeroCollectionRewardAck : PacketBase
    {
        // dummy
        public ulong tmp1;

        public byte     result;
        public uint     collection_key;

        public HeroCollectionRewardAck()
        {
            type = (ushort)PacketType.Packet_HeroCollectionRewardAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            collection_key = (uint)Deserialize(ref packet, (object)collection_key);
        }
    }

    /// <summary>
    /// Sends a hero id and a step byte after the ulong and uint dummy fields.
    /// </summary>
    public class HeroAwakeningRandomReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint  tmp2;

        public ulong        hero_id;
        public byte         step;

        public HeroAwakeningRandomReq()
        {
            type = (ushort)PacketType.Packet_HeroAwakeningRandomReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)hero_id);
            Serialize(ref packet, (object)step);

            return packet.Data;
        }
    }

    public class HeroAwakeningRandomAck : PacketBase
    {
        // dummy
        public ulong tmp1;

        public byte         result;
        public ulong        hero_id;
        public byte         step;
        /// <summary>
        /// Four slots; this array and the seven-slot result_material are each read as whole arrays,
        /// with gold and the two carat values between them.
        /// </summary>
        public uint[]       random_skill_key = new uint[4];
        public uint         result_gold;
        public int          result_carat_purchase;
        public int          result_carat_reward;
        public int[]        result_material = new int[7];

        public HeroAwakeningRandomAck()
        {
            type = (ushort)PacketType.Packet_HeroAwakeningRandomAck;
        }

        /// <summary>
        /// Reads result, hero_id, step, the four skill keys, gold, purchase carat, reward carat,
        /// then the seven material values; the carat fields are int while result_gold is uint, and
        /// each cast follows its field.
        /// </summary>
        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);
            result = (byte)Deserialize(ref packet, (object)result);
            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            step = (byte)Deserialize(ref packet, (object)step);
            random_skill_key = (uint[])Deserialize(ref packet, random_skill_key);
            result_gold = (uint)Deserialize(ref packet, (object)result_gold);
            result_carat_purchase = (int)Deserialize(ref packet, (object)result_carat_purchase);
            result_carat_reward = (int)Deserialize(ref packet, (object)result_carat_reward);
            result_material = (int[])Deserialize(ref packet, result_material);
        }
    }

    /// <summary>
    /// Sends the chosen skill key for a hero; the reply places a step byte between hero_id and
    /// skill_key.
    /// </summary>
    public class HeroAwakeningSelectReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint  tmp2;

        public ulong        hero_id;
        public uint         skill_key;

        public HeroAwakeningSelectReq()
        {
            type = (ushort)PacketType.Packet_HeroAwakeningSelectReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)hero_id);
            Serialize(ref packet, (object)skill_key);

            return packet.Data;
        }
    }

    public class HeroAwakeningSelectAck : PacketBase
    {
        // dummy
        public ulong tmp1;

        public byte         result;
        public ulong        hero_id;
        public byte         step;
        public uint         skill_key;

        public HeroAwakeningSelectAck()
        {
            type = (ushort)PacketType.Packet_HeroAwakeningSelectAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            result = (byte)Deserialize(ref packet, (object)result);
            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            step = (byte)Deserialize(ref packet, (object)step);
            skill_key = (uint)Deserialize(ref packet, (object)skill_key);

        }
    }

    /// <summary>
    /// do_lock is written as a bool after hero_id, and the reply reads the same pair back.
    /// </summary>
    public class HeroLockReq : PacketBase
    {
        // dummy
        public ulong tmp1;
        public uint  tmp2;

        public ulong        hero_id;        // 영웅
        public bool         do_lock;        // true : lock // false : unlock

        public HeroLockReq()
        {
            type = (ushort)PacketType.Packet_HeroLockReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)tmp1);
            Serialize(ref packet, (object)tmp2);

            Serialize(ref packet, (object)hero_id);
            Serialize(ref packet, (object)do_lock);

            return packet.Data;
        }
    }

    /// <summary>
    /// Has no result byte; only the hero id and the lock flag are read after tmp1.
    /// </summary>
    public class HeroLockAck : PacketBase
    {
        // dummy
        public ulong tmp1;

        public ulong        hero_id;
        public bool         do_lock;

        public HeroLockAck()
        {
            type = (ushort)PacketType.Packet_HeroLockAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            tmp1 = (ulong)Deserialize(ref packet, (object)tmp1);

            hero_id = (ulong)Deserialize(ref packet, (object)hero_id);
            do_lock = (bool)Deserialize(ref packet, (object)do_lock);

        }
    }

    /// <summary>
    /// Writes account_no and gateway_no, a ulong then a uint, where most requests here write their
    /// tmp1 and tmp2 dummies, ahead of the hero number and the material fields.
    /// </summary>
    public class PromotionHeroReq : PacketBase
    {
        public ulong    account_no;         // 유저 고유번호
        public uint     gateway_no;         // 서버번호

        public ulong    hero_no;            // 영웅 고유번호
        public byte     material_no;        // 승급용 재료(승급 대상 본인인 경우는 0)
        public int      material_value;

        public PromotionHeroReq()
        {
            type = (ushort)PacketType.Packet_PromotionHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)account_no);
            Serialize(ref packet, (object)gateway_no);

            Serialize(ref packet, (object)hero_no);
            Serialize(ref packet, (object)material_no);
            Serialize(ref packet, (object)material_value);
            return packet.Data;
        }
    }

    /// <summary>
    /// Reads account_no in the position where the other replies read tmp1.
    /// </summary>
    public class PromotionHeroAck : PacketBase
    {
        /// <summary>
        /// The single member takes the value 0.
        /// </summary>
        public enum promotionResult { PROMOTION_RESULT_SUCCESS }
        public ulong    account_no;         // 유저 고유번호

        public byte     result;             // 요청에 대한 결과
        public ulong    hero_no;            // 영웅 고유번호
        public byte     reuslt_material_no;        // 승급용 재료(승급 대상 본인인 경우는 0)
        public int      result_material_value;
        /// <summary>
        /// Created with the instance so ByteToPacket can fill it in place; it is read between
        /// hero_no and the material fields, not at its declared position.
        /// </summary>
        public HeroInfo new_hero_data = new HeroInfo();

        public PromotionHeroAck()
        {
            type = (ushort)PacketType.Packet_PromotionHeroAck;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream packet = new ByteStream(data);

            Deserialize(ref packet);

            account_no = (ulong)Deserialize(ref packet, (object)account_no);

            result = (byte)Deserialize(ref packet, (object)result);
            hero_no = (ulong)Deserialize(ref packet, (object)hero_no);

            // Delegates to HeroInfo's own Deserialize on the same stream, so the two material
            // fields are read from wherever that call leaves off.
            new_hero_data.Deserialize(ref packet);

            reuslt_material_no = (byte)Deserialize(ref packet, (object)reuslt_material_no);
            result_material_value = (int)Deserialize(ref packet, (object)result_material_value);
        }
    }


    /// <summary>
    /// Same byte layout as PromotionHeroReq, account_no, gateway_no, hero_no, material_no,
    /// material_value, with only the PacketType set in the constructor differing.
    /// </summary>
    public class RandomPromotionHeroReq : PacketBase
    {
        public ulong    account_no;         // 유저 고유번호
        public uint     gateway_no;         // 서버번호

        public ulong    hero_no;            // 영웅 고유번호
        public byte     material_no;        // 승급용 재료(승급 대상 본인인 경우는 0)
        public int      material_value;

        public RandomPromotionHeroReq()
        {
            type = (ushort)PacketType.Packet_RandomPromotionHeroReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream packet = new ByteStream();

            Serialize(ref packet);

            Serialize(ref packet, (object)account_no);
            Serialize(ref packet, (object)gateway_no);

            Serialize(ref packet, (object)hero_no);
            Serialize(ref packet, (object)material_no);
            Serialize(ref packet, (object)material_value);
            return packet.Data;
        }
    }
}
