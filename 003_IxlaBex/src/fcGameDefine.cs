/// <summary>
/// Screen indices (fcE_UI_TYPE) and parts the mission start buttons open: the planet map parts
/// follow fcE_SELECT_MISSION_PART, the expedition part fcE_HERO_PART.
/// </summary>
public static class fcGameDefine
{
	public enum fcSceneKind
	{
		ProceedPlanetMap = (int)fcE_UI_TYPE.SelectMission,
		Expedition = (int)fcE_UI_TYPE.Hero,
	}

	public enum ProceedPlanetMapType
	{
		ProceedPVP = (int)fcE_SELECT_MISSION_PART.PVP,
		ProceedRaid = (int)fcE_SELECT_MISSION_PART.Raid,
		ProceedEventDungeon = (int)fcE_SELECT_MISSION_PART.EventDungeon,
		ProceedDangeon = (int)fcE_SELECT_MISSION_PART.NormalDungeon,
		ProceedDarkDungeon = (int)fcE_SELECT_MISSION_PART.DarkDungeon,
		ProceedDarkRaid = (int)fcE_SELECT_MISSION_PART.DarkRaid,
	}

	public enum ExpeditionType
	{
		Invite = (int)fcE_HERO_PART.Expedition,
	}

	/// <summary>
	/// Present types of a planet's reward; None is the type of a planet with no reward.
	/// </summary>
	public static class PresentFreeType
	{
		public const fcE_PRESENT_TYPE None = fcE_PRESENT_TYPE.Unknown;
	}
}
