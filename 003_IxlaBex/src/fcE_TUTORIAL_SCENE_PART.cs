/// <summary>
/// Part of a screen as fcTutorialManager.m_iScenePart holds it; Up is the screen with no sub part open.
/// </summary>
public enum fcE_TUTORIAL_SCENE_PART
{
	Up = 0,
}
