/// <summary>
/// Slot of a character in a team of five (fcTeam, fcServerTeam); NONE is the -1 the callers test for.
/// </summary>
public enum fcE_TEAM_CHARACTER_INDEX
{
	NONE = -1,
	INDEX_0 = 0,
	INDEX_1 = 1,
	MAX = 5,
}
