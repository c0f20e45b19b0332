namespace IxlaBex
{
    /// <summary>
    /// 유저 계정의 플레이어 목록을 응답한다.
    /// </summary>
    public class GetPlayerListAck : PacketBase
    {
		public ulong account_no;				// 유저 고유번호
		public byte login_player_list_count;
		/// <summary>
		/// Five fixed entries are always sent, and login_player_list_count says how many are used.
		/// </summary>
		public LoginPlayerList[] login_player_list = new LoginPlayerList[5];		// Player 간단정보

        /// <summary>
        /// constructor.
        /// </summary>
        public GetPlayerListAck()
        {
            type    = 10117;
        }
        /// <summary>
        /// deserialization.
        /// </summary>
        /// <param name="data"></param>
        public void ByteToPacket(byte[] data)
        {
            ByteStream byteStream = new ByteStream(data);

			this.Deserialize(ref byteStream);

            account_no          = (ulong) Deserialize(ref byteStream, account_no);
			// The count precedes the five entries on the wire.
			login_player_list_count = (byte) Deserialize(ref byteStream, login_player_list_count);
			
			for(int i=0; i<5; ++i)
			{
				login_player_list[i] = new LoginPlayerList(); 
				login_player_list[i].Deserialize(ref byteStream);
			}	
        }
    }
}
