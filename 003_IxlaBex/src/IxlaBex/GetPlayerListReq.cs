namespace IxlaBex
{
    /// <summary>
    /// 유저 계정의 플레이어 목록을 요청한다.
    /// </summary>
    public class GetPlayerListReq : PacketBase
    {
		public ulong account_no;								// 유저 고유번호
		public ushort gateway_no;								// 유저가 게임문에 입장 시 배정된 게이트웨이 번호.

		/// <summary>
		/// publisher_no is a ulong here, but a long in the login packets.
		/// </summary>
		public byte publisher_type;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보
		public ulong publisher_no;								// 퍼블리셔에서 해당 유저를 구분하기 위한 정보

		/// <summary>
        /// constructor.
        /// </summary>
        public GetPlayerListReq()
        {
            type    = 10116;
        }
		/// <summary>
		/// Serialize.
		/// </summary>
		/// <returns>serialized byte array</returns>
		public byte[] PacketToByte()
		{
			ByteStream byteStream = new ByteStream();

			this.Serialize(ref byteStream);

			// Account, gateway and publisher fields are written in this order.
			Serialize(ref byteStream, account_no);
			Serialize(ref byteStream, gateway_no);
			Serialize(ref byteStream, publisher_type);
			Serialize(ref byteStream, publisher_no);

			return byteStream.Data;
		}
    }
}
