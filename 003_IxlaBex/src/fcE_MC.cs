/// <summary>
/// eGuild and eMission are compared with fcUIManager.m_iCurUI (fcE_UI_TYPE screen indices). eMax
/// bounds the first index of the mission panel's update times, which is the mission grade.
/// </summary>
public enum fcE_MC
{
	eGuild = (int)fcE_UI_TYPE.Guild,
	eMission = (int)fcE_UI_TYPE.SelectMission,
	eMax = (int)fcE_MISSION_GRADE_TYPE.Count,
}
