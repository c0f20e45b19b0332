/*
 * Builds the normal-stage clear-history request (type 11039). After the header it writes the
 * account number and the gateway number, then grade, planet and mission as three Int16 values.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 일섬 - 클리어 히스토리 요청 : C->S
/// </summary>
	public class NormalClearHistoryReq : PacketBase
	{
		public UInt64 account_no ;
		public UInt16 gateway_no ;
		public Int16 grade ;
		public Int16 planet ;
		public Int16 mission ;

		public NormalClearHistoryReq()
		{
			this.type = 11039;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, grade);
			Serialize(ref stream, planet);
			Serialize(ref stream, mission);
			return stream.Data;
		}
	}
}
