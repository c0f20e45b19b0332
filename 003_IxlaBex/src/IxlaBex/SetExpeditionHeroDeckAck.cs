/*
 * Decodes a deck update reply: the account and slot numbers, then two ulong arrays passed in with
 * five elements, each replaced by what the base Deserialize returns.
 */
using UnityEngine;

namespace IxlaBex
{
	public class SetExpeditionHeroDeckAck : PacketBase
	{
		public ulong			account_no;
		public short			slot_no;
		public ulong[]			hero_no = new ulong[5];
		public ulong[]			unregister_hero_no = new ulong[5];
		
		public SetExpeditionHeroDeckAck()
		{
			type = 0x2F4A;	// 12106
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			slot_no = (short) Deserialize(ref stream, slot_no);
			hero_no = (ulong[])Deserialize(ref stream, hero_no);
			// This is read after hero_no, so the two arrays must keep this order.
			unregister_hero_no = (ulong[])Deserialize(ref stream, unregister_hero_no);
		}
	}
}
