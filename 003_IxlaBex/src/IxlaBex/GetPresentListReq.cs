/*
 * Serializes a present list request: the PacketBase part, tmp1, tmp2, the page byte and
 * last_present_no, in that order.
 */
using UnityEngine;

namespace IxlaBex
{
	///<summary>
    /// 선물 리스트 요청
    ///</summary>
	public class GetPresentListReq : PacketBase
	{
        public ulong tmp1 = 0L;
		public ushort tmp2 = (ushort)0;
		public byte page = (byte)0;
		public ulong last_present_no = 0L;

        public GetPresentListReq()
            : base()
		{
			type = (ushort)PacketType.Packet_GetPresentListReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, tmp2);
			// page is written before the ulong last_present_no.
			this.Serialize(ref bs, page);
			this.Serialize(ref bs, last_present_no);
			
			return bs.Data;
		}
	}
}
