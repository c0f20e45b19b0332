/*
 * Decodes an event-deactivated notice, which carries only the event number after the base part of
 * the stream.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyGameEventDeactivatedAck : PacketBase
	{
		public int				event_no;
		
		public NotifyGameEventDeactivatedAck()
		{
			type = 0x2CF1;	// 11505
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			event_no = (int) Deserialize(ref stream, event_no);
		}
	}
}
