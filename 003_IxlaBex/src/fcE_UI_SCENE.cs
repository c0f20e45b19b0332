/// <summary>
/// Where a guild visit started from (fcGuildManager.m_PrevUI): the select-mission screen's part,
/// or the guild screen itself (its screen index, fcE_UI_TYPE.Guild).
/// </summary>
public enum fcE_UI_SCENE
{
	Mission = (int)fcE_SELECT_MISSION_PART.Mission,
	Raid = (int)fcE_SELECT_MISSION_PART.Raid,
	DarkRaid = (int)fcE_SELECT_MISSION_PART.DarkRaid,
	Guild = (int)fcE_UI_TYPE.Guild,
}
