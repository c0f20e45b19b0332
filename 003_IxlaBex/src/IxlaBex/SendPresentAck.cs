/*
 * Decodes the reply to sending a present, which carries only tmp1 and a result byte after the
 * PacketBase part.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 선물 보내기 응답
  ///</summary>
	public class SendPresentAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		
		public SendPresentAck()
            : base()
		{
			type = (ushort)PacketType.Packet_SendPresentAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			// result is the last byte read.
			result = (byte)this.Deserialize(ref bs, result);
		}
	}
}
