/// <summary>
/// Guild tags: a guild has 5 (GetGuildTagsAck.tags, fcGuildManager.m_strGuildTags).
/// </summary>
public enum fcE_GUILD_TAG
{
	Max = 5,
}
