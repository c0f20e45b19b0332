/*
 * Serializes a carat present request with the recipient's account number and a mail_no, after the
 * PacketBase part, tmp1 and tmp2.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 캐럿 선물 주기 요청
  ///</summary>
	public class SendCaratPresentReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong recv_account_no = 0L;
		public ulong mail_no = 0L;

        public SendCaratPresentReq()
            : base()
		{
			type = (ushort)PacketType.Packet_SendCaratPresentReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The recipient account is written before mail_no; swapping them would swap their
			// meaning for the receiver.
			this.Serialize(ref bs, recv_account_no);
			this.Serialize(ref bs, mail_no);
			
			return bs.Data;
		}
	}
}
