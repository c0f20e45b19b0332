namespace IxlaBex
{
    /// <summary>
    /// 월드아레나 보상을 요청한다.
    /// </summary>
    public class ArenaRewardReq : PacketBase
    {
		/// <summary>
		/// Request for world arena rewards, identified by account and gateway.
		/// </summary>
		public ulong	account_no;				// 유저 고유번호
		public ushort	gateway_no;				// 유저가 게임문에 입장 시 배정된 게이트웨이 번호.

        /// <summary>
        /// constructor.
        /// </summary>
        public ArenaRewardReq()
        {
            type    = 11601;
        }
        /// <summary>
        /// Serialize.
        /// </summary>
        /// <returns>serialized byte array</returns>
        public byte[] PacketToByte()
        {
            ByteStream byteStream = new ByteStream();

            // The header is written first, then the fields in wire order.
            this.Serialize(ref byteStream);

			Serialize(ref byteStream, account_no);
			Serialize(ref byteStream, gateway_no);
          
            return byteStream.Data;
        }

    }
}
