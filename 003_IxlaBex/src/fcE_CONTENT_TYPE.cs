/// <summary>
/// Screen as fcTutorialManager.m_iSceneType holds it (fcE_UI_TYPE): BATTLE is the mission select screen.
/// </summary>
public enum fcE_CONTENT_TYPE
{
	BATTLE = (int)fcE_UI_TYPE.SelectMission,
}
