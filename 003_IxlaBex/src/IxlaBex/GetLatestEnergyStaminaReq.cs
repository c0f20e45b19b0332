/*
 * Encodes a packet tagged 10220 made of tmp1 and tmp2 after the leading stream-only call, with no
 * other payload.
 */
namespace IxlaBex
{
  public class GetLatestEnergyStaminaReq : PacketBase
  {
    public GetLatestEnergyStaminaReq() : base()
    {
      type = 10220;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);

      return stream.Data;
    }

    public long tmp1;
    public short tmp2;
  }
}
