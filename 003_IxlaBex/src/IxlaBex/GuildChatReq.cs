/*
 * Serializes a guild chat message with the same field layout GuildChatAck reads: tmp1, guild_no,
 * arena_grade, a 13-char name and a 65-char message.
 */
namespace IxlaBex
{
	public class GuildChatReq : PacketBase
	{
        public long tmp1 = 0L;
		public long guild_no = 0L;
		public byte arena_grade = (byte)0;
		public char[] name = new char[13];
		public char[] message = new char[65];

        /// <summary>
        /// Constructor
        /// </summary>
        public GuildChatReq()
            : base()
		{
			type = (ushort)PacketType.Packet_GuildChatReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, guild_no);
			this.Serialize(ref bs, arena_grade);
			// name and message are written as fixed-size char arrays of 13 and 65.
			this.Serialize(ref bs, name);
			this.Serialize(ref bs, message);
			
			return bs.Data;
		}
    }
}
