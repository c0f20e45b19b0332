/*
 * Encodes a packet tagged 11412: after the leading call it writes tmp1, tmp2, result, store_type,
 * key, product_type, and then the two char arrays order_id and signature.
 */
namespace IxlaBex
{
  public class PurchaseStoreItemResultReq : PacketBase
  {
    public PurchaseStoreItemResultReq() : base()
    {
      type = 11412;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);
      Serialize(ref stream, result);
      Serialize(ref stream, store_type);
      Serialize(ref stream, key);
      Serialize(ref stream, product_type);
      Serialize(ref stream, order_id);
      Serialize(ref stream, signature);

      return stream.Data;
    }

    public long tmp1;
    public short tmp2;
    public byte result;
    public ushort store_type;
    public ulong key;
    public byte product_type;
    public char[] order_id = new char[65];
    /// <summary>
    /// At 10241 chars this is by far the largest field here; positions left unset stay '\0'.
    /// </summary>
    public char[] signature = new char[10241];
  }
}
