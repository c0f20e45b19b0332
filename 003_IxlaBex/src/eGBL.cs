/// <summary>
/// Screen indices (fcE_UI_TYPE) and guild screen parts (fcE_GUILD_PART) the guild packet handler
/// checks. A visited guild's members are shown on the Info part, and the guild entry of the main
/// screen is part none.
/// </summary>
public static class eGBL
{
	public enum Scene_UI
	{
		MAIN_UI_IDX = (int)fcE_UI_TYPE.Main,
		GUILD_UI_IDX = (int)fcE_UI_TYPE.Guild,
	}

	public enum GuildUI_UIPart
	{
		GUILD_MAIN = (int)fcE_GUILD_PART.none,
		GUILD_SEARCH = (int)fcE_GUILD_PART.Search,
		GUILD_INFO = (int)fcE_GUILD_PART.Info,
		VISIT_GUILD_MEMBER = (int)fcE_GUILD_PART.Info,
	}
}
