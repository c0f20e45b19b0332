/// <summary>
/// Scene index (fcTutorialManager.m_iLoadedLevel) that holds the mission screen: the main scene, 2.
/// </summary>
public enum fcE_LEVEL
{
	MISSION = 2,
	// fcKakaoObject: the Kakao login is sent from the login screen, scene 1.
	Dungeon = 1,
}
