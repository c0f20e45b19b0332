/*
 * Decodes a packet tagged 10213 into twenty-one fields read after the leading stream-only call. By
 * name prefix they fall into a raid group, an arena group and a dark group. The reads must stay in
 * this order because fields of different widths sit back to back.
 */
namespace IxlaBex
{
  public class PlayerInfoFinishAck : PacketBase
  {
    public PlayerInfoFinishAck() : base()
    {
      type = 10213;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      // Raid group: season number, a one-byte started value, next start and finish times, a reward
      // byte, next_receive_carat_time and the 16-bit boss key.
      raid_season_no = (ulong)Deserialize(ref stream, raid_season_no);
      raid_started = (byte)Deserialize(ref stream, raid_started);
      next_raid_start_time = (long)Deserialize(ref stream, next_raid_start_time);
      next_raid_finish_time = (long)Deserialize(ref stream, next_raid_finish_time);
      can_receive_reward = (byte)Deserialize(ref stream, can_receive_reward);
      next_receive_carat_time = (long)Deserialize(ref stream, next_receive_carat_time);
      raid_boss_key = (ushort)Deserialize(ref stream, raid_boss_key);
      // The arena group uses an int season number and reads its started byte after its two times,
      // whereas the raid group reads raid_started before them.
      arena_season_no = (int)Deserialize(ref stream, arena_season_no);
      next_arena_start_time = (long)Deserialize(ref stream, next_arena_start_time);
      next_arena_finish_time = (long)Deserialize(ref stream, next_arena_finish_time);
      arena_started = (byte)Deserialize(ref stream, raid_started);
      can_receive_arena_reward = (byte)Deserialize(ref stream, can_receive_arena_reward);
      // The dark group opens with two numbers, an int dark_dungeon_season_no and a ulong
      // dark_raid_no, and ends with is_dark_raid, the only bool in this packet.
      dark_dungeon_season_no = (int)Deserialize(ref stream, dark_dungeon_season_no);
      dark_raid_no = (ulong)Deserialize(ref stream, dark_raid_no);
      dark_raid_started = (byte)Deserialize(ref stream, dark_raid_started);
      next_dark_raid_start_time = (long)Deserialize(ref stream, next_dark_raid_start_time);
      next_dark_raid_finish_time = (long)Deserialize(ref stream, next_dark_raid_finish_time);
      can_receive_dark_raid_reward = (byte)Deserialize(ref stream, can_receive_dark_raid_reward);
      dark_raid_boss_key = (ushort)Deserialize(ref stream, dark_raid_boss_key);
      is_dark_raid = (bool)Deserialize(ref stream, is_dark_raid);
    }

    public long tmp1;
    public ulong raid_season_no;
    public byte raid_started;
    public long next_raid_start_time;
    public long next_raid_finish_time;
    public byte can_receive_reward;
    public long next_receive_carat_time;
    public ushort raid_boss_key;
    public int arena_season_no;
    public long next_arena_start_time;
    public long next_arena_finish_time;
    public byte arena_started;
    public byte can_receive_arena_reward;
    public int dark_dungeon_season_no;
    public ulong dark_raid_no;
    public byte dark_raid_started;
    public long next_dark_raid_start_time;
    public long next_dark_raid_finish_time;
    public byte can_receive_dark_raid_reward;
    public ushort dark_raid_boss_key;
    public bool is_dark_raid;
  }
}
