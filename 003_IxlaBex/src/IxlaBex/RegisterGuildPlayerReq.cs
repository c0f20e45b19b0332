namespace IxlaBex
{
	/// <summary>
	/// G server와 정식으로 IP, PORT를 맺을 때 쓰인다.
	/// </summary>
	public class RegisterGuildPlayerReq : PacketBase
	{
        public long tmp1 = 0L;
		public long guild_no = 0L;

        /// <summary>
        /// Constructor
        /// </summary>
        public RegisterGuildPlayerReq()
            : base()
		{
			type = (ushort)PacketType.Packet_RegisterGuildPlayerChatReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // The body is only tmp1 and the guild number after the header, the same shape the
            // matching ack reads back.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, guild_no);
			
			return bs.Data;
		}
    }
}
