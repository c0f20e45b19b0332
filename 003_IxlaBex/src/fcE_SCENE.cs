/// <summary>
/// StoryLevel, MainScene, Main, Lobby and Guild are compared with Application.loadedLevel: the
/// guild, mission and hero screens all live in the Main scene. The other members are
/// fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// </summary>
public enum fcE_SCENE
{
	StoryLevel = fcGAME_TYPE.MainScene,
	MainScene = fcGAME_TYPE.MainScene,
	Main = fcGAME_TYPE.MainScene,
	Lobby = fcGAME_TYPE.MainScene,
	Guild = fcGAME_TYPE.MainScene,

	HangarScene = (int)fcE_UI_TYPE.Main,
	MissionScene = (int)fcE_UI_TYPE.SelectMission,
	E_SCENE_BATTLE_DUNGEON = (int)fcE_UI_TYPE.SelectMission,
	GuildScene = (int)fcE_UI_TYPE.Guild,
	E_SCENE_HERO_LIST = (int)fcE_UI_TYPE.Hero,
}
