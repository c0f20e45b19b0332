namespace IxlaBex
{
	/// <summary>
	/// G server와 정식으로 IP, PORT를 맺을 때 쓰인다.
	/// </summary>
	public class RegisterGuildPlayerAck : PacketBase
	{
        public long tmp1 = 0L;
		public long guild_no = 0L;

        /// <summary>
        /// Constructor
        /// </summary>
        public RegisterGuildPlayerAck()
            : base()
		{
			type = (ushort)PacketType.Packet_RegisterGuildPlayerChatAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            // The same two fields as the request, read in the same order after the header.
            tmp1 = (long)this.Deserialize(ref bs, tmp1);
			guild_no = (long)this.Deserialize(ref bs, guild_no);
		}
    }
}
