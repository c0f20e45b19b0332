using System;
using System.IO;

namespace SevenZip
{
	/// <summary>
	/// Receives progress during a coding run. Both counts are Int64 so sizes past the Int32 range
	/// can be reported. Because -1 means unknown, any real count is zero or more.
	/// </summary>
	public interface ICodeProgress
	{
		/// <summary>
		/// Callback progress.
		/// </summary>
		/// <param name="inSize">
		/// Processed input size. -1 if unknown.
		/// </param>
		/// <param name="outSize">
		/// Processed output size. -1 if unknown.
		/// </param>
		void SetProgress(Int64 inSize, Int64 outSize);
	};

	/// <summary>
	/// Transforms inStream into outStream in one call. Code returns nothing, so a caller learns of
	/// failure only through an exception or through state outside this interface. Pass -1, not 0,
	/// when a size is not known, because 0 reads as a real, empty size.
	/// </summary>
	public interface ICoder
	{
        /// <summary>
        /// Codes streams.
        /// </summary>
        /// <param name="inStream">
        /// input Stream.
        /// </param>
        /// <param name="outStream">
        /// output Stream.
        /// </param>
		/// <param name="inSize">
		/// input Size. -1 if unknown.
		/// </param>
/// <param name="outSize">
		/// output Size. -1 if unknown.
		/// </param>
		/// <param name="progress">
		/// callback progress reference.
		/// </param>
		void Code(Stream inStream, Stream outStream,
			Int64 inSize, Int64 outSize, ICodeProgress progress);
	};

	/// <summary>
	/// Provides the fields that represent properties idenitifiers for compressing.
	/// </summary>
	public enum CoderPropID
	{
		/// <summary>
		/// Specifies default property.
		/// </summary>
		DefaultProp = 0,
		/// <summary>
		/// Specifies size of dictionary.
		/// </summary>
		DictionarySize,
		/// <summary>
		/// Specifies size of memory for PPM*.
		/// </summary>
		UsedMemorySize,
		/// <summary>
		/// Specifies order for PPM methods.
		/// </summary>
		Order,
		/// <summary>
		/// Specifies Block Size.
		/// </summary>
		BlockSize,
		/// <summary>
		/// Specifies number of postion state bits for LZMA (0 <= x <= 4).
		/// </summary>
		PosStateBits,
		/// <summary>
		/// Specifies number of literal context bits for LZMA (0 <= x <= 8).
		/// </summary>
		LitContextBits,
		/// <summary>
		/// Specifies number of literal position bits for LZMA (0 <= x <= 4).
		/// </summary>
		LitPosBits,
		/// <summary>
		/// Specifies number of fast bytes for LZ*.
		/// </summary>
		NumFastBytes,
		/// <summary>
		/// Specifies match finder. LZMA: "BT2", "BT4" or "BT4B".
		/// </summary>
		MatchFinder,
		/// <summary>
		/// Specifies the number of match finder cyckes.
		/// </summary>
		MatchFinderCycles,
		/// <summary>
		/// Specifies number of passes.
		/// </summary>
		NumPasses,
		/// <summary>
		/// Specifies number of algorithm.
		/// </summary>
		Algorithm,
		/// <summary>
		/// Specifies the number of threads.
		/// </summary>
		NumThreads,
		/// <summary>
		/// Specifies mode with end marker.
		/// </summary>
		EndMarker
	};

	/// <summary>
	/// Provides the methods to set coder properties.
	/// </summary>
	public interface ISetCoderProperties
	{
		/// <summary>
		/// Sets the coder properties
		/// </summary>
		/// <param name="propIDs">
		/// propeties IDs. Look at <see cref="SevenZip.CoderPropID"></see>.
		/// </param>
		/// <param name="properties">
		/// properties values.
		/// </param>
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	};

	/// <summary>
	/// Provides the methods to get coder properties.
	/// </summary>
	public interface IWriteCoderProperties
	{
		/// <summary>
		/// Writes coder properties to output stream.
		/// </summary>
		/// <param name="outStream">
		/// The output stream.
		/// </param>
		void WriteCoderProperties(Stream outStream);
	}

	/// <summary>
	/// Provides the methods to set decoder properties.
	/// </summary>
	public interface ISetDecoderProperties
	{
		/// <summary>
		/// Sets the decoder properties.
		/// </summary>
		/// <param name="properties">
		/// properties buffer
		/// </param>
		void SetDecoderProperties(byte[] properties);
	}
}
