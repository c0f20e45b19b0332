namespace IxlaBex
{
    /// <summary>
    /// 접속을 시도한 유저의 계정 로그인을 요청한다.
    /// </summary>
    public class AccountLoginReq : PacketBase
    {
		public int		tmp1;
		public short	tmp2;

		public byte publisher_type;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보
		public long publisher_no;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보

		public int client_version;								// 클라이언트 버전.

		/// <summary>
		/// Fixed-length character arrays sized for a string plus terminator: 1024 + 1 for the token
		/// and 36 + 1 for the udid.
		/// </summary>
		public char[] access_token = new char[1025];			// SNS 캐릭터터 접근 토큰(페이스북 로그인 이용시)
		public char[] id1 = new char[37];						// 유저 기기의 udid

		public int data_version; 								// 데이터 버전
        
        public uint certified_key;                              // 인증키

		// added 2014-06-12
		public byte os; // 0:igaworks, 1:appstore.


		/// <summary>
        /// constructor.
        /// </summary>
        public AccountLoginReq()
        {
            type    = 10101;
        }
        /// <summary>
        /// Serialize.
        /// </summary>
        /// <returns>serialized byte array</returns>
        public byte[] PacketToByte()
        {
            ByteStream byteStream = new ByteStream();

            this.Serialize( ref byteStream );

			// Wire order differs from declaration order: data_version comes before certified_key,
			// and the token and udid come last.
			Serialize(ref byteStream, tmp1);
			Serialize(ref byteStream, tmp2);

            Serialize(ref byteStream, publisher_type);
            Serialize(ref byteStream, publisher_no);

            Serialize(ref byteStream, client_version);
            Serialize(ref byteStream, data_version);
            
            Serialize(ref byteStream, certified_key);

            Serialize(ref byteStream, access_token);
            Serialize(ref byteStream, id1);
            Serialize(ref byteStream, os);
            
            
            return byteStream.Data;
        }
    }
}
