/*
 * Encodes a packet tagged 11419 from a ulong tmp1 and a uint tmp2, while most other requests here
 * send a 16-bit second field.
 */
namespace IxlaBex
{
  public class PurchaseListReq : PacketBase
  {
    public PurchaseListReq() : base()
    {
      type = 11419;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);

      return stream.Data;
    }

    public ulong tmp1;
    public uint tmp2;
  }
}
