/// <summary>
/// Guild buff kinds as the EventBuff data's GuildLevel column marks them: 99 is a guild raid buff.
/// </summary>
public enum fcE_GUILD_BUFF_TYPE
{
	RAID_BUFF = 99,
}
