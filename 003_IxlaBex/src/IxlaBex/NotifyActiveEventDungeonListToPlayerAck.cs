/*
 * Has the same layout as NotifyActiveEventDungeonListAck apart from a leading temp value: a count,
 * ten reusable dungeon entries, then a 13-character name array.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyActiveEventDungeonListToPlayerAck : PacketBase
	{
		public ulong				temp;
		public int					active_event_dungeon_count;
		public EventDungeonInfo[]	active_event_dungeons = new EventDungeonInfo[10];
		public char[]				dark_raid_winner_name = new char[13];
		
		public NotifyActiveEventDungeonListToPlayerAck()
		{
			type = 0x2CF3;	// 11507
			
			for(int i = 0; i < active_event_dungeons.Length ; ++ i)
				active_event_dungeons[i] = new EventDungeonInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			temp = (ulong) Deserialize(ref stream, temp);
			active_event_dungeon_count = (int) Deserialize(ref stream, active_event_dungeon_count);
			// The loop runs a fixed ten times rather than the count, matching the array size set
			// in the field initializer, so the name always follows the tenth entry.
			for(int i = 0; i < 10; ++ i)
				active_event_dungeons[i].Deserialize(ref stream);
			dark_raid_winner_name = (char[])Deserialize(ref stream, dark_raid_winner_name);
		}
	}
}
