namespace IxlaBex
{
  /// <summary>
  /// Reward notice: a leading 64-bit field, then the reward's time, type, value and bonus.
  /// </summary>
  public class RewardAck : PacketBase
  {
    public RewardAck() : base()
    {
      type = 10214;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (long)Deserialize(ref stream, tmp1);
      reward_time = (byte)Deserialize(ref stream, reward_time);
      reward_type = (byte)Deserialize(ref stream, reward_type);
      // reward_value and reward_bonus are read as separate ints.
      reward_value = (int)Deserialize(ref stream, reward_value);
      reward_bonus = (int)Deserialize(ref stream, reward_bonus);
    }

    public byte reward_time;
    public byte reward_type;
    public int reward_value;
    public int reward_bonus;
    public long tmp1;
  }
}
