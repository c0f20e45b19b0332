/*
 * Decodes a packet tagged 10206, one above GetPlayerBasicInfoReq's 10205, into seventeen fields.
 * Among them are two char arrays, name and message, a run of one-byte fields and 64-bit ids and
 * times. The reads must stay in exactly this order, since each one continues where the last
 * stopped.
 */
namespace IxlaBex
{
  public class GetPlayerBasicInfoAck : PacketBase
  {
    public GetPlayerBasicInfoAck() : base()
    {
      type = 10206;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      // Unlike the other replies here that carry tmp1, this one reads result before tmp1; only the
      // read order matters, not the order of declarations.
      result = (int)Deserialize(ref stream, result);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      // name and message are replaced by the arrays the reads return, so the 13- and 33-char
      // arrays created with the object are not kept.
      name = (char[])Deserialize(ref stream, name);
      representative_hero_no = (ulong)Deserialize(ref stream, representative_hero_no);
      message = (char[])Deserialize(ref stream, message);
      tutorial_done = (byte)Deserialize(ref stream, tutorial_done);
      tutorial_step = (byte)Deserialize(ref stream, tutorial_step);
      is_recommend_done = (byte)Deserialize(ref stream, is_recommend_done);
      total_invite_count = (uint)Deserialize(ref stream, total_invite_count);
      present_count = (byte)Deserialize(ref stream, present_count);
      buddy_request_count = (byte)Deserialize(ref stream, buddy_request_count);
      buddy_receive_count = (byte)Deserialize(ref stream, buddy_receive_count);
      new_message = (byte)Deserialize(ref stream, new_message);
      arena_grade = (byte)Deserialize(ref stream, arena_grade);
      new_exchange = (byte)Deserialize(ref stream, new_exchange);
      guild_no = (long)Deserialize(ref stream, guild_no);
      event_date_time = (long)Deserialize(ref stream, event_date_time);
    }

    public int result;
    public long tmp1;
    public ulong representative_hero_no;
    public byte tutorial_done;
    public byte tutorial_step;
    public byte is_recommend_done;
    public uint total_invite_count;
    public byte present_count;
    public byte buddy_request_count;
    public byte buddy_receive_count;
    public byte new_message;
    public byte arena_grade;
    public byte new_exchange;
    public long guild_no;
    public long event_date_time;
    public char[] name = new char[13];
    public char[] message = new char[33];
  }
}
