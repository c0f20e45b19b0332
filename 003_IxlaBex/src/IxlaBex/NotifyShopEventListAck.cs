/*
 * Decodes a packet tagged 12402 holding tmp1, ten ShopEventInfo records, and then info_cnt and
 * sequence.
 */
namespace IxlaBex
{
  public class NotifyShopEventListAck : PacketBase
  {
    public NotifyShopEventListAck() : base()
    {
      type = 12402;
      
      // The ten slots are created once here, so every ByteToPacket call reuses the same objects.
      for (int i = 0; i < 10; ++i)
      {
        info[i] = new ShopEventInfo();
      }
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);

      for (int i = 0; i < 10; ++i)
      {
        info[i].Deserialize(ref stream);
      }
      // info_cnt follows the array, so it cannot size the loop: all ten slots are read whatever
      // its value.
      info_cnt = (byte)Deserialize(ref stream, info_cnt);
      sequence = (byte)Deserialize(ref stream, sequence);
    }

    public ulong tmp1;
    public byte info_cnt;
    public byte sequence;
    public ShopEventInfo[] info = new ShopEventInfo[10];
  }
}
