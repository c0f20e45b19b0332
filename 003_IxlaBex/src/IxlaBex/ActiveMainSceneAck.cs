/*
 * Decodes a packet tagged 10219: after the leading stream-only Deserialize call it reads one
 * unsigned 64-bit field, tmp1.
 */
namespace IxlaBex
{
  public class ActiveMainSceneAck : PacketBase
  {
    public ActiveMainSceneAck() : base()
    {
      type = 10219;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
    }

    public ulong tmp1;
  }
}
