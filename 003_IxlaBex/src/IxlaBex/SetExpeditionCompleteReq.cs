/*
 * Serializes a completion request for one slot, appending cost_carat after the account, gateway
 * and slot numbers, and returns the stream's buffer.
 */
using UnityEngine;

namespace IxlaBex
{
	public class SetExpeditionCompleteReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
		public int				cost_carat;
		
		public SetExpeditionCompleteReq()
		{
			type = 0x2F51;	// 12113
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, slot_no);
			Serialize(ref stream, cost_carat);
			
			return stream.Data;
		}
	}
}
