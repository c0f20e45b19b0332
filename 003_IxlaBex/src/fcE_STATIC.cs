/// <summary>
/// Fixed counts: a team deck holds five heroes.
/// </summary>
public enum fcE_STATIC
{
	TEAM_CHARACTER_MAXCOUNT = 5,
}
