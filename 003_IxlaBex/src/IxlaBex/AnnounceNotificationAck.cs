/*
 * Decodes a public notice packet. After the PacketBase part it reads tmp1, a notification type
 * byte, a 13-char nickname and three int parameters, in that order.
 */
namespace IxlaBex
{
	/// <summary>
	/// public 공지 정보 응답
	/// </summary>
	public class AnnounceNotificationAck : PacketBase
	{
        public bool tmp1 = false;
		public byte notification_type = (byte)0;
		public char[] nickname = new char[13];
		public int[] parameters = new int[3];

        /// <summary>
        /// Constructor
        /// </summary>
        public AnnounceNotificationAck()
            : base()
		{
			type = (ushort)PacketType.Packet_AnnounceNotificationAck;
			
			// Clears the three parameter slots; ByteToPacket later overwrites each one in place.
			for(int i=0;i<3;++i) this.parameters[i] = 0;
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream bs = new ByteStream(data);
			
			this.Deserialize(ref bs);
			
            tmp1 = (bool)this.Deserialize(ref bs, tmp1);
			notification_type = (byte)this.Deserialize(ref bs, notification_type);
			nickname = (char[])this.Deserialize(ref bs, nickname);
			// Exactly three ints are read, which matches the array length fixed when the object is
			// built.
			for(int i=0;i<3;++i) parameters[i] = (int)this.Deserialize(ref bs, parameters[i]);
		}
    }
}
