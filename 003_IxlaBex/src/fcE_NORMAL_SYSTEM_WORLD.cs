/// <summary>
/// Screen as fcTutorialManager.m_iSceneType holds it (fcE_UI_TYPE): Title is the mission select
/// screen, Lobby the main screen, Post the mail screen.
/// </summary>
public enum fcE_NORMAL_SYSTEM_WORLD
{
	Title = (int)fcE_UI_TYPE.SelectMission,
	Lobby = (int)fcE_UI_TYPE.Main,
	Post = (int)fcE_UI_TYPE.Mail,
	Hero = (int)fcE_UI_TYPE.Hero,
}
