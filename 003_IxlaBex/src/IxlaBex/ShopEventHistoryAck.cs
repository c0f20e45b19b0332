/*
 * Decodes a packet tagged 12403 holding tmp1, twenty ShopEventHistory records, then info_cnt and
 * sequence, the same layout as NotifyShopEventListAck with twice the slots.
 */
namespace IxlaBex
{
  public class ShopEventHistoryAck : PacketBase
  {
    public ShopEventHistoryAck() : base()
    {
      type = 12403;

      // Slots are created once here and reused by every ByteToPacket call; all twenty are read
      // whatever info_cnt holds, since it follows the array.
      for (int i = 0; i < 20; ++i)
      {
        info[i] = new ShopEventHistory();
      }
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);

      for (int i = 0; i < 20; ++i)
      {
        info[i].Deserialize(ref stream);
      }
      info_cnt = (byte)Deserialize(ref stream, info_cnt);
      sequence = (byte)Deserialize(ref stream, sequence);
    }

    public ulong tmp1;
    public byte info_cnt;
    public byte sequence;
    public ShopEventHistory[] info = new ShopEventHistory[20];
  }
}
