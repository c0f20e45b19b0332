/*
 * Serializes a reset request that identifies a slot by account, gateway and slot number after the
 * base part, and returns the stream's Data.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ResetExpeditionReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
		
		public ResetExpeditionReq()
		{
			type = 0x2F47;	// 12103
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, slot_no);
			
			return stream.Data;
		}
	}
}
