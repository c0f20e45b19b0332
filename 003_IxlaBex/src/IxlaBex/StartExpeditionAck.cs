/*
 * Decodes the start reply: the account number, an int result, the embedded ExpeditionInfo reading
 * its own bytes, then unregister_hero_no, passed in as a five-element array.
 */
using UnityEngine;

namespace IxlaBex
{
	public class StartExpeditionAck : PacketBase
	{
		public ulong			account_no;
		public int				result;
		public ExpeditionInfo	expedition_info = new ExpeditionInfo();
		public ulong[]			unregister_hero_no = new ulong[5];
		
		public StartExpeditionAck()
		{
			type = 0x2F4C;	// 12108
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong) Deserialize(ref stream, account_no);
			result = (int) Deserialize(ref stream, result);
			expedition_info.Deserialize(ref stream);
			// Read last, after the nested object has consumed its part of the stream.
			unregister_hero_no = (ulong[])Deserialize(ref stream, unregister_hero_no);
		}
	}
}
