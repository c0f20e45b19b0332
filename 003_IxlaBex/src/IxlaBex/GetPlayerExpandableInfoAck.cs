/*
 * Decodes a packet tagged 10212, one above GetPlayerExpandableInfoReq's 10211, into twenty-one
 * fields read after the leading stream-only call. Eleven of them are 64-bit signed expiry or
 * remaining-time values, interleaved with small keys, counts and flags. The declaration order
 * below matches the read order, which keeps the two easy to compare when a field is added.
 */
namespace IxlaBex
{
  public class GetPlayerExpandableInfoAck : PacketBase
  {
    public GetPlayerExpandableInfoAck() : base()
    {
      type = 10212;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      hero_slot = (byte)Deserialize(ref stream, hero_slot);
      speed4X_expire = (long)Deserialize(ref stream, speed4X_expire);
      extra_exp_expire = (long)Deserialize(ref stream, extra_exp_expire);
      // The extra_exp_expire values are split: the plain and _100 ones are read here, while _200
      // and _400 come much later, after the chat nickname fields.
      extra_exp_expire_100 = (long)Deserialize(ref stream, extra_exp_expire_100);
      timeattack_buff_key = (ushort)Deserialize(ref stream, timeattack_buff_key);
      timeattack_buff_time = (long)Deserialize(ref stream, timeattack_buff_time);
      care_remain_time = (int)Deserialize(ref stream, care_remain_time);
      care_count = (ushort)Deserialize(ref stream, care_count);
      special_shop_remain_time = (long)Deserialize(ref stream, special_shop_remain_time);
      time_attack_point = (int)Deserialize(ref stream, time_attack_point);
      // This is the only bool and chat_nickname_color_grade the only sbyte in this packet; the
      // other is_ field, is_bonus_hero_shop_buy, is read as a byte.
      is_set_dark_dungeon_defence_deck = (bool)Deserialize(ref stream, is_set_dark_dungeon_defence_deck);
      chat_nickname_color_grade = (sbyte)Deserialize(ref stream, chat_nickname_color_grade);
      chat_nickname_color_expire_time = (long)Deserialize(ref stream, chat_nickname_color_expire_time);
      extra_exp_expire_200 = (long)Deserialize(ref stream, extra_exp_expire_200);
      extra_exp_expire_400 = (long)Deserialize(ref stream, extra_exp_expire_400);
      novice_hero_shop_next_day_remain_time = (long)Deserialize(ref stream, novice_hero_shop_next_day_remain_time);
      // bonus_hero_shop_remain_time, is_bonus_hero_shop_buy and package_buy_step also appear, with
      // the same types, as the last three reads of PurchaseStoreItemResultAck.
      bonus_hero_shop_remain_time = (long)Deserialize(ref stream, bonus_hero_shop_remain_time);
      bonus_hero_shop_hero_key = (ushort)Deserialize(ref stream, bonus_hero_shop_hero_key);
      is_bonus_hero_shop_buy = (byte)Deserialize(ref stream, is_bonus_hero_shop_buy);
      package_buy_step = (uint)Deserialize(ref stream, package_buy_step);
    }

    public long tmp1;
    public byte hero_slot;
    public long speed4X_expire;
    public long extra_exp_expire;
    public long extra_exp_expire_100;
    public ushort timeattack_buff_key;
    public long timeattack_buff_time;
    public int care_remain_time;
    public ushort care_count;
    public long special_shop_remain_time;
    public int time_attack_point;
    public bool is_set_dark_dungeon_defence_deck;
    public sbyte chat_nickname_color_grade;
    public long chat_nickname_color_expire_time;
    public long extra_exp_expire_200;
    public long extra_exp_expire_400;
    public long novice_hero_shop_next_day_remain_time;
    public long bonus_hero_shop_remain_time;
    public ushort bonus_hero_shop_hero_key;
    public byte is_bonus_hero_shop_buy;
    public uint package_buy_step;
  }
}
