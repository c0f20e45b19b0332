/// <summary>
/// Dungeon check with thresholds of five cleared dungeons and three planets.
/// </summary>
public class fcTutorial_CheckDungeon8 : fcTutorial_CheckDungeon
{
	public fcTutorial_CheckDungeon8()
	{
		m_iCheckDungeon = 5;
		m_iClearPlanet = 3;
	}
	
	public override string GetName()
	{
		return "CheckDungeon8";
	}
}
