/*
 * Decodes a packet tagged 11423, one above BuyDarkCoinReq's 11422, into eight fields read back to
 * back after the leading stream-only call.
 */
namespace IxlaBex
{
  public class BuyDarkCoinAck : PacketBase
  {
    public BuyDarkCoinAck() : base()
    {
      type = 11423;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      result = (byte)Deserialize(ref stream, result);
      material_no = (byte)Deserialize(ref stream, material_no);
      material_value = (int)Deserialize(ref stream, material_value);
      result_buy_count = (int)Deserialize(ref stream, result_buy_count);
      // remain_time is the only 64-bit signed value in this reply, between int reads; because each
      // read starts where the previous one stopped, swapping any two reads misplaces every later
      // value.
      remain_time = (long)Deserialize(ref stream, remain_time);
      result_carat_purchase = (int)Deserialize(ref stream, result_carat_purchase);
      result_carat_reward = (int)Deserialize(ref stream, result_carat_reward);
    }

    public ulong tmp1;
    public byte result;
    public byte material_no;
    public int material_value;
    public int result_buy_count;
    public long remain_time;
    public int result_carat_purchase;
    public int result_carat_reward;
  }
}
