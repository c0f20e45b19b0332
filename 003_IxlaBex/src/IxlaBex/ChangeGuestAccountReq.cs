namespace IxlaBex
{
    /// <summary>
    /// 게스트 계정을 일반 계정으로 전환을 요청한다.
    /// </summary>
    public class ChangeGuestAccountReq : PacketBase
    {
		public ulong account_no;								// 유저 고유번호
		public ushort gateway_no;								// 유저가 게임문에 입장 시 배정된 게이트웨이 번호.

		public long publisher_no;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보

		/// <summary>
		/// Both publisher numbers are signed longs, sent with the account's value first and the
		/// guest's value second.
		/// </summary>
		public long guest_publisher_no;							// 퍼블리셔에서 해당 유저를 구분하기 위한 정보

		/// <summary>
        /// constructor.
        /// </summary>
        public ChangeGuestAccountReq()
        {
            type    = 10107;
        }
        /// <summary>
        /// Serialize.
        /// </summary>
        /// <returns>serialized byte array</returns>
        public byte[] PacketToByte()
        {
            ByteStream byteStream = new ByteStream();

            this.Serialize(ref byteStream);

            // The account, gateway and both publisher numbers are written in this order.
            Serialize(ref byteStream, account_no);
            Serialize(ref byteStream, gateway_no);
            Serialize(ref byteStream, publisher_no);
			Serialize(ref byteStream, guest_publisher_no);
            
            return byteStream.Data;
        }

    }
}
