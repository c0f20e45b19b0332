/*
 * Decodes the reply to sending a carat present. After the PacketBase part it reads tmp1, a result
 * byte and the mail_no of the sent present.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 캐럿 선물 주기 응답
  ///</summary>
	public class SendCaratPresentAck : PacketBase
	{
        public ulong tmp1 = 0L;
		public byte result = (byte)0;
		public ulong mail_no = 0L;
		
		public SendCaratPresentAck()
            : base()
		{
			type = (ushort)PacketType.Packet_SendCaratPresentAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // Reads run in declaration order, which here is also the wire order.
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
			result = (byte)this.Deserialize(ref bs, result);
			mail_no = (ulong)this.Deserialize(ref bs, mail_no);
		}
	}
}
