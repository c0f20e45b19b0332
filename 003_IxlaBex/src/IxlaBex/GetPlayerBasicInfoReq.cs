/*
 * Encodes a packet tagged 10205: after the leading call it writes tmp1, tmp2, a one-byte
 * publisher_type and a 64-bit publiser_no, in that order.
 */
namespace IxlaBex
{
  public class GetPlayerBasicInfoReq : PacketBase
  {
    public GetPlayerBasicInfoReq() : base()
    {
      type = 10205;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);
      Serialize(ref stream, publisher_type);
      Serialize(ref stream, publiser_no);

      return stream.Data;
    }

    public long tmp1;
    public short tmp2;
    public byte publisher_type;
    public long publiser_no;
  }
}
