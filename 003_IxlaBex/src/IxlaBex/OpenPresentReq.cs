/*
 * Serializes a request to open a present. It writes the PacketBase part, tmp1, tmp2 and mail_no,
 * which identifies the present.
 */
using UnityEngine;

namespace IxlaBex
{
  ///<summary>
  /// 선물 열기 요청
  ///</summary>
	public class OpenPresentReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public ulong mail_no = 0L;
		
		public OpenPresentReq()
            : base()
		{
			type = (ushort)PacketType.Packet_OpenPresentReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// The ulong mail_no goes last.
			this.Serialize(ref bs, mail_no);
			
			return bs.Data;
		}
	}
}
