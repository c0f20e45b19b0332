/*
 * Encodes a packet tagged 10211 from tmp1 and tmp2 written after the leading stream-only call.
 */
namespace IxlaBex
{
  public class GetPlayerExpandableInfoReq : PacketBase
  {
    public GetPlayerExpandableInfoReq() : base()
    {
      type = 10211;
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
