/*
 * Decodes a packet tagged 11409, one above ChangeNickNameReq's 11408: after the leading call it
 * reads tmp1, a one-byte result, then two ints, result_carat_purchase and result_carat_reward.
 */
namespace IxlaBex
{
  public class ChangeNickNameAck : PacketBase
  {
    public ChangeNickNameAck() : base()
    {
      type = 11409;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      result = (byte)Deserialize(ref stream, result);
      result_carat_purchase = (int)Deserialize(ref stream, result_carat_purchase);
      result_carat_reward = (int)Deserialize(ref stream, result_carat_reward);
    }

    public ulong tmp1;
    public byte result;
    public int result_carat_purchase;
    public int result_carat_reward;
  }
}
