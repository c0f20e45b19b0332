namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 08[ 10078]    유저 등급 15 이상 도달시 알림 //

	public class WorldNotifyAck : PacketBase
	{
		#region PROPERTIES
		public byte notify_type;
		public ushort notify_key;
		public byte reason;
		public byte dark_raid_reward_grade;
		/// <summary>
		/// Sized for 13 wide characters, matching WCHAR_T name[13] in the body listing.
		/// </summary>
		public char[] name = new char[13];
		#endregion
		public WorldNotifyAck()
		{
			this.type = 10078;
		}

		/// <summary>
		/// Read in the order of the body listing below, the name last.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
			this.notify_type = (byte) this.Deserialize(ref sd, this.notify_type);
			this.notify_key = (ushort) this.Deserialize(ref sd, this.notify_key);
			this.reason = (byte) this.Deserialize(ref sd, this.reason);
			this.dark_raid_reward_grade = (byte) this.Deserialize(ref sd, this.dark_raid_reward_grade);
			this.name = (char[]) this.Deserialize(ref sd, this.name);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 08[ 10078]    유저 등급 15 이상 도달시 알림 //


	// ----------------- BODY
	//	BYTE			notify_type,	// 94e6a0	
	//	USHORT			notify_key,		// 94e6b0	
	//	BYTE			reason,			// 94e6b2	
	//	BYTE			dark_raid_reward_grade,	// 94e6b3	
	//	WCHAR_T			name[13],		// 94e6b4	

	#endregion
}
