/*
 * Defines world-raid packets: four incoming acknowledgements that decode a byte array into public
 * fields, and one request that encodes its fields into bytes. Decoding builds a ByteStream over
 * the data and reads the PacketBase part first. It then reads each field in declaration order
 * through the base Deserialize overloads, casting each returned value back to the field's type.
 * Encoding mirrors this with Serialize calls and returns the stream's Data. Each constructor
 * stamps base.type with that packet's code.
 */
namespace IxlaBex
{
    public class RequestWorldRaidRewardAck : PacketBase
    {
        public long tmp1;

        public byte result;

        public int carat;

        public uint result_carat;

        public ushort hero_key;

        public RequestWorldRaidRewardAck()
        {
            base.type = 11313;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream data2 = new ByteStream(data);
            // The base part is read before any field, so every field read below starts after it;
            // moving a line changes which bytes fill which field.
            this.Deserialize(ref data2);
            this.tmp1 = (long)base.Deserialize(ref data2, this.tmp1);
            this.result = (byte)base.Deserialize(ref data2, this.result);
            this.carat = (int)base.Deserialize(ref data2, this.carat);
            this.result_carat = (uint)base.Deserialize(ref data2, this.result_carat);
            this.hero_key = (ushort)base.Deserialize(ref data2, this.hero_key);
        }
    }

    public class RaidInfoAck : PacketBase
    {
        public long tmp1;

        public int boss_key;

        public int battle_id;

        public int current_hp;

        public RaidInfoAck()
        {
            base.type = 11314;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream data2 = new ByteStream(data);
            this.Deserialize(ref data2);
            this.tmp1 = (long)base.Deserialize(ref data2, this.tmp1);
            this.boss_key = (int)base.Deserialize(ref data2, this.boss_key);
            this.battle_id = (int)base.Deserialize(ref data2, this.battle_id);
            this.current_hp = (int)base.Deserialize(ref data2, this.current_hp);
        }
    }

    public class WorldRaidBossPowerUpAck : PacketBase
    {
        public long tmp1;

        public WorldRaidBossPowerUpAck()
        {
            base.type = 11315;
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream data2 = new ByteStream(data);
            this.Deserialize(ref data2);
            this.tmp1 = (long)base.Deserialize(ref data2, this.tmp1);
        }
    }

    public class GetGuildWorldRaidRankInfoReq : PacketBase
    {
        public long tmp1;

        public short tmp2;

        public byte guild_raid_data_type;

        public GetGuildWorldRaidRankInfoReq()
        {
            base.type = 11316;
        }

        public byte[] PacketToByte()
        {
            ByteStream stream = new ByteStream();
            this.Serialize(ref stream);
            // The casts select the Serialize overload for each width, and this order must match
            // the order in which the receiver reads the fields.
            this.Serialize(ref stream, (long)this.tmp1);
            this.Serialize(ref stream, (short)this.tmp2);
            this.Serialize(ref stream, (byte)this.guild_raid_data_type);
            return stream.Data;
        }
    }

    public class GetGuildWorldRaidRankInfoAck : PacketBase
    {
        public long tmp1;

        public byte result;

        public byte guild_raid_data_count;

        public GuildWorldRaidRankInfo[] guild_raid_data;

        public byte guild_raid_data_type;

        public GetGuildWorldRaidRankInfoAck()
        {
            base.type = 11317;
            // Fixed at 50 slots; ByteToPacket replaces all 50 with fresh objects on every decode.
            this.guild_raid_data = new GuildWorldRaidRankInfo[50];
        }

        public void ByteToPacket(byte[] data)
        {
            ByteStream data2 = new ByteStream(data);
            this.Deserialize(ref data2);
            this.tmp1 = (long)base.Deserialize(ref data2, this.tmp1);
            this.result = (byte)base.Deserialize(ref data2, this.result);
            // All 50 entries are read unconditionally, because guild_raid_data_count comes after
            // the array in the stream and is not known yet; slots past the count are still filled
            // from the stream.
            for (int i = 0; i < 50; i++)
            {
                this.guild_raid_data[i] = new GuildWorldRaidRankInfo();
                this.guild_raid_data[i].Deserialize(ref data2);
            }
            this.guild_raid_data_count = (byte)base.Deserialize(ref data2, this.guild_raid_data_count);
            this.guild_raid_data_type = (byte)base.Deserialize(ref data2, this.guild_raid_data_type);
        }
    }
}
