/// <summary>
/// Planet data keys the screens look up by name (fcE_DATAINFO_TYPE.Planet).
/// </summary>
public enum fcE_ID_PLANET
{
	DarkDungeonBack,
}
