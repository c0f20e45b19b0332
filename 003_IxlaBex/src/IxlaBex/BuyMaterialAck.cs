/*
 * Decodes a packet tagged 11424 after the leading stream-only call: tmp1, result, material_no,
 * material_value, carat_purchase and carat_reward, in that order. The first four reads match
 * BuyDarkCoinAck's first four in name and type, but the buy count and remain time are absent.
 */
namespace IxlaBex
{
  public class BuyMaterialAck : PacketBase
  {
    public BuyMaterialAck() : base()
    {
      type = 11424;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      result = (byte)Deserialize(ref stream, result);
      material_no = (byte)Deserialize(ref stream, material_no);
      material_value = (int)Deserialize(ref stream, material_value);
      carat_purchase = (int)Deserialize(ref stream, carat_purchase);
      carat_reward = (int)Deserialize(ref stream, carat_reward);
    }

    public ulong tmp1;
    public byte result;
    public byte material_no;
    public int material_value;
    public int carat_purchase;
    public int carat_reward;
  }
}
