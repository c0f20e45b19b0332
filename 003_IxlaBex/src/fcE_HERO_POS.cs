/// <summary>
/// Number of hero positions in a team (fcDataInfoMonsterTeam.m_MonsterKey).
/// </summary>
public enum fcE_HERO_POS
{
	HeroPosMax = 5,
}
