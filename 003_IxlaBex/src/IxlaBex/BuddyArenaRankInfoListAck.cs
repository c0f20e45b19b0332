namespace IxlaBex
{
    /// <summary>
    /// 친구 월드아레나 랭킹 정보를 응답한다.
    /// </summary>
    public class BuddyArenaRankInfoListAck : PacketBase
    {
		public ulong	account_no;				// 유저 고유번호

		public byte
				buddy_pvp_rank_data_count; // buddy_pvp_rank_data의 갯수
		public DecPvpRankInfo
				[]buddy_pvp_rank_data = new DecPvpRankInfo[30];	// 랭킹 정보
		
		/// <summary>
		/// constructor.
		/// </summary>
		public BuddyArenaRankInfoListAck()
		{
			type = 11610;

			// Every slot is pre-allocated because the server always sends all 30 entries.
			for(int i=0; i<30; ++i)
			{
				buddy_pvp_rank_data[i] = new DecPvpRankInfo();
			}
		}
			/// <summary>
		/// deserialization
		/// </summary>
		/// <param name="data"></param>
		public void ByteToPacket(byte[] data)
		{
			ByteStream byteStream = new ByteStream(data);

			this.Deserialize(ref byteStream);

			account_no = (ulong)Deserialize(ref byteStream, account_no);
			buddy_pvp_rank_data_count = (byte)Deserialize(ref byteStream, buddy_pvp_rank_data_count);

			// The count comes before all 30 entries and says how many of them are valid.
			for(int i=0; i<30; ++i)
			{
				buddy_pvp_rank_data[i].Deserialize(ref byteStream);
			}
		}
    }
}
