namespace IxlaBex
{
    /// <summary>
    /// 길드 월드레이드 랭킹 정보를 응답한다.
    /// </summary>
    public class GetGuildArenaRankInfoAck : PacketBase
    {
		public long		tmp1;
		public byte		result;
		public byte		guild_arena_data_count;	// 길드 아레나 랭킹 갯수
		public byte		guild_arena_data_type;	// 길드 아레나 타입 (0 : 현재 시즌, 1 : 이전 시즌)
		public GuildWorldRaidRankInfo
						[]guild_arena_data = new GuildWorldRaidRankInfo[50];

        /// <summary>
        /// constructor
        /// </summary>
        public GetGuildArenaRankInfoAck()
        {
            type    = 11612;
        }
        /// <summary>
        /// deserialization
        /// </summary>
        /// <param name="data"></param>
        public void ByteToPacket(byte[] data)
        {
            ByteStream byteStream = new ByteStream(data);

			this.Deserialize(ref byteStream);

			tmp1 = (long)Deserialize(ref byteStream, tmp1);
			result = (byte)Deserialize(ref byteStream, result);
			// All 50 entries always come before the count and type. Only the first
			// guild_arena_data_count entries are meaningful.
			for(int i = 0; i < 50; i++)
			{
				guild_arena_data[i] = new GuildWorldRaidRankInfo(); 
				guild_arena_data[i].Deserialize(ref byteStream);
			}

			guild_arena_data_count = (byte)Deserialize(ref byteStream, guild_arena_data_count);
			guild_arena_data_type = (byte)Deserialize(ref byteStream, guild_arena_data_type);
        }
    }

}
