/*
 * Encodes a packet tagged 11408 by writing tmp1, tmp2 and name, in that order, after the leading
 * stream-only call.
 */
namespace IxlaBex
{
  public class ChangeNickNameReq : PacketBase
  {
    public ChangeNickNameReq() : base()
    {
      type = 11408;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);
      Serialize(ref stream, name);

      return stream.Data;
    }

    public ulong tmp1;
    public short tmp2;
    /// <summary>
    /// Starts as 13 '\0' chars; unset positions stay '\0'.
    /// </summary>
    public char[] name = new char[13];
  }
}
