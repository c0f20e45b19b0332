/*
 * Encodes a packet tagged 11414 by writing 64-bit tmp values, the int carat and the 16-bit
 * gameplay_no after the leading call, then returning the stream's data.
 */
namespace IxlaBex
{
  public class PurchaseStoreItemWebcallResultReq : PacketBase
  {
    public PurchaseStoreItemWebcallResultReq() : base()
    {
      type = 11414;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, carat);
      Serialize(ref stream, gameplay_no);

      return stream.Data;
    }

    public long tmp1;
    public long tmp2;
    public int carat;
    public ushort gameplay_no;
  }
}
