/*
 * Encodes a packet tagged 10217 that carries only tmp1 and tmp2 after the leading stream-only
 * call.
 */
namespace IxlaBex
{
  public class DisconnectReq : PacketBase
  {
    public DisconnectReq() : base()
    {
      type = 10217;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);

      return stream.Data;
    }

    public long tmp1;
    public short tmp2;
  }
}
