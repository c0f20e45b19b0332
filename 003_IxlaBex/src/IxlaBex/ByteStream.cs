/// <summary>
/// byte stream based on static circular buffer.
/// </summary>
namespace IxlaBex
{
    /// <summary>
    /// ByteStream class inherited from CircularBuffer
    /// </summary>
	public class ByteStream : CircularBuffer
	{
		/// <summary>
		/// constructor with no buffer specification
		/// </summary>
		public ByteStream() { Reset(); }

		/// <summary>
		/// constructor specifying the size of a buffer
		/// </summary>
		/// <param name="capacity">buffer size</param>
		public ByteStream(int capacity)
		{
			_capacity = capacity;
			Reset();
            _data = new byte[_capacity];
		}
		/// <summary>
		/// constructor that copy a byte array to buffer
		/// </summary>
		/// <param name="bytes">byte array</param>
		public ByteStream(byte[] bytes)
		{
			_capacity = bytes.Length;
			Reset();
            _data = new byte[_capacity];
			Write(bytes, bytes.Length);
		}
		/// <summary>
		/// Copy a byte array to buffer
		/// </summary>
		/// <param name="bytes">byte array</param>
		/// <param name="length">byte array size</param>
		public ByteStream(byte[] bytes, int length)
		{
			_capacity = length;
			Reset();
            _data = new byte[_capacity];
			Write(bytes, length);
		}

        /// <summary>
        /// Combine two CircularBufffer 
        /// </summary>
        /// <param name="op1">CircluarBuffer 1</param>
        /// <param name="op2">CircluarBuffer 2</param>
        /// <returns>Combined CircularBuffer</returns>
        public static ByteStream operator +(ByteStream op1, ByteStream op2)
        {
            ByteStream combindedBuffer = new ByteStream(op1.Capacity + op2.Capacity);
            combindedBuffer.Write(op1.Data, op1.Capacity);
            combindedBuffer.Write(op2.Data, op2.Capacity);

            return combindedBuffer;
        }
	}
}
