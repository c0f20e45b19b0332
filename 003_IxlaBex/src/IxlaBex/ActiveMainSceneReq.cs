/*
 * Builds the bytes of a packet tagged 10218: the leading stream-only Serialize call comes first,
 * then tmp1 and tmp2 in that order, and the stream's data is returned.
 */
namespace IxlaBex
{
  public class ActiveMainSceneReq : PacketBase
  {
    public ActiveMainSceneReq() : base()
    {
      type = 10218;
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
