/*
 * Decodes a packet tagged 11416, one above ApplyCouponReq's 11415: after the leading stream-only
 * call come tmp1 and a one-byte result, in that order.
 */
namespace IxlaBex
{
  public class ApplyCouponAck : PacketBase
  {
    public ApplyCouponAck() : base()
    {
      type = 11416;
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
