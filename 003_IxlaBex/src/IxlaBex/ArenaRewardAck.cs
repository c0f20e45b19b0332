namespace IxlaBex
{
    /// <summary>
    /// 월드아레나 보상을 응답한다.
    /// </summary>
    public class ArenaRewardAck : PacketBase
    {
		public ulong	account_no;				// 유저 고유번호
		/// <summary>
		/// The field is a byte, so a negative failure value arrives as a large unsigned number.
		/// </summary>
		public byte		result;					// 요청 처리에 실패했다면 0보다 작은 수치가 세팅됨
		public int		carat;					// 캐럿 획득수
		public byte		arena_grade;			// 아레나 등급 (9가 가장 높은 1위)

        /// <summary>
        /// constructor.
        /// </summary>
        public ArenaRewardAck()
        {
            type    = 11602;
        }

		/// <summary>
		/// deserialization
		/// </summary>
		/// <param name="data"></param>
		public void ByteToPacket(byte[] data)
		{
			// Fields must be read in exactly the order the server writes them, after the header.
			ByteStream byteStream = new ByteStream(data);

			this.Deserialize(ref byteStream);

			account_no = (ulong)Deserialize(ref byteStream, account_no);
			result = (byte)Deserialize(ref byteStream, result);
			carat = (int)Deserialize(ref byteStream, carat);
			arena_grade = (byte)Deserialize(ref byteStream, arena_grade);
		}
    }
}
