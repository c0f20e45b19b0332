/*
 * Turns a reply of type 10076 from a byte array into three public fields, all read in turn from a
 * single ByteStream.
 */
using System;

namespace IxlaBex
{
	// Packet Header //////////////////////////////////////////////////////////////////////////////////////////////////////
	//[ 34]-34 06[ 10076]    친구초대ACK //

	public class RequestKakaoBuddyAck : PacketBase
	{
		#region PROPERTIES
		public UInt64 tmp1;
		public byte result;
		public UInt64 kakao_no;
		#endregion
		public RequestKakaoBuddyAck()
		{
			this.type = 10076;
		}

		public void ByteToPacket(byte[] data)
		{
			ByteStream sd = new ByteStream(data);

			// The base part is read from the same stream first, and the fields then follow in body
			// order, so reordering these reads would misplace values.
			this.Deserialize(ref sd);
			this.tmp1 = (UInt64) this.Deserialize(ref sd, this.tmp1);
			this.result = (byte) this.Deserialize(ref sd, this.result);
			this.kakao_no = (UInt64) this.Deserialize(ref sd, this.kakao_no);
		}
	}
	#region PACKET_INFO
	// PACKET_INFO /////
	// [ 34]-34 06[ 10076]    친구초대ACK //


	// ----------------- BODY
	//	UINT64			tmp1,			// 94e6a0	
	//	BYTE			result,			// 94e6b0	
	//	UINT64			kakao_no,		// 0		

	#endregion
}
