namespace IxlaBex
{
	/// <summary>
	/// G server와 IP, PORT맺은것을 끊을 때 쓰인다.
	/// </summary>
	public class UnregisterGuildPlayerReq : PacketBase
	{
        public long tmp1 = 0L;
		public long guild_no = 0L;

        /// <summary>
        /// Constructor
        /// </summary>
        public UnregisterGuildPlayerReq()
            : base()
		{
			type = (ushort)PacketType.Packet_UnregisterGuildPlayerChatReq;
		}

		public byte[] PacketToByte()
		{
			ByteStream bs = new ByteStream();
			
			this.Serialize(ref bs);
			
            // The body has the same layout as RegisterGuildPlayerReq, tmp1 then the guild number;
            // only the packet type differs.
            this.Serialize(ref bs, tmp1);
			this.Serialize(ref bs, guild_no);
			
			return bs.Data;
		}
    }
}
