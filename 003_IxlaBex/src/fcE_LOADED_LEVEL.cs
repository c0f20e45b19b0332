/// <summary>
/// Application.loadedLevel values the game manager checks (fcGAME_TYPE's scene constants).
/// </summary>
public enum fcE_LOADED_LEVEL
{
	Main = fcGAME_TYPE.MainScene,
	Battle = fcGAME_TYPE.BattleScene,
	Battle_Tutorial = fcGAME_TYPE.TutorialBattleScene,
}
