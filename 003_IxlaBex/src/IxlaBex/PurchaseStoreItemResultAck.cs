/*
 * Decodes a packet tagged 11413, one above PurchaseStoreItemResultReq's 11412, into seven fields
 * after the leading call. In order they are tmp1, result, product_type, product_buy_cnt,
 * bonus_hero_shop_remain_time, is_bonus_hero_shop_buy and package_buy_step. The last three match
 * the same-named fields of GetPlayerExpandableInfoAck in type.
 */
namespace IxlaBex
{
  public class PurchaseStoreItemResultAck : PacketBase
  {
    public PurchaseStoreItemResultAck() : base()
    {
      type = 11413;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      result = (byte)Deserialize(ref stream, result);
      product_type = (byte)Deserialize(ref stream, product_type);
      product_buy_cnt = (int)Deserialize(ref stream, product_buy_cnt);
      bonus_hero_shop_remain_time = (long)Deserialize(ref stream, bonus_hero_shop_remain_time);
      is_bonus_hero_shop_buy = (byte)Deserialize(ref stream, is_bonus_hero_shop_buy);
      package_buy_step = (uint)Deserialize(ref stream, package_buy_step);
    }

    public long tmp1;
    public byte result;
    public byte product_type;
    public int product_buy_cnt;
    public long bonus_hero_shop_remain_time;
    public byte is_bonus_hero_shop_buy;
    public uint package_buy_step;
  }
}
