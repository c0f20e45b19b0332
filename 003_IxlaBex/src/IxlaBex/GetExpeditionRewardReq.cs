/*
 * Serializes a reward request for one slot by writing the base part, then the account, gateway and
 * slot numbers, and returns the resulting bytes.
 */
using UnityEngine;

namespace IxlaBex
{
	public class GetExpeditionRewardReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
		
		public GetExpeditionRewardReq()
		{
			type = 0x2F4D;	// 12109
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
