/// <summary>
/// Entries of the mission screen. eGuildRaid is its first part (fcUIManager.p_iPart), where the
/// guild raid panel opens; eMax is the continent count of each mission grade
/// (fcDataInfoPlanet.MISSION_CONTINENT_COUNT), the second index of the mission panel's update times.
/// </summary>
public enum fcE_Mission_Entry
{
	eGuildRaid = 0,
	eMax = 10,
}
