/// <summary>
/// Pairs a hero, which may be null, with its list index; index -1 opens the hero slot panel.
/// </summary>
public class fcUIM_Main_Hero_Info
{
	public fcCharacterObject m_co;

	public int m_iIndex;
}
