/*
 * Decodes a guild text notification: tmp1, guild_no, a 51-char message, an ack_type byte and tmp2,
 * read after the PacketBase part.
 */
namespace IxlaBex
{
	/// <summary>
	/// 텍스트 기반의 메시지 서비스
	/// </summary>
	public class NotifyGuildMessageAck : PacketBase
	{
        public bool tmp1 = false;
		public long guild_no = 0L;
		/// <summary>
		/// The message buffer is 51 chars, shorter than the 65-char guild chat message.
		/// </summary>
		public char[] message = new char[51];
		public byte ack_type = (byte)0;
		public long tmp2 = 0L;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotifyGuildMessageAck()
            : base()
		{
			type = (ushort)PacketType.Packet_NotifyGuildMessageAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (bool)this.Deserialize(ref bs, tmp1);
			guild_no = (long)this.Deserialize(ref bs, guild_no);
			// The array is reassigned from Deserialize, then ack_type and tmp2 follow it.
			message = (char[])this.Deserialize(ref bs, message);
			ack_type = (byte)this.Deserialize(ref bs, ack_type);
			tmp2 = (long)this.Deserialize(ref bs, tmp2);
		}
    }
}
