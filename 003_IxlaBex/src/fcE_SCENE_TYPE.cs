/// <summary>
/// Scene and screen numbers. The scene members are Application.LoadLevel indices (fcGAME_TYPE's
/// scene constants); MainLoding_From_Login is the Event scene, which shows attendance and then goes
/// on to MainLoading. The screen members are fcUIManager.ChangeScene screen indices (fcE_UI_TYPE).
/// Normal, Temple, Pvp and Raid name scenes this build does not have, so no loaded level matches them.
/// </summary>
public enum fcE_SCENE_TYPE
{
	Login = fcGAME_TYPE.LoginScene,
	Main = fcGAME_TYPE.MainScene,
	MainLoading = fcGAME_TYPE.MainLoadingScene,
	Battle = fcGAME_TYPE.BattleScene,
	BattleLoading = fcGAME_TYPE.BattleLoadingScene,
	MainLoding_From_Login = fcGAME_TYPE.EventScene,
	Battle_Tutorial_Loading = fcGAME_TYPE.TutorialBattleLoadingScene,
	Battle_Tutorial = fcGAME_TYPE.TutorialBattleScene,
	MISSION = fcGAME_TYPE.MainScene,

	Normal = fcGAME_TYPE.TutorialBattleScene + 1,
	Temple,
	Pvp,
	Raid,

	SHOP = (int)fcE_UI_TYPE.Shop,
	Mission = (int)fcE_UI_TYPE.SelectMission,
	FIELD = (int)fcE_UI_TYPE.SelectMission,
	Assemble = (int)fcE_UI_TYPE.SelectMission,
	FRIEND = (int)fcE_UI_TYPE.Friend,
	POST = (int)fcE_UI_TYPE.Mail,
	COLLECTIONS = (int)fcE_UI_TYPE.Collection,
	GUILD = (int)fcE_UI_TYPE.Guild,
	HERO = (int)fcE_UI_TYPE.Hero,
	HERO_INVENTORY = (int)fcE_UI_TYPE.Hero,
}
