namespace IxlaBex
{
	/// <summary>
	/// PushToken 발급을 시도한 유저의 Push토큰을 갱신한다.
	/// </summary>
	public class DeviceInfoReq : PacketBase
	{
		/// <summary>
		/// Padding value sent before the device fields.
		/// </summary>
		public ulong	tmp1;

		public byte os; // 0:igaworks, 1:appstore.

		public uint service_id;
		/// <summary>
		/// Fixed buffers sized for a string plus terminator: 256 + 1 for the device id and 36 + 1
		/// for the udid.
		/// </summary>
		public char[] device_id = new char[257];
        public char[] udid = new char[37];

		/// <summary>
		/// constructor
		/// </summary>
		public DeviceInfoReq()
		{
			type = 10111;
		}
		/// <summary>
		/// PacketToByte
		/// </summary>
		/// <returns>data packet</returns>
		public byte[] PacketToByte()
		{
			ByteStream byteStream = new ByteStream();

			this.Serialize(ref byteStream);

			// The padding comes first, then os, service_id and the two character arrays.
			Serialize(ref byteStream, tmp1);

			Serialize(ref byteStream, os);
			Serialize(ref byteStream, service_id);
	
			Serialize(ref byteStream, device_id);
            Serialize(ref byteStream, udid);
         
			return byteStream.Data;
		}
	}
}
