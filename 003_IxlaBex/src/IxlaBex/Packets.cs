/*
 * Defines network messages as classes that convert themselves to and from a flat byte layout. Each
 * message derives from PacketBase, whose header fields body_size, type and encrypted come first,
 * and each constructor sets its own numeric type code. PacketToByte classes write the header and
 * then each field in a fixed order, and ByteToPacket classes read the header and then their fields
 * in a fixed order. Both directions go through SerializedObject, which picks a conversion from the
 * runtime type name of the value it is given and appends to or reads from a ByteStream. No lengths
 * or tags go on the wire, so field order, field types and array sizes must match the peer exactly.
 */
using System.Text;
using IxlaBex;
using System;
using System.Reflection;

// packet definition

namespace IxlaBex
{
    /// <summary>
    /// Parse-only message with type code 10276: after the header it reads an 8-byte account number,
    /// three 2-byte Int16 values and a bool.
    /// </summary>
    public class SetPlayerStageInfoAck : PacketBase
    {
        public ulong account_no;
        public Int16 mission_grade;
        public Int16 planet_no;
        public Int16 stage_no;
        /// <summary>
        /// Read through BitConverter.ToBoolean, so any nonzero byte in this position becomes true.
        /// </summary>
        public bool first_clear;

        /// <summary>
        /// The code set here is replaced by whatever type the incoming header carries, so
        /// ByteToPacket does not check that the bytes belong to this class.
        /// </summary>
        public SetPlayerStageInfoAck() : base() { this.type = 10276; }

        public void ByteToPacket(byte[] data)
        {
            // Wraps the received bytes, which must start with the PacketBase header.
            ByteStream buff = new ByteStream(data);
            // The one-argument overload from PacketBase consumes the header, so the body reads
            // below start at the first body byte.
            Deserialize(ref buff);

            // Each field's current value is passed only so Deserialize can pick a case from its
            // type. The boxed result must be unboxed to exactly that type (Int16 for
            // mission_grade), or the cast throws.
            account_no = (ulong)Deserialize(ref buff, account_no);            mission_grade = (Int16)Deserialize(ref buff, mission_grade);            planet_no = (Int16)Deserialize(ref buff, planet_no);            stage_no = (Int16)Deserialize(ref buff, stage_no);            first_clear = (bool)Deserialize(ref buff, first_clear);        }
    }

    /// <summary>
    /// Build-only message with type code 10277. Its body is 8 + 2 + 2 + 2 = 14 bytes after the
    /// header.
    /// </summary>
    public class ReSetPlayerStageInfoReq : PacketBase
    {
        public ulong account_no;
        public  UInt16 gateway_no;
        public Int16 mission_grade;
        public Int16 planet_no;

        public ReSetPlayerStageInfoReq() : base() { this.type = 10277; }

        /// <summary>
        /// Starts from an empty ByteStream and returns its Data, so every call builds a fresh byte
        /// array from the current field values.
        /// </summary>
        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            // The header must be written before the body; the peer reads body_size, type and
            // encrypted before any field.
            Serialize(ref buff);

            // The write order here is the wire order: account_no, gateway_no, mission_grade,
            // planet_no. Reordering these statements changes the layout even though the
            // declarations stay the same.
            Serialize(ref buff, account_no);            Serialize(ref buff, gateway_no);            Serialize(ref buff, mission_grade);            Serialize(ref buff, planet_no);
            return buff.Data;
        }
    }

    /// <summary>
    /// Parse-only counterpart with type code 10278; the same layout as 10276 without the trailing
    /// bool.
    /// </summary>
    public class ReSetPlayerStageInfoAck : PacketBase
    {
        public ulong account_no;
        public Int16 mission_grade;
        public Int16 planet_no;
        public Int16 stage_no;

        public ReSetPlayerStageInfoAck() : base() { this.type = 10278; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            account_no = (ulong)Deserialize(ref buff, account_no);            mission_grade = (Int16)Deserialize(ref buff, mission_grade);            planet_no = (Int16)Deserialize(ref buff, planet_no);            stage_no = (Int16)Deserialize(ref buff, stage_no);        }
    }

    /// <summary>
    /// Type code 10279. The body is account_no (8 bytes), gateway_no as a signed Int16 (2) and
    /// achievement_key as Int16 (2).
    /// </summary>
    public class ReceivePlayerAchievementRewardReq : PacketBase
    {
        public ulong account_no;
        public  Int16 gateway_no;
        public Int16 achievement_key;

        public ReceivePlayerAchievementRewardReq() : base() { this.type = 10279; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            Serialize(ref buff, account_no);            Serialize(ref buff, gateway_no);            Serialize(ref buff, achievement_key);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10280. Here achievement_key is read as UInt16, still 2 bytes, so the following
    /// Int32 fields line up.
    /// </summary>
    public class ReceivePlayerAchievementRewardAck : PacketBase
    {
        public ulong account_no;
        public  UInt16 achievement_key;
        public Int32 result_honor;
        public Int32 result_gold;
        public Int32 result_carat_paid;
        public Int32 result_carat_reward;

        public ReceivePlayerAchievementRewardAck() : base() { this.type = 10280; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // After the 8-byte account_no, reads 2 bytes for the key and then four 4-byte Int32
            // totals: 2 + 16 = 18 more bytes.
            account_no = (ulong)Deserialize(ref buff, account_no);            achievement_key = (UInt16)Deserialize(ref buff, achievement_key);            result_honor = (Int32)Deserialize(ref buff, result_honor);            result_gold = (Int32)Deserialize(ref buff, result_gold);            result_carat_paid = (Int32)Deserialize(ref buff, result_carat_paid);            result_carat_reward = (Int32)Deserialize(ref buff, result_carat_reward);        }
    }

    /// <summary>
    /// Type code 10355. Unlike the other requests, gateway_no is a 4-byte uint, so the body is 8 +
    /// 4 + 8 + one Byte-case value for level.
    /// </summary>
    public class HeroLevelUpReq : PacketBase
    {
        public ulong account_no;
        public uint gateway_no;
        public ulong hero_no;
        public byte level;

        public HeroLevelUpReq() : base() { this.type = 10355; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            // level goes through the Byte case of Serialize, which widens it to Int16 before
            // converting.
            Serialize(ref buff, account_no);            Serialize(ref buff, gateway_no);            Serialize(ref buff, hero_no);            Serialize(ref buff, level);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10281: account_no followed by one Int16.
    /// </summary>
    public class StartTutorialAck : PacketBase
    {
        public ulong account_no;
        public  Int16 tutorial_key;

        public StartTutorialAck() : base() { this.type = 10281; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            account_no = (ulong)Deserialize(ref buff, account_no);            tutorial_key = (Int16)Deserialize(ref buff, tutorial_key);        }
    }

    /// <summary>
    /// Type code 10282: account_no followed by a fixed run of 33 UInt16 values.
    /// </summary>
    public class GetTutorialInfoAck : PacketBase
    {
        public ulong account_no;
        /// <summary>
        /// Preallocated with 33 slots because ByteToPacket writes into existing indices instead of
        /// replacing the array.
        /// </summary>
        public  UInt16[] tutorial_index = new UInt16[33];

        public GetTutorialInfoAck() : base() { this.type = 10282; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // The loop bound is the constant 33, not the array length, so it always reads 33 × 2 =
            // 66 bytes after account_no. Assigning a shorter array to tutorial_index would make
            // this loop throw IndexOutOfRangeException.
            account_no = (ulong)Deserialize(ref buff, account_no);            for(int begin=0;begin<33;begin++) {tutorial_index[begin] = (UInt16)Deserialize(ref buff, tutorial_index[begin]);}        }
    }

    /// <summary>
    /// Type code 10283: two 8-byte values followed by a UInt16.
    /// </summary>
    public class TutorialHeroRewardAck : PacketBase
    {
        public ulong tmp1;
        public ulong hero_no;
        public  UInt16 hero_key;

        public TutorialHeroRewardAck() : base() { this.type = 10283; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            tmp1 = (ulong)Deserialize(ref buff, tmp1);            hero_no = (ulong)Deserialize(ref buff, hero_no);            hero_key = (UInt16)Deserialize(ref buff, hero_key);        }
    }

    /// <summary>
    /// Type code 10284. The name goes out as a fixed block of 13 chars.
    /// </summary>
    public class TutorialChangeNickNameReq : PacketBase
    {
        public ulong tmp1;
        public Int16 tmp2;
        /// <summary>
        /// Always 13 elements on the wire. Unused slots keep their default '\0', and a longer array
        /// would send more chars than a peer expecting 13 reads.
        /// </summary>
        public  char[] name = new char[13];

        public TutorialChangeNickNameReq() : base() { this.type = 10284; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            // The Char[] case writes every element as its 2-byte UTF-16 code unit, so name costs
            // 13 × 2 = 26 bytes whatever text it holds.
            Serialize(ref buff, tmp1);            Serialize(ref buff, tmp2);            Serialize(ref buff, name);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10285: tmp1, a result byte, and two fixed 13-char names.
    /// </summary>
    public class TutorialChangeNickNameAck : PacketBase
    {
        public ulong tmp1;
        public byte result;
        public  char[] before_name = new char[13];
        public  char[] name = new char[13];

        public TutorialChangeNickNameAck() : base() { this.type = 10285; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // For Char[] fields, Deserialize returns a new array sized from the current array's
            // length. before_name and name are therefore replaced, and exactly 13 chars are read
            // for each.
            tmp1 = (ulong)Deserialize(ref buff, tmp1);            result = (byte)Deserialize(ref buff, result);            before_name = (char[])Deserialize(ref buff, before_name);            name = (char[])Deserialize(ref buff, name);        }
    }

    /// <summary>
    /// Type code 10286: an 8-byte value and a UInt16.
    /// </summary>
    public class TermProductInfoReq : PacketBase
    {
        public ulong tmp1;
        public  UInt16 tmp2;

        public TermProductInfoReq() : base() { this.type = 10286; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            Serialize(ref buff, tmp1);            Serialize(ref buff, tmp2);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10287. The body holds ten fixed TermProductionInfo entries plus count,
    /// remaining-seconds and sequence fields.
    /// </summary>
    public class TermProductInfoAck : PacketBase
    {
        public ulong tmp1;
        public  byte term_product_info_count;
        public  Int64 next_day_remain_sec;
        public  byte sequence;
        /// <summary>
        /// Fixed at 10 slots. The constructor fills each slot because ByteToPacket calls
        /// Deserialize on existing instances, and a null slot would throw.
        /// </summary>
        public TermProductionInfo[] term_product_info = new TermProductionInfo[10];

        public TermProductInfoAck() : base() 
        { 
            this.type = 10287;
            {for(int begin=0;begin<10;begin++) {term_product_info[begin] = new TermProductionInfo();}}
        }


        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // Wire order differs from declaration order: tmp1, then all 10 entries, then
            // term_product_info_count, next_day_remain_sec (8 bytes) and sequence. All ten entries
            // are consumed regardless of the count value.
            tmp1 = (ulong)Deserialize(ref buff, tmp1);            {for(int begin=0;begin<10;begin++) {term_product_info[begin].Deserialize(ref buff);}}            term_product_info_count = (byte)Deserialize(ref buff, term_product_info_count);            next_day_remain_sec = (Int64)Deserialize(ref buff, next_day_remain_sec);            sequence = (byte)Deserialize(ref buff, sequence);        }
    }

    /// <summary>
    /// Type code 10288: tmp1, tmp2 and a UInt16 product_key.
    /// </summary>
    public class GetLegendHeroRandomShopReq : PacketBase
    {
        public ulong tmp1;
        public  UInt16 tmp2;
        public  UInt16 product_key;

        public GetLegendHeroRandomShopReq() : base() { this.type = 10288; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            Serialize(ref buff, tmp1);            Serialize(ref buff, tmp2);            Serialize(ref buff, product_key);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10289. It embeds one LegendRandomShopInfo structure in the middle of its body.
    /// </summary>
    public class GetLegendHeroRandomShopAck : PacketBase
    {
        public ulong tmp1;
        public byte result;
        public UInt16 product_key;
        public UInt16 purchase_hero_key;
        /// <summary>
        /// Allocated up front because ByteToPacket fills this instance in place through its own
        /// Deserialize.
        /// </summary>
        public LegendRandomShopInfo player_random_shop_info = new LegendRandomShopInfo();

        public GetLegendHeroRandomShopAck() : base() { this.type = 10289; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // purchase_hero_key is read after the nested shop info, although it is declared before
            // it. The nested structure's byte size therefore decides where purchase_hero_key is
            // found.
            tmp1 = (ulong)Deserialize(ref buff, tmp1);            result = (byte)Deserialize(ref buff, result);            product_key = (UInt16)Deserialize(ref buff, product_key);            player_random_shop_info.Deserialize(ref buff);            purchase_hero_key = (UInt16)Deserialize(ref buff, purchase_hero_key);        }
    }

    /// <summary>
    /// Type code 10290. The body is 8 + 2 + 2 + 4 = 16 bytes, with use_carat as a 4-byte Int32.
    /// </summary>
    public class ResetLegendHeroRandomShopReq : PacketBase
    {
        public ulong tmp1;
        public  UInt16 tmp2;
        public  UInt16 product_type;
        public  Int32 use_carat;

        public ResetLegendHeroRandomShopReq() : base() { this.type = 10290; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            Serialize(ref buff, tmp1);            Serialize(ref buff, tmp2);            Serialize(ref buff, product_type);            Serialize(ref buff, use_carat);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10291. The nested shop info sits between product_type and the two Int32 carat
    /// fields.
    /// </summary>
    public class ResetLegendHeroRandomShopAck : PacketBase
    {
        public ulong tmp1;
        public byte result;
        public UInt16 product_type;
        public LegendRandomShopInfo player_random_shop_info = new LegendRandomShopInfo();
        public Int32 carat_purchase;
        public Int32 carat_reward;

        public ResetLegendHeroRandomShopAck() : base() { this.type = 10291; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // Wire order: tmp1, result, product_type, the shop info structure, carat_purchase,
            // carat_reward.
            tmp1 = (ulong)Deserialize(ref buff, tmp1);            result = (byte)Deserialize(ref buff, result);            product_type = (UInt16)Deserialize(ref buff, product_type);            player_random_shop_info.Deserialize(ref buff);            carat_purchase = (Int32)Deserialize(ref buff, carat_purchase);            carat_reward = (Int32)Deserialize(ref buff, carat_reward);        }
    }

    /// <summary>
    /// Type code 10292. The body holds 20 fixed ProductBuyCountInfo entries followed by a count and
    /// a sequence byte.
    /// </summary>
    public class ProductBuyCountInfoAck : PacketBase
    {
        public ulong tmp1;
        public  byte info_cnt;
        public  byte sequence;
        /// <summary>
        /// Twenty slots, each filled in the constructor so ByteToPacket can call Deserialize on
        /// them.
        /// </summary>
        public ProductBuyCountInfo[] info = new ProductBuyCountInfo[20];

        public ProductBuyCountInfoAck() : base() 
        { 
            this.type = 10292;
            {for(int begin=0;begin<20;begin++) {info[begin] = new ProductBuyCountInfo();}}
        }


        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            // All 20 entries are read before info_cnt, so the count is only known after the whole
            // block is consumed.
            tmp1 = (ulong)Deserialize(ref buff, tmp1);            {for(int begin=0;begin<20;begin++) {info[begin].Deserialize(ref buff);}}            info_cnt = (byte)Deserialize(ref buff, info_cnt);            sequence = (byte)Deserialize(ref buff, sequence);        }
    }

    /// <summary>
    /// Type code 10293: tmp1, tmp2 and two UInt16 client values, 8 + 2 + 2 + 2 = 14 bytes.
    /// </summary>
    public class UpdateEnergyStaminaReq : PacketBase
    {
        public ulong tmp1;
        public  UInt16 tmp2;
        public  UInt16 client_energy;
        public  UInt16 client_stamina;

        public UpdateEnergyStaminaReq() : base() { this.type = 10293; }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            Serialize(ref buff);

            Serialize(ref buff, tmp1);            Serialize(ref buff, tmp2);            Serialize(ref buff, client_energy);            Serialize(ref buff, client_stamina);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 10294: tmp1 followed by four UInt16 values.
    /// </summary>
    public class UpdateEnergyStaminaAck : PacketBase
    {
        public ulong tmp1;
        public  UInt16 energy;
        public  UInt16 stamina;
        public  UInt16 next_energy_update_second;
        public  UInt16 next_stamina_update_second;

        public UpdateEnergyStaminaAck() : base() { this.type = 10294; }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            Deserialize(ref buff);

            tmp1 = (ulong)Deserialize(ref buff, tmp1);            energy = (UInt16)Deserialize(ref buff, energy);            stamina = (UInt16)Deserialize(ref buff, stamina);            next_energy_update_second = (UInt16)Deserialize(ref buff, next_energy_update_second);            next_stamina_update_second = (UInt16)Deserialize(ref buff, next_stamina_update_second);        }
    }

    /// <summary>
    /// Converts one primitive value or primitive array at a time, choosing the conversion from the
    /// value's runtime type name. Serialize appends the converted bytes to a ByteStream;
    /// Deserialize reads bytes of the same type back out.
    /// </summary>
    public class SerializedObject
    {
        // serialize function
        public void Serialize(ref ByteStream buffer, System.Object obj)
        {
            // Stays null if no case matches or a conversion throws before assigning it; it is
            // added to buffer either way.
            ByteStream stream = null;

            try
            {
                // Type derives from MemberInfo, so this is Type.Name: "Int32" for int and
                // "Int32[]" for int[]. Enums and other types fall to default, and a null obj
                // throws here and is caught below.
                switch (((MemberInfo)obj.GetType()).Name)
                {
                    case "Boolean": // 1 byte
                        // BitConverter.GetBytes(bool) yields a single byte, 1 for true and 0 for
                        // false.
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToBoolean(obj)));
                        break;
                    case "Boolean[]": // 1 byte
                        bool[] booleanTemp = (bool[])obj;

                        // Sized from the element count; each element is then written as the
                        // one-byte GetBytes result.
                        stream = new ByteStream(booleanTemp.Length);

                        foreach (var booleanTemp2 in booleanTemp)
                        {
                            stream.Write(BitConverter.GetBytes(booleanTemp2), ConvertType.BOOL_SIZE);
                        }

                        break;
                    case "Char": // 2 byte
                        // A char is written as its 2-byte UTF-16 code unit in host byte order.
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToChar(obj)));
                        break;
                    case "Char[]": // 2 byte
                        char[] charTemp = (char[])obj;

                        // Capacity is CHAR_SIZE per element; the Write calls below then append
                        // each element's bytes in array order.
                        stream = new ByteStream(ConvertType.CHAR_SIZE * charTemp.Length);

                        foreach (var charTemp2 in charTemp)
                        {
                            stream.Write(BitConverter.GetBytes(charTemp2), ConvertType.CHAR_SIZE);
                        }
                        break;

                    case "SByte": // 1 byte, as Deserialize reads it
                        // Reinterprets the sbyte's bits as a byte: -1 becomes 255, then Int16 255,
                        // whose GetBytes output on a little-endian host is FF 00. Deserialize's
                        // SByte case casts that first byte back to -1.
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToInt16(unchecked((byte)(sbyte)obj))), ConvertType.U_CHAR_SIZE);
                        break;
                    case "Byte": // 1 byte
                        // Widens the byte to a 2-byte Int16 before GetBytes and hands U_CHAR_SIZE
                        // to ByteStream as the length to use. For 200 on a little-endian host,
                        // GetBytes gives C8 00, so the value byte comes first.
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToInt16(Convert.ToByte(obj))), ConvertType.U_CHAR_SIZE);
                        break;
                    case "Byte[]": // 1 byte
                        byte[] byteTemp = (byte[])obj;

                        stream = new ByteStream(byteTemp.Length);
                        
                        foreach (var byteTemp2 in byteTemp)
                        {
                            // Each element goes through the same Int16 widening as a single byte.
                            stream.Write(BitConverter.GetBytes(Convert.ToInt16(byteTemp2)), ConvertType.U_CHAR_SIZE);
                        }
                        break;
                    case "UInt16": // 2 byte
                        // Two bytes in host byte order. For example, 10277 on a little-endian host
                        // is 25 28.
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToUInt16(obj)));
                        break;
                    case "UInt16[]": // 2 byte
                        ushort[] ushortTemp = (ushort[])obj;

                        // Array cases allocate element size × length up front and then append each
                        // element in index order; no length prefix is written.
                        stream = new ByteStream(ConvertType.U_SHORT_SIZE * ushortTemp.Length);

                        foreach (var ushortTemp2 in ushortTemp)
                        {     
                            stream.Write(BitConverter.GetBytes(ushortTemp2), ConvertType.U_SHORT_SIZE);
                        }
                        break;
                    case "Int16": // 2 byte
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToInt16(obj)));
                        break;
                    case "Int16[]": // 2 byte
                        short[] shortTemp = (short[])obj;

                        stream = new ByteStream(ConvertType.SHORT_SIZE * shortTemp.Length);

                        foreach (var shortTemp2 in shortTemp)
                        {
                            stream.Write(BitConverter.GetBytes(shortTemp2), ConvertType.SHORT_SIZE);
                        }
                        break;

                    // The scalar cases from here down follow one pattern: Convert to the exact
                    // type, then GetBytes. That gives 4 bytes for UInt32, Int32 and Single and 8
                    // for UInt64, Int64 and Double, all in host byte order.
                    case "UInt32": // 4 byte
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToUInt32(obj)));
                        break;
                    case "UInt32[]": // 4 byte
                        uint[] uintTemp = (uint[])obj;

                        stream = new ByteStream(ConvertType.U_INT_SIZE * uintTemp.Length);

                        foreach (var uintTemp2 in uintTemp)
                        {
                            stream.Write(BitConverter.GetBytes(uintTemp2), ConvertType.U_INT_SIZE);
                        } 
                        break;
                    case "Int32": // 4 byte
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToInt32(obj)));
                        break;
                    case "Int32[]": // 4 byte
                        int[] intTemp = (int[])obj;

                        stream = new ByteStream(ConvertType.INT_SIZE * intTemp.Length);

                        foreach (var intTemp2 in intTemp)
                        {
                            stream.Write(BitConverter.GetBytes(intTemp2), ConvertType.INT_SIZE);
                        }
                        break;

                    case "UInt64": // 8 byte
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToUInt64(obj)));
                        break;
                    case "UInt64[]": // 8 byte
                        ulong[] ulongTemp = (ulong[])obj;

                        stream = new ByteStream(ConvertType.U_LONG_SIZE * ulongTemp.Length);

                        foreach (var ulongTemp2 in ulongTemp)
                        {
                            stream.Write(BitConverter.GetBytes(ulongTemp2), ConvertType.U_LONG_SIZE);  
                        }

                        break;
                    case "Int64": // 8 byte
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToInt64(obj)));
                        break;
                    case "Int64[]":  // 8 byte
                        long[] longTemp = (long[])obj;

                        stream = new ByteStream(ConvertType.LONG_SIZE * longTemp.Length);

                        foreach (var longTemp2 in longTemp)
                        {
                            stream.Write(BitConverter.GetBytes(longTemp2), ConvertType.LONG_SIZE);
                        }
                        break;

                    case "Single": // 4 byte
                        // Single and Double are written as their IEEE 754 bit patterns.
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToSingle(obj)));
                        break;
                    case "Single[]": // 4 byte
                        float[] floatTemp = (float[])obj;

                        stream = new ByteStream(ConvertType.FLOAT_SIZE * floatTemp.Length);

                        foreach (var floatTemp2 in floatTemp)
                        {
                            stream.Write(BitConverter.GetBytes(floatTemp2), ConvertType.FLOAT_SIZE);
                        }
                        break;
                    case "Double": // 8 byte
                        stream = new ByteStream(BitConverter.GetBytes(Convert.ToDouble(obj)));
                        break;
                    case "Double[]": // 8 byte
                        double[] doubleTemp = (double[])obj;

                        stream = new ByteStream(ConvertType.DOUBLE_SIZE * doubleTemp.Length);

                        foreach (var doubleTemp2 in doubleTemp)
                        {
                            stream.Write(BitConverter.GetBytes(doubleTemp2), ConvertType.DOUBLE_SIZE);
                        }
                        break;

                    default:
                        // Only logged, not thrown, so PacketToByte still returns bytes without
                        // this field's value.
                        fcDebug.Log("Unknown primitive type where serialize!!!", "None"); // 잘못된 자료형이 들어왔다.
                        break;
                }
            }
            catch(Exception e)
            {
                // Exceptions such as a null obj are logged and swallowed, so the caller cannot
                // tell that the field failed.
                fcDebug.Log("Serialize Exception!!! ( " + e + " )", "None");
            }
            
            // buffer is passed by ref so that the reassignment done by += is visible in the
            // caller's variable.
            buffer += stream;
        }

        // deserialize function
        public System.Object Deserialize(ref ByteStream buffer, System.Object obj)
        {
            // Stays null when the type is unknown or a read throws. Callers unbox the result
            // straight to a value type, so a null here makes their cast throw
            // NullReferenceException.
            System.Object _object = null;
            try
            {
                // Only obj's type is used for scalars, and for arrays only its Length; the values
                // it holds are ignored.
                switch (((MemberInfo)obj.GetType()).Name)
                {
                    case "Boolean": // 1 byte
                        _object = new bool();
                        // ToBoolean returns true for any nonzero byte, so 2 reads back as true.
                        _object = BitConverter.ToBoolean(buffer.Read(ConvertType.BOOL_SIZE), 0);
                        break;
                    case "Boolean[]": // 1 byte
                        bool[] booleanTemp = (bool[])obj;

                        // The result is a new array with the template's length, and one element is
                        // read per slot.
                        _object = new bool[booleanTemp.Length];
                        for (int indexi = 0; indexi < booleanTemp.Length; ++indexi)
                        {
                            ((bool[])_object)[indexi] = BitConverter.ToBoolean(buffer.Read(ConvertType.BOOL_SIZE), 0);
                            // 하나의 덩어리를 할당시켜주고 인덱스를 통해 넣어준다 (boolean 배열에 1만큼씩 짤라서 넣어줌) 
                        }
                        break;
                    case "Char": // 2 byte
                        _object = new char();
                        // Reads CHAR_SIZE bytes and decodes them as one UTF-16 code unit.
                        _object = BitConverter.ToChar(buffer.Read(ConvertType.CHAR_SIZE), 0);
                        break;
                    case "Char[]": // 2 byte
                        char[] charTemp = (char[])obj;

                        _object = new char[charTemp.Length];
                        for (int indexi = 0; indexi < charTemp.Length; ++indexi)
                        {
                            ((char[])_object)[indexi] = BitConverter.ToChar(buffer.Read(ConvertType.CHAR_SIZE), 0);
                        }
                        break;

                    case "SByte": // 1 byte
                        _object = new sbyte();
                        // Casting the first byte to sbyte in the default unchecked context turns
                        // 255 back into -1.
                        _object = (sbyte)buffer.Read(ConvertType.U_CHAR_SIZE)[0];
                        break;
                    case "SByte[]": // 1 byte
                        sbyte[] sbyteTemp = (sbyte[])obj;

                        _object = new sbyte[sbyteTemp.Length];
                        Array.Copy(buffer.Read(sbyteTemp.Length), (sbyte[])_object, sbyteTemp.Length);
                        break;
                    case "Byte": // 1 byte
                        _object = new byte();
                        // Reads U_CHAR_SIZE bytes and keeps only the first. This matches
                        // Serialize's widened Byte case, where the value byte comes first on a
                        // little-endian host.
                        _object = buffer.Read(ConvertType.U_CHAR_SIZE)[0];
                        break;
                    case "Byte[]": // 1 byte
                        byte[] byteTemp = (byte[])obj;

                        _object = new byte[byteTemp.Length];
                        // Reads the whole array in a single Read call of byteTemp.Length bytes and
                        // copies it into the new array.
                        Array.Copy(buffer.Read(byteTemp.Length), (byte[])_object, byteTemp.Length);
                        break;

                    case "UInt16": // 2 byte
                        _object = new UInt16();
                        // Reads U_SHORT_SIZE bytes in host byte order. On a little-endian host,
                        // bytes 25 28 give 10277.
                        _object = BitConverter.ToUInt16(buffer.Read(ConvertType.U_SHORT_SIZE), 0);
                        break;
                    case "UInt16[]": // 2 byte
                        ushort[] ushortTemp = (ushort[])obj;

                        _object = new ushort[ushortTemp.Length];
                        // One Read per element, so the bytes consumed equal U_SHORT_SIZE times the
                        // template length.
                        for (int indexi = 0; indexi < ushortTemp.Length; ++indexi)
                        {
                            ((ushort[])_object)[indexi] = BitConverter.ToUInt16(buffer.Read(ConvertType.U_SHORT_SIZE), 0);
                        }
                        break;
                    case "Int16": // 2 byte
                        _object = new Int16();
                        _object = BitConverter.ToInt16(buffer.Read(ConvertType.SHORT_SIZE), 0);
                        break;
                    case "Int16[]": // 2 byte
                        short[] shortTemp = (short[])obj;

                        _object = new short[shortTemp.Length];
                        for (int indexi = 0; indexi < shortTemp.Length; ++indexi)
                        {
                            ((short[])_object)[indexi] = BitConverter.ToInt16(buffer.Read(ConvertType.SHORT_SIZE), 0);
                        }
                        break;

                    case "UInt32": // 4 byte
                        _object = new UInt32();
                        _object = BitConverter.ToUInt32(buffer.Read(ConvertType.U_INT_SIZE), 0);
                        break;
                    case "UInt32[]": // 4 byte
                        uint[] uintTemp = (uint[])obj;

                        _object = new uint[uintTemp.Length];
                        for (int indexi = 0; indexi < uintTemp.Length; ++indexi)
                        {
                            ((uint[])_object)[indexi] = BitConverter.ToUInt32(buffer.Read(ConvertType.U_INT_SIZE), 0); 
                        }
                        break;
                    case "Int32": // 4 byte
                        _object = new Int32();
                        // int fields reach this case because int's runtime type name is "Int32".
                        _object = BitConverter.ToInt32(buffer.Read(ConvertType.INT_SIZE), 0);
                        break;
                    case "Int32[]": // 4 byte
                        int[] intTemp = (int[])obj;

                        _object = new int[intTemp.Length];
                        for (int indexi = 0; indexi < intTemp.Length; ++indexi)
                        {
                            ((int[])_object)[indexi] = BitConverter.ToInt32(buffer.Read(ConvertType.INT_SIZE), 0);
                        }
                        break;

                    case "UInt64": // 8 byte
                        _object = new UInt64();
                        // 8 bytes; account_no and raid_no fields are decoded here.
                        _object = BitConverter.ToUInt64(buffer.Read(ConvertType.U_LONG_SIZE), 0);
                        break;
                    case "UInt64[]": // 8 byte
                        ulong[] ulongTemp = (ulong[])obj;

                        _object = new ulong[ulongTemp.Length];
                        for (int indexi = 0; indexi < ulongTemp.Length; ++indexi)
                        {
                            ((ulong[])_object)[indexi] = BitConverter.ToUInt64(buffer.Read(ConvertType.U_LONG_SIZE), 0);
                        }
                        break;
                    case "Int64": // 8 byte
                        _object = new Int64();
                        _object = BitConverter.ToInt64(buffer.Read(ConvertType.LONG_SIZE), 0);
                        break;
                    case "Int64[]": // 8 byte
                        long[] longTemp = (long[])obj;

                        _object = new long[longTemp.Length];
                        for (int indexi = 0; indexi < longTemp.Length; ++indexi)
                        {
                            ((long[])_object)[indexi] = BitConverter.ToInt64(buffer.Read(ConvertType.LONG_SIZE), 0);
                        }
                        break;

                    case "Single": // 4 byte
                        _object = new Single();
                        // Rebuilds the float from the 4-byte IEEE 754 pattern written by
                        // Serialize's Single case.
                        _object = BitConverter.ToSingle(buffer.Read(ConvertType.FLOAT_SIZE), 0);
                        break;
                    case "Single[]": // 4 byte
                        float[] floatTemp = (float[])obj;

                        _object = new float[floatTemp.Length];
                        for (int indexi = 0; indexi < floatTemp.Length; ++indexi)
                        {
                            ((float[])_object)[indexi] = BitConverter.ToSingle(buffer.Read(ConvertType.FLOAT_SIZE), 0);
                        }
                        break;
                    case "Double": // 8 byte
                        _object = new Double();
                        _object = BitConverter.ToDouble(buffer.Read(ConvertType.DOUBLE_SIZE), 0);
                        break;
                    case "Double[]": // 8 byte
                        double[] doubleTemp = (double[])obj;

                        _object = new double[doubleTemp.Length];
                        for (int indexi = 0; indexi < doubleTemp.Length; ++indexi)
                        {
                            ((double[])_object)[indexi] = BitConverter.ToDouble(buffer.Read(ConvertType.DOUBLE_SIZE), 0);
                        }
                        break;
                    default:
                        // Returns null for this value after logging.
                        fcDebug.Log("Unknown primitive type where deserialize!!! TypeName : " + obj.GetType().Name, "None"); 
                        // 잘못된 자료형이 들어왔다.
                        break;
                }
            }

            catch(Exception e)
            {
                // After a caught exception the method still returns, with _object null or with
                // whatever was assigned before the failure.
                fcDebug.Log("Deserialize Exception!!! ( " + e + " )", "None");
            }

            // Returned boxed; callers must unbox to the exact type of the case that ran.
            return _object;
        }  
    }

    /// <summary>
    /// Header shared by every message. Its one-argument Serialize and Deserialize overloads handle
    /// only the header, while the two-argument ones inherited from SerializedObject handle a single
    /// value.
    /// </summary>
    public class PacketBase : SerializedObject
    {
        /// <summary>
        /// The PacketToByte methods never assign this field, so it is written as whatever value it
        /// holds, 0 unless a caller sets it.
        /// </summary>
        public ushort body_size;
        /// <summary>
        /// The message code each subclass constructor sets. On parse it is overwritten with the
        /// value from the bytes.
        /// </summary>
        public ushort type;
        /// <summary>
        /// A byte on the wire, converted through the Byte case.
        /// </summary>
        public byte encrypted;

        /// <summary>
        /// Writes the header in the order body_size, type, encrypted; Deserialize reads it back in
        /// that same order.
        /// </summary>
        public void Serialize(ref ByteStream buff)
        {
            Serialize(ref buff, body_size);
            Serialize(ref buff, type);
            Serialize(ref buff, encrypted);
        }
        /// <summary>
        /// Consumes the header from a stream the caller keeps using, so body fields can follow on
        /// the same buff.
        /// </summary>
        public void Deserialize(ref ByteStream buff)
        {
            body_size = (ushort)Deserialize(ref buff, body_size);
            type = (ushort)Deserialize(ref buff, type);
            encrypted = (byte)Deserialize(ref buff, encrypted);
        }

        /// <summary>
        /// Reads only the header from a fresh stream over the raw bytes. This gives type and
        /// body_size without first choosing a message class.
        /// </summary>
        public void Deserialize(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            body_size = (ushort)Deserialize(ref buff, body_size);
            type = (ushort)Deserialize(ref buff, type);
            encrypted = (byte)Deserialize(ref buff, encrypted);
        }
    }

    /// <summary>
    /// Type code 12001. The body is 8 + 2 + 2 + 2 + byte + 4 + 2 + 4, with tmp1 signed here though
    /// it is still 8 bytes.
    /// </summary>
    public class AddWantedAck : PacketBase
    {
        public Int64 tmp1;
        public UInt16 planet;
        public UInt16 stage;
        public UInt16 enemy;
        public byte grade;
        public UInt32 hp;
        public UInt16 point;
        public UInt32 expire_time_sec;

        /// <summary>
        /// Without an explicit base call, the parameterless PacketBase constructor still runs
        /// before type is set.
        /// </summary>
        public AddWantedAck()
        {
            this.type = 12001;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            // this.Deserialize with one argument is the header overload; the two-argument calls
            // below decode single fields.
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.planet = (UInt16)this.Deserialize(ref buff, this.planet);
            this.stage = (UInt16)this.Deserialize(ref buff, this.stage);
            this.enemy = (UInt16)this.Deserialize(ref buff, this.enemy);
            // grade is taken from the first byte of a U_CHAR_SIZE read.
            this.grade = (byte)this.Deserialize(ref buff, this.grade);
            this.hp = (UInt32)this.Deserialize(ref buff, this.hp);
            this.point = (UInt16)this.Deserialize(ref buff, this.point);
            this.expire_time_sec = (UInt32)this.Deserialize(ref buff, this.expire_time_sec);
        }
    }

    /// <summary>
    /// Type code 12002: tmp1, planet, then two single-byte values.
    /// </summary>
    public class CompleteWantedAck : PacketBase
    {
        public Int64 tmp1;
        public UInt16 planet;
        public byte grade;
        public byte reason;

        public CompleteWantedAck()
        {
            this.type = 12002;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.planet = (UInt16)this.Deserialize(ref buff, this.planet);
            this.grade = (byte)this.Deserialize(ref buff, this.grade);
            this.reason = (byte)this.Deserialize(ref buff, this.reason);
        }
    }

    /// <summary>
    /// Type code 12003: tmp1, planet, grade, then a 4-byte UInt32 result.
    /// </summary>
    public class AddPointWantedAck : PacketBase
    {
        public Int64 tmp1;
        public UInt16 planet;
        public byte grade;
        public UInt32 result_point;

        public AddPointWantedAck()
        {
            this.type = 12003;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.planet = (UInt16)this.Deserialize(ref buff, this.planet);
            this.grade = (byte)this.Deserialize(ref buff, this.grade);
            this.result_point = (UInt32)this.Deserialize(ref buff, this.result_point);
        }
    }

    /// <summary>
    /// Type code 12004, with the same layout as 12003 but for a different value.
    /// </summary>
    public class AddHpWantedAck : PacketBase
    {
        public Int64 tmp1;
        public UInt16 planet;
        public byte grade;
        public UInt32 result_hp;

        public AddHpWantedAck()
        {
            this.type = 12004;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.planet = (UInt16)this.Deserialize(ref buff, this.planet);
            this.grade = (byte)this.Deserialize(ref buff, this.grade);
            this.result_hp = (UInt32)this.Deserialize(ref buff, this.result_hp);
        }
    }

    /// <summary>
    /// Type code 12005: tmp1, planet, grade and a 4-byte hp.
    /// </summary>
    public class WantedInfoAck : PacketBase
    {
        public Int64 tmp1;
        public UInt16 planet;
        public byte grade;
        public UInt32 hp;

        public WantedInfoAck()
        {
            this.type = 12005;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.planet = (UInt16)this.Deserialize(ref buff, this.planet);
            this.grade = (byte)this.Deserialize(ref buff, this.grade);
            this.hp = (UInt32)this.Deserialize(ref buff, this.hp);
        }
    }

    /// <summary>
    /// Type code 12006. The body is 8 + 2 + 2 bytes plus one Byte-case value for grade.
    /// </summary>
    public class CancelWantedReq : PacketBase
    {
        public Int64 tmp1;
        public Int16 tmp2;
        public UInt16 planet;
        public byte grade;

        public CancelWantedReq()
        {
            this.type = 12006;
        }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            this.Serialize(ref buff);

            // Written in the order tmp1, tmp2, planet, grade; the peer must read in exactly this
            // order.
            this.Serialize(ref buff, this.tmp1);
            this.Serialize(ref buff, this.tmp2);
            this.Serialize(ref buff, this.planet);
            this.Serialize(ref buff, this.grade);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 12007: tmp1, planet and grade.
    /// </summary>
    public class CancelWantedAck : PacketBase
    {
        public Int64 tmp1;
        public UInt16 planet;
        public byte grade;

        public CancelWantedAck()
        {
            this.type = 12007;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.planet = (UInt16)this.Deserialize(ref buff, this.planet);
            this.grade = (byte)this.Deserialize(ref buff, this.grade);
        }
    }

    /// <summary>
    /// Type code 11306: two 8-byte values, raid_no unsigned and next_start_time signed.
    /// </summary>
    public class NotifyFinishWorldRaidAck : PacketBase
    {
        public UInt64 raid_no;
        public Int64 next_start_time;

        public NotifyFinishWorldRaidAck()
        {
            this.type = 11306;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.raid_no = (UInt64)this.Deserialize(ref buff, this.raid_no);
            this.next_start_time = (Int64)this.Deserialize(ref buff, this.next_start_time);
        }
    }

    /// <summary>
    /// Type code 11308. The body is only tmp1 and tmp2, 8 + 2 = 10 bytes.
    /// </summary>
    public class GetWorldRaidInfoReq : PacketBase
    {
        public Int64 tmp1;
        public Int16 tmp2;

        public GetWorldRaidInfoReq()
        {
            this.type = 11308;
        }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            this.Serialize(ref buff);

            this.Serialize(ref buff, this.tmp1);
            this.Serialize(ref buff, this.tmp2);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 11309. Its single-byte fields are interleaved with 4- and 8-byte values, so
    /// reading them in this exact order keeps every later field aligned.
    /// </summary>
    public class GetWorldRaidInfoAck : PacketBase
    {
        public Int64 tmp1;
        public byte boss_hp;
        public UInt32 total_participant; //전체 참가 인원
        public UInt32 player_rank; //전체 Rank
        public UInt64 damage; //최종 Damage
        public byte rewarded;
        public UInt16 attend_count;	//시즌 전체 참여 횟수
        public int grade_participant;	//현재 그룹 참여 인원
        public int total_player_rank;	//전체 그룹 랭크 (평가자 포함)
        public byte raid_grade;	//현재 그룹
        public UInt64 raid_season_no; //레이드 시즌 번호

        public GetWorldRaidInfoAck()
        {
            this.type = 11309;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            this.boss_hp = (byte)this.Deserialize(ref buff, this.boss_hp);
            this.total_participant = (UInt32)this.Deserialize(ref buff, this.total_participant);
            this.player_rank = (UInt32)this.Deserialize(ref buff, this.player_rank);
            this.damage = (UInt64)this.Deserialize(ref buff, this.damage);
            this.rewarded = (byte)this.Deserialize(ref buff, this.rewarded);
            this.attend_count = (UInt16)this.Deserialize(ref buff, this.attend_count);
            // Both int fields are 4-byte Int32 values.
            this.grade_participant = (int)this.Deserialize(ref buff, this.grade_participant);
            this.total_player_rank = (int)this.Deserialize(ref buff, this.total_player_rank);
            this.raid_grade = (byte)this.Deserialize(ref buff, this.raid_grade);
            this.raid_season_no = (UInt64)this.Deserialize(ref buff, this.raid_season_no);
        }
    }

    /// <summary>
    /// Type code 11310: tmp1, tmp2 and a one-byte kind_rank_info.
    /// </summary>
    public class GetWorldRaidRankInfoReq : PacketBase
    {
        public Int64 tmp1;
        public Int16 tmp2;
        public byte kind_rank_info;

        public GetWorldRaidRankInfoReq()
        {
            this.type = 11310;
        }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            this.Serialize(ref buff);

            this.Serialize(ref buff, this.tmp1);
            this.Serialize(ref buff, this.tmp2);
            this.Serialize(ref buff, this.kind_rank_info);
            return buff.Data;
        }
    }

    /// <summary>
    /// Type code 11311. The body holds 20 fixed WorldRaidRankInfo entries, then a count, a sequence
    /// and kind_rank_info.
    /// </summary>
    public class GetWorldRaidRankInfoAck : PacketBase
    {
        public Int64 tmp1;
        public byte raid_data_count;
        public byte sequence;
        public byte kind_rank_info;
        /// <summary>
        /// Twenty slots, created in the constructor so ByteToPacket can fill each one in place.
        /// </summary>
        public WorldRaidRankInfo[] raid_data = new WorldRaidRankInfo[20];

        public GetWorldRaidRankInfoAck()
        {
            this.type = 11311;
            {for(int begin=0;begin<20;begin++) {raid_data[begin] = new WorldRaidRankInfo();}}
        }


        public void ByteToPacket(byte[] data)
        {
            ByteStream buff = new ByteStream(data);
            this.Deserialize(ref buff);

            // After tmp1, all 20 entries are read before raid_data_count, whatever that count
            // turns out to be.
            this.tmp1 = (Int64)this.Deserialize(ref buff, this.tmp1);
            {for(int begin=0;begin<20;begin++) {raid_data[begin].Deserialize(ref buff);}}
            this.raid_data_count = (byte)this.Deserialize(ref buff, this.raid_data_count);
            this.sequence = (byte)this.Deserialize(ref buff, this.sequence);
            this.kind_rank_info = (byte)this.Deserialize(ref buff, this.kind_rank_info);
        }
    }

    /// <summary>
    /// Type code 11312: the same 10-byte body as 11308 under a different code.
    /// </summary>
    public class RequestWorldRaidRewardReq : PacketBase
    {
        public Int64 tmp1;
        public Int16 tmp2;

        public RequestWorldRaidRewardReq()
        {
            this.type = 11312;
        }

        public byte[] PacketToByte()
        {
            ByteStream buff = new ByteStream();
            // Calls the same one-argument header overload as this.Serialize elsewhere; the this
            // prefix makes no difference.
            Serialize(ref buff);

            this.Serialize(ref buff, this.tmp1);
            this.Serialize(ref buff, this.tmp2);
            return buff.Data;
        }
    }
}
