/*
 * Serializes a start request for one slot, writing the five-element hero_no array after the
 * account, gateway and slot numbers.
 */
using UnityEngine;

namespace IxlaBex
{
	public class StartExpeditionReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
		public ulong[]			hero_no = new ulong[5];
		
		public StartExpeditionReq()
		{
			type = 0x2F4B;	// 12107
		}
		
		public byte[] PacketToByte()
		{
			ByteStream			stream = new ByteStream();
			
			Serialize(ref stream);
			Serialize(ref stream, account_no);
			Serialize(ref stream, gateway_no);
			Serialize(ref stream, slot_no);
			Serialize(ref stream, hero_no);
			
			return stream.Data;
		}
	}
}
