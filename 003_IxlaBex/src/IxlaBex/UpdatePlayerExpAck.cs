/*
 * Decodes a packet tagged 10215: tmp1, then an unsigned 32-bit exp, read after the leading
 * stream-only call.
 */
namespace IxlaBex
{
  public class UpdatePlayerExpAck : PacketBase
  {
    public UpdatePlayerExpAck() : base()
    {
      type = 10215;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      exp = (uint)Deserialize(ref stream, exp);
    }

    public ulong tmp1;
    public uint exp;
  }
}
