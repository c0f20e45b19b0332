namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 47]-47 06[ 12202]    영웅 위기 던전 결과  ACK //

	public class FinishDarkDungeonAck : PacketBase
	{
		#region PROPERTIES
		#endregion
		public FinishDarkDungeonAck()
		{
			this.type = 12202;
		}

		/// <summary>
		/// This reply carries only the header, so only the header is consumed.
		/// </summary>
		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			this.Deserialize(ref sd);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 22]-16 06[ 12202]    영웅 위기 던전 결과 //
	// [ 47]-47 06[ 12202]    영웅 위기 던전 결과  ACK //


	#endregion
}
