/*
 * Encodes a packet tagged 10207: tmp1 and tmp2 follow the leading stream-only call, and the
 * stream's data is returned.
 */
namespace IxlaBex
{
  public class GetPlayerAdditoryInfoReq : PacketBase
  {
    public GetPlayerAdditoryInfoReq() : base()
    {
      type = 10207;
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
