/// <summary>
/// Guild screen parts as the guild packet messages name them; compared with fcUIManager.p_iPart,
/// so the values are fcE_GUILD_PART's (joining happens from the guild search list, the buff list
/// is the guild shop).
/// </summary>
public enum fcE_GuildPart
{
	Info = (int)fcE_GUILD_PART.Info,
	Create = (int)fcE_GUILD_PART.Create,
	Join = (int)fcE_GUILD_PART.Search,
	Management = (int)fcE_GUILD_PART.Managment,
	Option = (int)fcE_GUILD_PART.Option,
	Ranking = (int)fcE_GUILD_PART.Ranking,
	BuffList = (int)fcE_GUILD_PART.Shop,
}
