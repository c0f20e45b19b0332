/*
 * Decodes a packet tagged 11407. After the leading call its body is a signed tmp1, result,
 * exp_type, an unsigned 32-bit expire_time, and two ints, carat_purchase and carat_reward. Each
 * read is cast back to its field's type.
 */
namespace IxlaBex
{
  public class ExtendExtraExpAck : PacketBase
  {
    public ExtendExtraExpAck() : base()
    {
      type = 11407;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      result = (byte)Deserialize(ref stream, result);
      exp_type = (byte)Deserialize(ref stream, exp_type);
      expire_time = (uint)Deserialize(ref stream, expire_time);
      carat_purchase = (int)Deserialize(ref stream, carat_purchase);
      carat_reward = (int)Deserialize(ref stream, carat_reward);
    }

    public long tmp1;
    public byte result;
    public byte exp_type;
    public uint expire_time;
    public int carat_purchase;
    public int carat_reward;
  }
}
