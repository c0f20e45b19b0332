/*
 * Builds the device-change request (type 10112), writing the account number and then the gateway
 * number after the base header.
 */
using System;

namespace IxlaBex
{
/// <summary>
/// 기기변경 요청 : C->B->F
/// </summary>
	public class DeviceChangeReq : PacketBase
	{
		public UInt64 account_no ;
		public UInt16 gateway_no ;

		public DeviceChangeReq()
		{
			this.type = 10112;
		}

		public Byte[] PacketToByte()
		{
			ByteStream stream = new ByteStream();
			Serialize(ref stream);//부모 type세팅
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			return stream.Data;
		}
	}
}
