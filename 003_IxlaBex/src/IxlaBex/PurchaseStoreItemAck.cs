/*
 * Decodes a packet tagged 11411, one above PurchaseStoreItemReq's 11410: account_no, key, a
 * one-byte product_type and product_name, with no tmp1 field.
 */
namespace IxlaBex
{
  public class PurchaseStoreItemAck : PacketBase
  {
    public PurchaseStoreItemAck() : base()
    {
      type = 11411;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      account_no = (ulong)Deserialize(ref stream, account_no);
      key = (ulong)Deserialize(ref stream, key);
      product_type = (byte)Deserialize(ref stream, product_type);
      product_name = (char[])Deserialize(ref stream, product_name);
    }

    public ulong account_no;
    public ulong key;
    public byte product_type;
    /// <summary>
    /// Starts as 17 '\0' chars and is replaced by the array the read returns.
    /// </summary>
    public char[] product_name = new char[17];
  }
}
