/*
 * Decodes a packet tagged 10208, one above GetPlayerAdditoryInfoReq's 10207, into twelve fields
 * read after the leading stream-only call. The read order differs from the declaration order
 * below: material is declared last but read tenth, between deck_no and buy_dark_coin_cnt.
 */
namespace IxlaBex
{
  public class GetPlayerAdditoryInfoAck : PacketBase
  {
    /// <summary>
    /// Members take the default values 0 through 12, MAKE_MONEY_UNKNOWN to MAKE_MONEY_MASTER_HERO,
    /// so each fits the one-byte reason field; nothing in this class converts between the two.
    /// </summary>
    public enum MakeMoneyReason : int
    {
      MAKE_MONEY_UNKNOWN,
      MAKE_MONEY_DEFAULT,
      MAKE_MONEY_ADMIN,
      MAKE_MONEY_REWARD,
      MAKE_MONEY_REWARD_WORLD_RAID,
      MAKE_MONEY_SELL_HERO,
      MAKE_MONEY_SELL_ITEM,
      MAKE_MONEY_ACHIEVEMENT,
      MAKE_MONEY_BUY_CARAT,
      MAKE_MONEY_BUY_STORE,
      MAKE_MONEY_RECEIVE_HELP,
      MAKE_MONEY_RECEIVE_PRESENT,
      MAKE_MONEY_MASTER_HERO
    }

    public GetPlayerAdditoryInfoAck() : base()
    {
      type = 10208;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      level = (short)Deserialize(ref stream, level);
      exp = (int)Deserialize(ref stream, exp);
      honor = (short)Deserialize(ref stream, honor);
      game_money = (int)Deserialize(ref stream, game_money);
      cash_money_purchase = (int)Deserialize(ref stream, cash_money_purchase);
      cash_money_reward = (int)Deserialize(ref stream, cash_money_reward);
      reason = (byte)Deserialize(ref stream, reason);
      deck_no = (byte)Deserialize(ref stream, deck_no);
      // The assignment replaces the array field with the array the read returns instead of filling
      // the existing seven-element one.
      material = (int[])Deserialize(ref stream, material);
      buy_dark_coin_cnt = (int)Deserialize(ref stream, buy_dark_coin_cnt);
      remain_dark_coin_buy_time = (long)Deserialize(ref stream, remain_dark_coin_buy_time);
    }

    public long tmp1;
    public short level;
    public int exp;
    public short honor;
    public int game_money;
    public int cash_money_purchase;
    public int cash_money_reward;
    public byte reason;
    public byte deck_no;
    public int buy_dark_coin_cnt;
    public long remain_dark_coin_buy_time;
    public int[] material = new int[7];
  }
}
