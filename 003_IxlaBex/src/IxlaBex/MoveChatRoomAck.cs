/*
 * Decodes the reply to a chat room move. After tmp1 it reads a result byte, an 11-char language
 * code and the room number.
 */
using UnityEngine;

namespace IxlaBex
{
    /// <summary>
    /// 채팅방 이동 응답.
    /// [U]MSG_move_chat_room_ack
    /// </summary>
	public class MoveChatRoomAck : PacketBase {
        /// <summary>
        /// (ulong)0.0 is zero; the cast converts the double literal.
        /// </summary>
        public ulong tmp1 = (ulong)0.0;
        public char[] language = new char[11];
		public byte result = (byte)0;
		public short room = (short)0;

        /// <summary>
        /// Constructor
        /// </summary>
        public MoveChatRoomAck()
            : base()
		{
			type = (ushort)PacketType.Packet_MoveChatRoomAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (ulong)this.Deserialize(ref bs, tmp1);
            // The wire order is result, then language, then room, which is not the declaration
            // order; these reads define the layout.
            result = (byte)this.Deserialize(ref bs, result);
            language = (char[])this.Deserialize(ref bs, language);
            room = (short)this.Deserialize(ref bs, room);
		}
    }
}
