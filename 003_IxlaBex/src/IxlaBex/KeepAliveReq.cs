namespace IxlaBex
{
    /// <summary>
    /// 크라이언트 생존 확인
    /// </summary>
    public class KeepAliveReq : PacketBase
    {
        /// <summary>
        /// constructor.
        /// </summary>
        public KeepAliveReq()
        {
            type    = 10109;
        }
        /// <summary>
        /// Serialize.
        /// </summary>
        /// <returns>serialized byte array</returns>
        public byte[] PacketToByte()
        {
            ByteStream byteStream = new ByteStream();

            // Only the header is serialized, so the type is the whole payload.
            this.Serialize( ref byteStream );

            return byteStream.Data;
        }
    }
}
