/*
 * Encodes a packet tagged 11410 that carries only store_type and then product_type after the
 * leading stream-only call, with no tmp fields.
 */
namespace IxlaBex
{
  public class PurchaseStoreItemReq : PacketBase
  {
    public PurchaseStoreItemReq() : base()
    {
      type = 11410;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, store_type);
      Serialize(ref stream, product_type);

      return stream.Data;
    }

    public ushort store_type;
    public byte product_type;
  }
}
