/*
 * Decodes one page of the active event list into five reusable GameEventInfo slots, clamping the
 * count so the loop never indexes past the array.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyActiveGameEventListAck : PacketBase
	{
		public uint				event_count;
		public byte				sequence;
		public GameEventInfo[]	events = new GameEventInfo[5];
		
		public NotifyActiveGameEventListAck()
		{
			type = 0x2CEF;	// 11503
			
			for(int i = 0; i < 5 ; ++ i)
				events[i] = new GameEventInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			event_count = (uint) Deserialize(ref stream, event_count);
			// Example: a received count of 7 becomes 5, so five entries are read before sequence;
			// slots past the count keep the values from earlier calls.
			if(event_count > (uint)events.Length)
				event_count = (uint)events.Length;
			for(int i = 0; i < (int)event_count; ++ i)
				events[i].Deserialize(ref stream);
            sequence = (byte)Deserialize(ref stream, sequence);
		}
	}
}
