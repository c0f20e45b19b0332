using System;

namespace IxlaBex
{
/// <summary>
/// PVP준비  요청 : C->S
/// </summary>
	public class RequestPVPReq : PacketBase
	{
		public Int64 publisher_no ;
		public Int64 tmp1 ;
		public Int16 tmp2 ;
		/// <summary>
		/// Both names are fixed 13-char fields and must be padded to that width.
		/// </summary>
		public char[] to_name = new char[13] ;
		public char[] from_name = new char[13] ;

		public RequestPVPReq()
		{
			this.type = 11023;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			// Header first; then the numbers and after them the names, as in the field list.
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, publisher_no);
			Serialize(ref stream, tmp1);
			Serialize(ref stream, tmp2);
			Serialize(ref stream, to_name);
			Serialize(ref stream, from_name);
			return stream.Data;
		}
	}
}
