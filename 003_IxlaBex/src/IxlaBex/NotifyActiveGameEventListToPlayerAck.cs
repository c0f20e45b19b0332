/*
 * Decodes the player-directed event list: two tmp values, a count clamped to five, that many
 * events, then a sequence byte.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyActiveGameEventListToPlayerAck : PacketBase
	{
		public ulong			tmp1;
		public ushort			tmp2;
		public uint				event_count;
		public byte				sequence;
		public GameEventInfo[]	events = new GameEventInfo[5];
		
		public NotifyActiveGameEventListToPlayerAck()
		{
			type = 0x2CEE;	// 11502
			
			for(int i = 0; i < 5 ; ++ i)
				events[i] = new GameEventInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			tmp1 = (ulong) Deserialize(ref stream, tmp1);
			tmp2 = (ushort) Deserialize(ref stream, tmp2);
			event_count = (uint) Deserialize(ref stream, event_count);
			// With a count of 2, two entries are read before sequence; any count above five is cut
			// to five.
			if(event_count > (uint)events.Length)
				event_count = (uint)events.Length;
			for(int i = 0; i < (int)event_count; ++ i)
			{
				// Each slot that is read gets a fresh object, so objects taken from an earlier
				// packet stay intact; slots that are not read keep their old objects.
				events[i] = new GameEventInfo();
				events[i].Deserialize(ref stream);
			}
			sequence = (byte) Deserialize(ref stream, sequence);
		}
	}
}
