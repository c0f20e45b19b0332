/*
 * Decodes a packet tagged 10204, one above CreatePlayerReq's 10203: after the leading call come a
 * signed tmp1 and a 16-bit result.
 */
namespace IxlaBex
{
  public class CreatePlayerAck : PacketBase
  {
    public CreatePlayerAck() : base()
    {
      type = 10204;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      result = (short)Deserialize(ref stream, result);
    }

    public long tmp1;
    public short result;
  }
}
