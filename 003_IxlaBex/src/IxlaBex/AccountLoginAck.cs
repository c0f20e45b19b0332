namespace IxlaBex
{
    /// <summary>
    /// 접속을 시도한 유저의 로그인을 응답한다.
    /// </summary>
    public class AccountLoginAck : PacketBase
    {
		public int		tmp1;
		public short	tmp2;
		public ulong	tmp3;
		public byte		tmp4;
		public uint		tmp5;

		public ulong seltenor_account_no;							// 로그인한 유저의 고유번호.
		public int result;										// 로긴 처리 결과
		public byte publisher_type;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보
		public long publisher_no;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보
		/// <summary>
		/// 0 means no block and 3 means a chat block. Per device_info_expired, a block_reason of 2
		/// makes block_time_seconds the device block time.
		/// </summary>
		public byte block_reason;								// 로그인 차단사유 (0 : block 정보 없음, 3 : 체팅차단)
		public int block_time_seconds;							// 정지 예약된 시간 (초단위)
		public int block_chat_time_seconds;						// 채팅 정지 예약된 시간 (초단위)

		public uint certified_key;                              // 서버에서 생성되는 인증키(접속목적)

        public byte device_info_expired;                        // block_reason이 2일때 계정인 경우엔 block_time_seconds의 값이 기기 정지 시간으로 사용됨

        // added 2014.08.14
        public byte reward_flag;    // 접속 시 보상 정보에 관련해 이값이 +1이 되면 클라이언트는 보상 정보를 요청한다.

		public char[] access_token = new char[1025];			// SNS 캐릭터터 접근 토큰(페이스북 로그인 이용시)
		public char[] id1 = new char[37];						// 유저 기기의 udid	(2014-06-12 added)

		// added 2014-06-12
		public byte os; // 0:igaworks, 1:appstore.

        /// <summary>
        /// constructor.
        /// </summary>
        public AccountLoginAck()
        {
            type    = 10102;
        }
        /// <summary>
        /// deserialization.
        /// </summary>
        /// <param name="data"></param>
        public void ByteToPacket(byte[] data)
        {
            ByteStream byteStream = new ByteStream(data);

			this.Deserialize(ref byteStream);

			// Five padding values come before the account number and must be consumed to keep the
			// alignment.
			tmp1 = (int)Deserialize(ref byteStream, tmp1);
			tmp2 = (short)Deserialize(ref byteStream, tmp2);
			tmp3 = (ulong)Deserialize(ref byteStream, tmp3);
			tmp4 = (byte)Deserialize(ref byteStream, tmp4);
			tmp5 = (uint)Deserialize(ref byteStream, tmp5);

            seltenor_account_no   = (ulong) Deserialize(ref byteStream, seltenor_account_no);

            result              = (int) Deserialize(ref byteStream, result);

            publisher_type      = (byte)Deserialize(ref byteStream, publisher_type);
            publisher_no        = (long)Deserialize(ref byteStream, publisher_no);

			block_reason		= (byte)Deserialize(ref byteStream, block_reason);                    
			block_time_seconds	= (int) Deserialize(ref byteStream, block_time_seconds);  
			block_chat_time_seconds	= (int) Deserialize(ref byteStream, block_chat_time_seconds);  

			certified_key		= (uint) Deserialize(ref byteStream, certified_key);                    
            device_info_expired = (byte) Deserialize(ref byteStream, device_info_expired);

            // 2014.08.14
            reward_flag         = (byte) Deserialize(ref byteStream, reward_flag);

			// The character arrays are read after reward_flag and before os, matching the server's
			// layout.
			access_token = (char[])Deserialize(ref byteStream, access_token);
			id1			 = (char[])Deserialize(ref byteStream, id1);

			os = (byte)Deserialize(ref byteStream, os);
        }
    }
}
