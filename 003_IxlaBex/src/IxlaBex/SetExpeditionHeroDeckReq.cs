/*
 * Serializes a deck update for one slot, writing the five-element hero_no array as a whole after
 * the account, gateway and slot numbers.
 */
using UnityEngine;

namespace IxlaBex
{
	public class SetExpeditionHeroDeckReq : PacketBase
	{
		public ulong			account_no;
		public ushort			gateway_no;
		public short			slot_no;
		public ulong[]			hero_no = new ulong[5];
		
		public SetExpeditionHeroDeckReq()
		{
			type = 0x2F49;	// 12105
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
