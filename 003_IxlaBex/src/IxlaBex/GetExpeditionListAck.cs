/*
 * Decodes the expedition list reply into a fixed array of six ExpeditionInfo objects, which the
 * constructor creates once and each ByteToPacket call refills in place.
 */
using UnityEngine;

namespace IxlaBex
{
	public class GetExpeditionListAck : PacketBase
	{
		public ulong			account_no;
		public ExpeditionInfo[]	expedition_info_array = new ExpeditionInfo[6];
		
		public GetExpeditionListAck()
		{
			type = 0x2F46;	// 12102
			
			for(int i = 0; i < 6  ; ++i)
				expedition_info_array[i] = new ExpeditionInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream stream = new ByteStream(data);
			
			Deserialize(ref stream);
			account_no = (ulong)Deserialize(ref stream, account_no);
			// Exactly six entries are read, because this packet carries no count field.
			for(int i = 0; i < 6  ; ++i)
				expedition_info_array[i].Deserialize(ref stream);
		}
	}
}
