namespace IxlaBex
{
    /// <summary>
    /// 로그인을 시도하는 유저의 인증을 요청한다.
    /// </summary>
    public class AuthorizeReq : PacketBase
    {
        public short tmp1;
        public short tmp2;

        /// <summary>
        /// constructor
        /// </summary>
        public AuthorizeReq()
        {
            type    = 9001;
        }
        /// <summary>
        /// deserialization
        /// </summary>
        /// <param name="data"></param>
        public void ByteToPacket(byte[] data)
        {
            ByteStream byteStream = new ByteStream(data);

            this.Deserialize(ref byteStream);

			// Two shorts are read after the header.
			tmp1 = (short)Deserialize(ref byteStream, tmp1);
			tmp2 = (short)Deserialize(ref byteStream, tmp2);
        }
    }
}
