/// <summary>
/// Battle sizes: characters in a team, and skill buttons (two for each of the five slots).
/// </summary>
public enum fcE_GAME_VALUE
{
	MaxMonsterCount = 5,
	MaxSkillCount = 10,
}
