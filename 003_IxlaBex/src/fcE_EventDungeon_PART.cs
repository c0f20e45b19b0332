/// <summary>
/// Parts of the event dungeon panel (fcUIM_EventDungeonPanel.ChangeScene shows its one list).
/// </summary>
public enum fcE_EventDungeon_PART
{
	List,
}
