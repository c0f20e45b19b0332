/*
 * Decodes the active event dungeon list: a count, then ten EventDungeonInfo entries reused across
 * calls, then a 13-character name array.
 */
using UnityEngine;

namespace IxlaBex
{
	public class NotifyActiveEventDungeonListAck : PacketBase
	{
		public int					active_event_dungeon_count;
		public EventDungeonInfo[]	active_event_dungeons = new EventDungeonInfo[10];
		public char[]				_dark_raid_winner_name = new char[13];
		
		public NotifyActiveEventDungeonListAck()
		{
			type = 0x2CF2;	// 11506
			
			for(int i = 0; i < active_event_dungeons.Length ; ++ i)
				active_event_dungeons[i] = new EventDungeonInfo();
		}
		
		public void ByteToPacket(byte[] data)
		{
			ByteStream			stream = new ByteStream(data);
			
			Deserialize(ref stream);
			active_event_dungeon_count = (int) Deserialize(ref stream, active_event_dungeon_count);
			// Ten entries are always read regardless of active_event_dungeon_count, so the name
			// array is taken from the bytes after the tenth entry.
			for(int i = 0; i < 10; ++ i)
				active_event_dungeons[i].Deserialize(ref stream);
			_dark_raid_winner_name = (char[])Deserialize(ref stream, _dark_raid_winner_name);
		}
	}
}
