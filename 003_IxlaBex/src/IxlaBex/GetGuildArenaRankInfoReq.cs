namespace IxlaBex
{
    /// <summary>
    /// 길드 월드레이드 랭킹 정보를 요청한다.
    /// </summary>
    public class GetGuildArenaRankInfoReq : PacketBase
    {
		/// <summary>
		/// Both padding fields are sent before the type and must stay for the layout.
		/// </summary>
		public long		tmp1;
		public short	tmp2;
		/// <summary>
		/// 0 selects the current season and 1 the previous one.
		/// </summary>
		public byte		guild_arena_data_type;	// 길드 아레나 타입 (0 : 현재 시즌 , 1: 이전 시즌)

        /// <summary>
        /// constructor
        /// </summary>
        public GetGuildArenaRankInfoReq()
        {
            type    = 11611;
        }
		/// <summary>
		/// PacketToByte
		/// </summary>
		/// <returns>data packet</returns>
		public byte[] PacketToByte()
		{
			ByteStream byteStream = new ByteStream();
	        
			this.Serialize(ref byteStream);
			Serialize(ref byteStream, tmp1);
			Serialize(ref byteStream, tmp2);
			Serialize(ref byteStream, guild_arena_data_type);
         
			return byteStream.Data;
		}
    }
}
