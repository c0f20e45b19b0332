/// <summary>
/// Kind of a chat line; it decides the prefix and colour of the line in the chat window.
/// </summary>
public enum fcE_CHATTING_TYPE
{
	NORMAL,
	WHISPER,
	GUILD,
	GUILD_NOTIFY,
	GUILD_RAID,
	HERALD,
	NOTICE,
}
