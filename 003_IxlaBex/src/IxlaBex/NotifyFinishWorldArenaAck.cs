namespace IxlaBex
{
    /// <summary>
    /// 월드아레나 종료를 전체에게 알려준다.
    /// </summary>
    public class NotifyFinishWorldArenaAck : PacketBase
    {
		// 다음 시즌 번호
		public uint next_season_no;
		// 다음 시즌 시작 시간
		public long next_start_time;
		// 다음 시즌 종료 시간
		public long next_finish_time;

        /// <summary>
        /// constructor.
        /// </summary>
        public NotifyFinishWorldArenaAck()
        {
            type    = 11604;
        }

		/// <summary>
		/// deserialization
		/// </summary>
		/// <param name="data"></param>
		public void ByteToPacket(byte[] data)
		{
			ByteStream byteStream = new ByteStream(data);

			// The season number is read first, then the start and finish times.
			this.Deserialize(ref byteStream);

			next_season_no = (uint)Deserialize(ref byteStream, next_season_no);
			next_start_time = (long)Deserialize(ref byteStream, next_start_time);
			next_finish_time = (long)Deserialize(ref byteStream, next_finish_time);
		}
    }
}
