/*
 * Serializes a list request that carries the account and gateway numbers after the base part, and
 * returns the stream's buffer.
 */
using UnityEngine;

namespace IxlaBex
{
	public class GetExpeditionListReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		
		public GetExpeditionListReq()
		{
			type = 0x2F45;	// 12101
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			
			return stream.Data;
		}
	}
}
