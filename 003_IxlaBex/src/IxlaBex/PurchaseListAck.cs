/*
 * Decodes a packet tagged 11420, one above PurchaseListReq's 11419: tmp1, then five PurchaseInfo
 * records, then count.
 */
namespace IxlaBex
{
  public class PurchaseListAck : PacketBase
  {
    public PurchaseListAck() : base()
    {
      type = 11420;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      for (int i = 0; i < 5; ++i)
      {
        // Fresh records are created on every call rather than reused, and all five are read even
        // when count is lower, since count comes after them.
        purchaseInfo[i] = new PurchaseInfo();
        purchaseInfo[i].Deserialize(ref stream);
      }
      count = (byte)Deserialize(ref stream, count);
    }

    public ulong tmp1;
    public byte count;
    public PurchaseInfo[] purchaseInfo = new PurchaseInfo[5];
  }
}
