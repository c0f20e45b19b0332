/*
 * Decodes the reply to ExpireExpeditionSlotReq by reading the base part of the stream, then the
 * account number and then the slot number.
 */
using UnityEngine;

namespace IxlaBex
{ 
	public class ExpireExpeditionSlotAck : PacketBase
	{
		public ulong	account_no;
		public short	slot_no;
		
		public ExpireExpeditionSlotAck()
		{
			type = 0x2F56;	// 12118
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			slot_no = (short) Deserialize(ref stream, slot_no);
		}
	}
}
