/// <summary>
/// Parts of the mission select screen, compared with fcUIManager.p_iPart, so the values follow
/// fcE_SELECT_MISSION_PART.
/// </summary>
public enum fcE_MENU_LIST
{
	PvP = (int)fcE_SELECT_MISSION_PART.PVP,
	World_Raid = (int)fcE_SELECT_MISSION_PART.Raid,
	Dark_World = (int)fcE_SELECT_MISSION_PART.DarkDungeon,
	Dark_Raid = (int)fcE_SELECT_MISSION_PART.DarkRaid,
}
