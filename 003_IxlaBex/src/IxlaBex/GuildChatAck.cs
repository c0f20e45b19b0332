/*
 * Decodes a guild chat message. After the PacketBase part it reads tmp1, guild_no, arena_grade, a
 * 13-char name and a 65-char message, in that order.
 */
namespace IxlaBex
{
	public class GuildChatAck : PacketBase
	{
        /// <summary>
        /// tmp1 and guild_no are signed long here, unlike the ulong fields of the buddy packets.
        /// </summary>
        public long tmp1 = 0L;
		public long guild_no = 0L;
		public byte arena_grade = (byte)0;
		public char[] name = new char[13];
		public char[] message = new char[65];

        /// <summary>
        /// Constructor
        /// </summary>
        public GuildChatAck()
            : base()
		{
			type = (ushort)PacketType.Packet_GuildChatAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (long)this.Deserialize(ref bs, tmp1);
			guild_no = (long)this.Deserialize(ref bs, guild_no);
			arena_grade = (byte)this.Deserialize(ref bs, arena_grade);
			// The char arrays are reassigned from Deserialize, so the name and message fields may
			// refer to new arrays afterwards.
			name = (char[])this.Deserialize(ref bs, name);
			message = (char[])this.Deserialize(ref bs, message);
		}
    }
}
