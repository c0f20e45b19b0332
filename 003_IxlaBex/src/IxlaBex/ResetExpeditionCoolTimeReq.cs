/*
 * Serializes a cooldown reset request for one slot; cost_gold is written last, after the base part
 * and the account, gateway and slot numbers.
 */
using UnityEngine;

namespace IxlaBex
{
	public class ResetExpeditionCoolTimeReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
        public int              cost_gold;

		public ResetExpeditionCoolTimeReq()
		{
			type = 0x2F53;	// 12115
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, slot_no);
            Serialize(ref stream, cost_gold);
			
			return stream.Data;
		}
	}
}
