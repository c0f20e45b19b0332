/*
 * Serializes an extend-slot request for one slot, writing the base part before the account,
 * gateway and slot numbers, and returns the stream's Data buffer.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ExtendExpeditionSlotReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
		
		public ExtendExpeditionSlotReq()
		{
			type = 0x2F4F;	// 12111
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
