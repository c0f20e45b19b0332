/*
 * Decodes a packet tagged 11426, one above BuyCollectionHeroReq's 11425: after the leading
 * stream-only call come tmp1 and a one-byte result.
 */
namespace IxlaBex
{
  public class BuyCollectionHeroAck : PacketBase
  {
    public BuyCollectionHeroAck() : base()
    {
      type = 11426;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      result = (byte)Deserialize(ref stream, result);
    }

    public ulong tmp1;
    public byte result;
  }
}
