/*
 * Decodes a packet tagged 10210, one above GetPlayerBattleRecordReq's 10209, into thirteen fields
 * read after the leading stream-only call. Widths vary from one byte to 64 bits, so the sequence
 * of reads fixes where each value starts. After tmp1 come three ushorts, three uints and two more
 * ushorts, then a ulong, a ushort, a byte and a final ushort.
 */
namespace IxlaBex
{
  public class GetPlayerBattleRecordAck : PacketBase
  {
    public GetPlayerBattleRecordAck() : base()
    {
      type = 10210;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      normal_clear_planet_key = (ushort)Deserialize(ref stream, normal_clear_planet_key);
      normal_current_grade = (ushort)Deserialize(ref stream, normal_current_grade);
      normal_clear_stage = (ushort)Deserialize(ref stream, normal_clear_stage);
      timeattack_max_score = (uint)Deserialize(ref stream, timeattack_max_score);
      timeattack_max_clear_stage = (uint)Deserialize(ref stream, timeattack_max_clear_stage);
      timeattack_max_kill_count = (uint)Deserialize(ref stream, timeattack_max_kill_count);
      caronic_dungeon_clear_stage = (ushort)Deserialize(ref stream, caronic_dungeon_clear_stage);
      dark_dungeon_clear_stage = (ushort)Deserialize(ref stream, dark_dungeon_clear_stage);
      // raid_damage is the one unsigned 64-bit field; the raid reads after it mix 16-bit and
      // one-byte values.
      raid_damage = (ulong)Deserialize(ref stream, raid_damage);
      raid_attend_count = (ushort)Deserialize(ref stream, raid_attend_count);
      raid_grade = (byte)Deserialize(ref stream, raid_grade);
      darkraid_attend_count = (ushort)Deserialize(ref stream, darkraid_attend_count);
    }

    public long tmp1;
    public ushort normal_clear_planet_key;
    public ushort normal_current_grade;
    public ushort normal_clear_stage;
    public uint timeattack_max_score;
    public uint timeattack_max_clear_stage;
    public uint timeattack_max_kill_count;
    public ushort caronic_dungeon_clear_stage;
    public ushort dark_dungeon_clear_stage;
    public ulong raid_damage;
    public ushort raid_attend_count;
    public byte raid_grade;
    public ushort darkraid_attend_count;
  }
}
