/*
 * Serializes a friend request that targets an account by the numeric kakao_no instead of a name,
 * writing the PacketBase part, tmp1, tmp2, then kakao_no.
 */
using UnityEngine;

namespace IxlaBex
{
    public class RequestKakaoBuddyReq : PacketBase
    {
        public ulong tmp1 = 0L;
        public ushort tmp2 = (ushort)0;
        public ulong kakao_no = 0L;

        public RequestKakaoBuddyReq()
            : base()
        {
            type = (ushort)PacketType.Packet_RequestKakaoBuddyReq;
        }

        public byte[] PacketToByte()
        {
            ByteStream bs = new ByteStream();

            this.Serialize(ref bs);

            this.Serialize(ref bs, tmp1);
            this.Serialize(ref bs, tmp2);
            // kakao_no is a ulong written last.
            this.Serialize(ref bs, kakao_no);

            return bs.Data;
        }
    }
}
