/*
 * Decodes a packet tagged 11421: after the leading stream-only call it reads an unsigned 64-bit
 * account_no, then a 16-bit remain_day, each cast back to its field's type.
 */
namespace IxlaBex
{
  public class AnnuityInfoAck : PacketBase
  {
    public AnnuityInfoAck() : base()
    {
      type = 11421;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      account_no = (ulong)Deserialize(ref stream, account_no);
      remain_day = (ushort)Deserialize(ref stream, remain_day);
    }

    public ulong account_no;
    public ushort remain_day;
  }
}
