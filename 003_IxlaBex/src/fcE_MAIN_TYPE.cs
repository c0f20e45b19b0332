/// <summary>
/// Parts fcMainSceneObject opens after a battle: the main screen's part, or the select-mission
/// screen's part for the battle mode (fcE_SELECT_MISSION_PART).
/// </summary>
public enum fcE_MAIN_TYPE
{
	MAIN = 0,
	Dungeon = (int)fcE_SELECT_MISSION_PART.Mission,
	Pvp = (int)fcE_SELECT_MISSION_PART.PVP,
	Raid = (int)fcE_SELECT_MISSION_PART.Raid,
	Event = (int)fcE_SELECT_MISSION_PART.EventDungeon,
	Dark = (int)fcE_SELECT_MISSION_PART.DarkDungeon,
	DarkRaid = (int)fcE_SELECT_MISSION_PART.DarkRaid,
}
