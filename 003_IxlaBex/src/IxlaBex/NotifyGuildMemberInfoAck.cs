/*
 * Decodes a guild member notification. It reads tmp1, tmp2 and guild_no, then one GuildMemberInfo,
 * then member_count, ack_type and tmp3, in that order.
 */
namespace IxlaBex
{
	public class NotifyGuildMemberInfoAck : PacketBase
	{
        public long tmp1 = 0L;
        public bool tmp2 = false;
		public long guild_no = 0L;
		/// <summary>
		/// A single GuildMemberInfo is created once and deserialized in place on every ByteToPacket
		/// call.
		/// </summary>
		public GuildMemberInfo member_info = new GuildMemberInfo();
		public short member_count = (short)0;
		public byte ack_type = (byte)0;
		public long tmp3 = 0L;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotifyGuildMemberInfoAck()
            : base()
		{
			type = (ushort)PacketType.Packet_NotifyGuildMemberInfoAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
            ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (long)this.Deserialize(ref bs, tmp1);
            tmp2 = (bool)this.Deserialize(ref bs, tmp2);
			guild_no = (long)this.Deserialize(ref bs, guild_no);
			
			// The member record sits between guild_no and member_count. Its own Deserialize must
			// consume exactly its bytes, or every later field is misread.
			member_info.Deserialize(ref bs);
			
			member_count = (short)this.Deserialize(ref bs, member_count);
			ack_type = (byte)this.Deserialize(ref bs, ack_type);
			tmp3 = (long)this.Deserialize(ref bs, tmp3);
		}
    }
}
