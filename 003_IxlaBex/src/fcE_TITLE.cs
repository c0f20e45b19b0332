/// <summary>
/// Part of a screen as fcTutorialManager.m_iScenePart holds it; NONE is the screen with no sub part open.
/// </summary>
public enum fcE_TITLE
{
	NONE = 0,
}
