/*
 * Decodes a packet tagged 10216: after the leading stream-only call it reads tmp1, a 16-bit level
 * and a 32-bit exp. It then reads result_energy and result_stamina as 16-bit values, in that
 * order.
 */
namespace IxlaBex
{
  public class UpdatePlayerLevelAck : PacketBase
  {
    public UpdatePlayerLevelAck() : base()
    {
      type = 10216;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      level = (ushort)Deserialize(ref stream, level);
      exp = (uint)Deserialize(ref stream, exp);
      result_energy = (ushort)Deserialize(ref stream, result_energy);
      result_stamina = (ushort)Deserialize(ref stream, result_stamina);
    }

    public ulong tmp1;
    public ushort level;
    public uint exp;
    public ushort result_energy;
    public ushort result_stamina;
  }
}
