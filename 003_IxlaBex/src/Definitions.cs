/// <summary>
/// Sizes shared by several screens.
/// </summary>
public static class Definitions
{
	/// <summary>
	/// Monster slots of a team (fcDataInfoMonsterTeam.m_MonsterKey).
	/// </summary>
	public const int DUNGEON_MONSTER_MAX_NUM = 5;
}
