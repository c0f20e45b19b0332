/*
 * Decodes a batch of completed-dungeon counts; the array starts with null slots and is filled only
 * inside ByteToPacket.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyCompleteEventDungeonCountAck : PacketBase
	{
		public ulong						temp;
		public int							complete_event_dungeon_count_count;
		public CompleteEventDungeonCount[]	complete_event_dungeon_counts = new CompleteEventDungeonCount[10];
		
		public NotifyCompleteEventDungeonCountAck()
		{
			type = 0x2CF4;	// 11508
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			temp = (ulong) Deserialize(ref stream, temp);
			complete_event_dungeon_count_count = (int) Deserialize(ref stream, complete_event_dungeon_count_count);
			// Ten new objects are created and read on every call regardless of the count field, so
			// the array is fully replaced each time.
			for(int i = 0; i < 10; ++ i)
			{
				complete_event_dungeon_counts[i] = new CompleteEventDungeonCount();
				complete_event_dungeon_counts[i].Deserialize(ref stream);
			}
		}
	}
}
