/*
 * Decodes a guild value notification. Three scalars of different widths are always present,
 * followed by ack_type and tmp3.
 */
namespace IxlaBex
{
	/// <summary>
	/// 가변 변수에 대한 값을 알려준다. 레벨, 경험치, 소속 길드원 수... 등
	/// </summary>
	public class NotifyGuildScalarAck : PacketBase
	{
		public bool tmp1 = false;
		public long tmp2 = 0L;
		public long guild_no = 0L;
		/// <summary>
		/// All three scalar widths travel in every packet, so the reader must pick the field that
		/// matches the notified value.
		/// </summary>
		public short scalar16 = (short)0;
		public int scalar32 = 0;
		public long scalar64 = 0L;
		public byte ack_type = (byte)0;
		public long tmp3 = 0L;

        /// <summary>
        /// Constructor
        /// </summary>
        public NotifyGuildScalarAck()
            : base()
		{
			type = (ushort)PacketType.Packet_NotifyGuildScalarAck;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (bool)this.Deserialize(ref bs, tmp1);
			tmp2 = (long)this.Deserialize(ref bs, tmp2);
			guild_no = (long)this.Deserialize(ref bs, guild_no);
			// The wire order is 16-bit, 32-bit, then 64-bit; each read must keep it, since the
			// sizes differ.
			scalar16 = (short)this.Deserialize(ref bs, scalar16);
			scalar32 = (int)this.Deserialize(ref bs, scalar32);
			scalar64 = (long)this.Deserialize(ref bs, scalar64);
			ack_type = (byte)this.Deserialize(ref bs, ack_type);
			// tmp3 is the final value in the packet.
			tmp3 = (long)this.Deserialize(ref bs, tmp3);	
		}
    }
}
