/*
 * Serializes a chat room move request carrying both the source and destination, each as an 11-char
 * language plus a short room number.
 */
using UnityEngine;

namespace IxlaBex
{
    /// <summary>
    /// 채팅방 이동 요청.
    /// </summary>
	public class MoveChatRoomReq : PacketBase {
        /// <summary>
        /// The double literal 0.0 cast to ulong gives zero.
        /// </summary>
        public ulong tmp1 = (ulong)0.0;
        public char[] move_from_language = new char[11];
        public char[] move_to_language = new char[11];
		public short move_from = (short)0;
		public short move_to = (short)0;

        /// <summary>
        /// Constructor
        /// </summary>
        public MoveChatRoomReq()
            : base()
		{
			type = (ushort)PacketType.Packet_MoveChatRoomReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
            this.Serialize(ref bs, tmp1);
            // Each language array is written right before its room number: from-language, from,
            // to-language, to.
            this.Serialize(ref bs, move_from_language);
            this.Serialize(ref bs, move_from);
            this.Serialize(ref bs, move_to_language);
            this.Serialize(ref bs, move_to);
			
			return bs.Data;
		}
    }
}
