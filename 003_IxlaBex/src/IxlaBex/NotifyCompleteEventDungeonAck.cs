/*
 * Decodes a single completed-dungeon notice: after the base part and temp, the preallocated
 * CompleteEventDungeonCount reads its own fields from the stream.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyCompleteEventDungeonAck : PacketBase
	{
		public ulong						temp;
		public CompleteEventDungeonCount	complete_event_dungeon_count = new CompleteEventDungeonCount();
		
		public NotifyCompleteEventDungeonAck()
		{
			type = 0x2CF5;	// 11509
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			temp = (ulong) Deserialize(ref stream, temp);
			complete_event_dungeon_count.Deserialize(ref stream);
		}
	}
}
