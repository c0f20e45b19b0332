namespace IxlaBex
{
    /// <summary>
    /// 친구 월드아레나 랭킹 정보를 요청한다.
    /// </summary>
    public class BuddyArenaRankInfoListReq : PacketBase
    {
		public ulong	account_no;				// 유저 고유번호
		public ushort	gateway_no;				// 유저가 게임문에 입장 시 배정된 게이트웨이 번호.

		/// <summary>
		/// constructor.
		/// </summary>
		public BuddyArenaRankInfoListReq()
		{
			type = 11609;
		}
	    	/// <summary>
		/// Serialize.
		/// </summary>
		/// <returns>serialized byte array</returns>
		public byte[] PacketToByte()
		{
			ByteStream byteStream = new ByteStream();

			// Same layout as ArenaRankInfoListReq; only the type differs.
			this.Serialize(ref byteStream);

			Serialize(ref byteStream, account_no);
			Serialize(ref byteStream, gateway_no);

			return byteStream.Data;
		}
	}
}
