/// <summary>
/// Main scene screens as fcMainSceneObject names them: fcUIManager.ChangeScene screen indices
/// (fcE_UI_TYPE).
/// </summary>
public enum fcE_MAIN_UI_STATE
{
	MAIN = (int)fcE_UI_TYPE.Main,
	SUMMON = (int)fcE_UI_TYPE.Shop,
	Dungeon = (int)fcE_UI_TYPE.SelectMission,
	PARTY = (int)fcE_UI_TYPE.Hero,
}
