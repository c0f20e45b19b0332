/// <summary>
/// Team id in a battle room: the user's team is 0 and the enemy's is 1 (fcTeam.TEAM_OURFORCE,
/// fcTeam.TEAM_ENEMYFORCE).
/// </summary>
public enum fcE_BATTLE_TEAM
{
	Player = fcTeam.TEAM_OURFORCE,
	User = fcTeam.TEAM_OURFORCE,
	Enemy = fcTeam.TEAM_ENEMYFORCE,
	Monster = fcTeam.TEAM_ENEMYFORCE,
	Max = 2,
}
