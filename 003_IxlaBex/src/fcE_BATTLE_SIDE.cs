/// <summary>
/// Side of a server team, compared with its team id: the user's team (0) defends and gets the
/// player's skill timer, the enemy team (1) attacks and keeps its extra skills.
/// </summary>
public enum fcE_BATTLE_SIDE
{
	Defence = fcTeam.TEAM_OURFORCE,
	Attack = fcTeam.TEAM_ENEMYFORCE,
}
