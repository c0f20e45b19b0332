/// <summary>
/// Part of the mission select screen as fcTutorialManager.m_iScenePart holds it (fcE_SELECT_MISSION_PART).
/// </summary>
public enum fcE_MISSION_MAP
{
	MAIN = (int)fcE_SELECT_MISSION_PART.Mission,
}
