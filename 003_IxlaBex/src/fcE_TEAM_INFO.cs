/// <summary>
/// Team id in a battle: the user's team is 0 and the enemy's is 1 (fcTeam.TEAM_OURFORCE,
/// fcTeam.TEAM_ENEMYFORCE).
/// </summary>
public enum fcE_TEAM_INFO
{
	Player = fcTeam.TEAM_OURFORCE,
	Monster = fcTeam.TEAM_ENEMYFORCE,
}
