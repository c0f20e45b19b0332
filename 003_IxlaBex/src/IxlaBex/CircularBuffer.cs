using System;


namespace IxlaBex
{
	/// <summary>
	/// CircularBuffer
	/// </summary>
	public class CircularBuffer
	{
		protected int	_headPos;						///< 버퍼 앞부분 위치
		protected int	_tailPos;						///< 버퍼 뒷부부분 위치
		protected int	_size;							///< 버퍼 데이터 크기
		protected int	_capacity;						///< 버퍼 크기
		protected int	_freeSize;						///< 버퍼 여유 크기
		protected byte[] _data;							///< 데이터
        

		/// <summary>
		/// CircularBuffer constructor
		/// </summary>
		public CircularBuffer()
		{
			// The parameterless constructor allocates no data array, so its capacity is 0 and any
			// non-empty write returns -1.
			Reset();
		}
        /// <summary>
        /// CircularBuffer constructor
        /// </summary>
        /// <param name="capacity">capacity of buffer</param>
        public CircularBuffer(int capacity)
        {
            _capacity = capacity;
            Reset();
            _data = new byte[_capacity];
        }
		/// <summary>
		/// CircularBuffer constructor
		/// </summary>
		/// <param name="bytes">byte array</param>
		public CircularBuffer(byte[] bytes)
		{
			_capacity = bytes.Length;
			Reset();
            _data = new byte[_capacity];
			Write(bytes, bytes.Length);
		}
		/// <summary>
		/// CircularBuffer constructor
		/// </summary>
		/// <param name="bytes">byte array</param>
		/// <param name="length">Specifies for byte of array for initialize</param>
		public CircularBuffer(byte[] bytes, int length)
		{
			_capacity = length;
			Reset();
            _data = new byte[_capacity];
			Write(bytes, length);
		}
        /// <summary>
        /// head position
        /// </summary>
		public int HeadPos
		{
            get { return _headPos; }
		}
        /// <summary>
        /// tail position
        /// </summary>
		public int TailPos
		{
            get { return _tailPos; }
		}
        /// <summary>
        /// data size
        /// </summary>
		public int Size
		{
			get
			{
                return _size;
			}
		}
        /// <summary>
        /// capacity
        /// </summary>
		public int Capacity
		{
            get { return _capacity; }
		}
        /// <summary>
        /// free size
        /// </summary>
		public int FreeSize
		{
			get
			{
                return _freeSize; 
			}
		}
        /// <summary>
        /// data
        /// </summary>
        public byte[] Data
        {
            get { return _data; }
        }

		/// <summary>
		/// write data
		/// </summary>
		/// <param name="byte_stream">byte array</param>
		/// <param name="bytes">number of byte</param>
		/// <returns>number of written bytes. If there is not enough space, return -1</returns>
		public int Write(byte[] byte_stream, int bytes)
		{
            int input_bytes;

			if (bytes == 0)
				return 0;

			// Writes are all or nothing: if the data does not fit entirely, nothing is written and
			// -1 is returned.
			if (FreeSize < bytes)
				return -1;

			if (bytes <= (Capacity - TailPos))								// 시작 인덱스와 한계치 사이에 완전히 들어갈 경우
			{
				Array.Copy(byte_stream, 0, _data, TailPos, bytes);
				_tailPos += bytes;
				if (TailPos == Capacity)
					_tailPos = 0;
			}
			else
			{
				// On wrap, the first part fills up to the end of the array and the rest starts at
				// index 0. For example, capacity 10, tail 8 and 5 bytes: 2 bytes go at the end, 3
				// at the start, and the tail ends at 3.
				input_bytes = Capacity - TailPos;
				Array.Copy(byte_stream, 0, _data, TailPos, input_bytes);

				Int32 left_bytes = bytes - input_bytes;
				Array.Copy(byte_stream, input_bytes, _data, 0, left_bytes);

				_tailPos = left_bytes;
			}

			_size += bytes;
			_freeSize -= bytes;
			return bytes;
		}
		/// <summary>
		/// read data
		/// </summary>
		/// <param name="byte_stream">byte array</param>
		/// <param name="bytes">number of byte</param>
        /// <returns>number of read bytes</returns>
		public int Read(byte[] byte_stream, int bytes)
		{
            int readBytes;

			if (bytes == 0)
				return 0;

			// Asking for more bytes than are stored returns -1 and reads nothing.
			if (Size < bytes)
				return -1;

			if (byte_stream.Length < bytes)
				return -2;

			if (bytes <= (Capacity - HeadPos))
			{
				Array.Copy(_data, HeadPos, byte_stream, 0, bytes);
				_headPos += bytes;
				if (HeadPos == Capacity)
					_headPos = 0;
			}
			else
			{
				readBytes = Capacity - HeadPos;
				Array.Copy(_data, HeadPos, byte_stream, 0, readBytes);

                int leftBytes = bytes - readBytes;
				Array.Copy(_data, 0, byte_stream, readBytes, leftBytes);
				_headPos = leftBytes;
			}

			_size -= bytes;
			_freeSize += bytes;

			return bytes;
		}
		/// <summary>
		/// read data
		/// </summary>
		/// <param name="bytes">number of byte</param>
		/// <returns>number of read bytes</returns>
		public byte[] Read(int bytes)
		{
			byte[] byteArray = new byte[bytes];

			Read(byteArray, bytes);

			return byteArray;
		}

		/// <summary>
		/// It does not delete data.
		/// </summary>
		/// <param name="byte_stream">byte array</param>
		/// <param name="bytes">number of byte</param>
		/// <returns>number of read bytes</returns>
		public int ReadOnly(byte[] byte_stream, int bytes)
		{
			int readBytes;

			if (bytes == 0)
				return 0;

			if (Size < bytes)
				return -1;

			if (byte_stream.Length < bytes)
				return -2;

			if (bytes <= (Capacity - HeadPos))
			{
				Array.Copy(_data, HeadPos, byte_stream, 0, bytes);
			}
			else
			{
				readBytes = Capacity - HeadPos;
				Array.Copy(_data, HeadPos, byte_stream, 0, readBytes);

				int leftBytes = bytes - readBytes;
				Array.Copy(_data, 0, byte_stream, readBytes, leftBytes);
			}

			return bytes;
		}
        
        /// <summary>
        /// Initialize CircularBuffer
        /// </summary>
		public void Reset()
		{
			_freeSize = Capacity;
			_headPos = 0;
			_tailPos = 0;
			_size = 0;
		}
        
		/// <summary>
		/// Combine two CircularBufffer 
		/// </summary>
		/// <param name="op1">CircluarBuffer 1</param>
		/// <param name="op2">CircluarBuffer 2</param>
		/// <returns>Combined CircularBuffer</returns>
        public static CircularBuffer operator + (CircularBuffer op1, CircularBuffer op2)
        {
            CircularBuffer combindedBuffer = new CircularBuffer(op1.Capacity + op2.Capacity);
            byte[] bytes1 = new byte[op1.Size];
            op1.ReadOnly(bytes1, op1.Size);
            combindedBuffer.Write(bytes1, op1.Size);
            byte[] bytes2 = new byte[op2.Size];
            op2.ReadOnly(bytes2, op2.Size);
            combindedBuffer.Write(bytes2, op2.Size);

            return combindedBuffer;
        }

	}
}
