namespace IxlaBex
{
	/// <summary>
	/// Progress state of the dark dungeon season, as DarkDungeonInfo._state carries it.
	/// </summary>
	public enum DarkDungeonState
	{
	}
}
