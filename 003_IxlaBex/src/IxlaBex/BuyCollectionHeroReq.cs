/*
 * Encodes a packet tagged 11425: temp1, temp2, hero_key, cost_type and cost_value are written in
 * exactly that order after the leading call, since the stream is filled sequentially and moving
 * one call shifts every later field.
 */
namespace IxlaBex
{
  public class BuyCollectionHeroReq : PacketBase
  {
    public BuyCollectionHeroReq() : base()
    {
      type = 11425;
    }

    public byte[] PacketToByte()
    {
      ByteStream stream = new ByteStream();

      Serialize(ref stream);
      Serialize(ref stream, temp1);
      Serialize(ref stream, temp2);
      Serialize(ref stream, hero_key);
      Serialize(ref stream, cost_type);
      Serialize(ref stream, cost_value);

      return stream.Data;
    }

    public ulong temp1;
    public ushort temp2;
    public ushort hero_key;
    public int cost_type;
    public int cost_value;
  }
}
