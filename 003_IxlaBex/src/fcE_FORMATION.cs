/// <summary>
/// Number of formation slots in a team.
/// </summary>
public enum fcE_FORMATION
{
	FormationMax = 5,
}
