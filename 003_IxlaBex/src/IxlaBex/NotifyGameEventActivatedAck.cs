/*
 * Decodes an event-activated notice by reading the base part, then letting the preallocated
 * GameEventInfo fill itself from the stream.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyGameEventActivatedAck : PacketBase
	{
		public GameEventInfo	event_info = new GameEventInfo();
		
		public NotifyGameEventActivatedAck()
		{
			type = 0x2CF0;	// 11504
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			event_info.Deserialize(ref stream);
		}
	}
}
