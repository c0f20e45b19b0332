/// <summary>
/// Dungeon check with thresholds of three cleared dungeons and two planets.
/// </summary>
public class fcTutorial_CheckDungeon5 : fcTutorial_CheckDungeon
{
	public fcTutorial_CheckDungeon5()
	{
		m_iCheckDungeon = 3;
		m_iClearPlanet = 2;
	}
	
	public override string GetName()
	{
		return "CheckDungeon5";
	}
}
