/// <summary>
/// Dark raid state as the server sends it (PlayerInfoFinishAck.dark_raid_started).
/// </summary>
public enum DarkRaidState
{
	DARK_RAID_STATE_NONE,
	DARK_RAID_STATE_STARTED,
	DARK_RAID_STATE_FINISHED,
}
