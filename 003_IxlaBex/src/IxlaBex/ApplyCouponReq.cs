/*
 * Encodes a packet tagged 11415 that carries serial_no alone after the leading stream-only call.
 */
namespace IxlaBex
{
  public class ApplyCouponReq : PacketBase
  {
    public ApplyCouponReq() : base()
    {
      type = 11415;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, serial_no);

      return stream.Data;
    }

    /// <summary>
    /// Starts as 17 '\0' chars; positions the caller leaves unset stay '\0'.
    /// </summary>
    public char[] serial_no = new char[17];
  }
}
