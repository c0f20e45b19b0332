/*
 * Serializes a send-present request that holds only the PacketBase part, tmp1 and tmp2, and
 * returns the stream's bytes.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 선물 보내기 요청
  ///</summary>
	public class SendPresentReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		
		public SendPresentReq()
            : base()
		{
			type = (ushort)PacketType.Packet_SendPresentReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			
			return bs.Data;
		}
	}
}
