/// <summary>
/// Plain record of a friend's hero: id, key, level, weapon, armor, reinforcement.
/// </summary>
public class fcUIM_Main_Friend_Hero_Info
{
	public int m_id;

	public int m_key;

	public int m_level;

	public int m_weapon;

	public int m_armor;

	public int m_reinforcement;
}
