/*
 * Encodes a packet tagged 11422: after the leading call it writes tmp1, tmp2, the unsigned step,
 * then buy_dark_coin and use_carat, and returns the result as one byte array.
 */
namespace IxlaBex
{
  public class BuyDarkCoinReq : PacketBase
  {
    public BuyDarkCoinReq() : base()
    {
      type = 11422;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, tmp1);
      Serialize(ref stream, tmp2);
      Serialize(ref stream, step);
      Serialize(ref stream, buy_dark_coin);
      Serialize(ref stream, use_carat);

      return stream.Data;
    }

    public ulong tmp1;
    public ushort tmp2;
    public uint step;
    public int buy_dark_coin;
    public int use_carat;
  }
}
