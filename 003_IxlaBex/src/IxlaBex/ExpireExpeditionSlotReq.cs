/*
 * Builds the byte form of an expire-slot request: the base part is written first, then the
 * account, gateway and slot numbers, and the stream's Data buffer is returned.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ExpireExpeditionSlotReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;

		public ExpireExpeditionSlotReq()
		{
			type = 0x2F55;	// 12117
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
