/*
 * Encodes a packet tagged 10203: after the leading call it writes tmp1, tmp2, a one-byte
 * publisher_type, a 64-bit publisher_no and the name array.
 */
namespace IxlaBex
{
  public class CreatePlayerReq : PacketBase
  {
    public CreatePlayerReq() : base()
    {
      type = 10203;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);
      Serialize(ref stream, publisher_type);
      Serialize(ref stream, publisher_no);
      Serialize(ref stream, name);

      return stream.Data;
    }

    public long tmp1;
    public short tmp2;
    public byte publisher_type;
    public long publisher_no;
    /// <summary>
    /// Holds 13 chars, '\0' until set.
    /// </summary>
    public char[] name = new char[13];
  }
}
