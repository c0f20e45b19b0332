/// <summary>
/// Number of character slots in a battle team.
/// </summary>
public enum fcE_BATTLE_TEAM_LIST
{
	Max = 5,
}
