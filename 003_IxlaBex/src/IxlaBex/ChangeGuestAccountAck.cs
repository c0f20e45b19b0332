namespace IxlaBex
{
    /// <summary>
    /// 유저의 게스트 계정을 일반 계정으로 전환을 응답한다.
    /// </summary>
    public class ChangeGuestAccountAck : PacketBase
    {
        public ulong account_no;                // 대상 유저의 계정 번호.
		/// <summary>
		/// The field is a byte, so a -1 failure value arrives as 255.
		/// </summary>
		public byte result;						// 요청 처리에 실패했다면 -1로 세팅됨.

        /// <summary>
        /// constructor.
        /// </summary>
        public ChangeGuestAccountAck()
        {
            type    = 10108;
        }
        /// <summary>
        /// deserialization.
        /// </summary>
        /// <param name="data"></param>
        public void ByteToPacket(byte[] data)
        {
            ByteStream byteStream = new ByteStream(data);

            this.Deserialize(ref byteStream);

            // Read order matches UnregisterAccountAck: the account number, then the result.
            account_no          = (ulong)Deserialize(ref byteStream, account_no);
            result				= (byte)Deserialize(ref byteStream, result);
        }
    }
}
