/*
 * Decodes a packet tagged 11418 whose body is tmp1, a count, then that many pairs of ints
 * collected into a key-to-value dictionary.
 */
using System.Collections.Generic;

namespace IxlaBex
{
  public class NotifyProductDiscountAck : PacketBase
  {
    public NotifyProductDiscountAck() : base()
    {
      type = 11418;
    }

    public void ByteToPacket(byte[] data)
    {
      ByteStream stream = new ByteStream(data);
      Deserialize(ref stream);
      tmp1 = (ulong)Deserialize(ref stream, tmp1);
      product_discount_count = (int)Deserialize(ref stream, product_discount_count);
      // A count of zero or less reads no pairs; a count of 2 reads four ints in the order key,
      // value, key, value.
      for (int i = 0; i < product_discount_count; ++i)
      {
        {
          int temp = 0;
          temp = (int)Deserialize(ref stream, temp);
          int temp2 = 0;
          temp2 = (int)Deserialize(ref stream, temp2);
          // Dictionary.Add throws on a repeated key, including a key left from an earlier call,
          // since nothing here clears the dictionary.
          product_discount.Add(temp, temp2);
        }
      }
    }

    public ulong tmp1;
    public int product_discount_count;
    public Dictionary<int, int> product_discount = new Dictionary<int, int>();
  }
}
