/// <summary>
/// Planet grades within one difficulty page of the mission panel: three a page
/// (fcE_MISSION_GRADE_TYPE 0-11 give difficulties 0-3).
/// </summary>
public enum fcE_INDEX_PLANET_DIFFICULTY_LEVEL
{
	Count = 3,
}
