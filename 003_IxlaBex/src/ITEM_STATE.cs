/// <summary>
/// State of an owned item as the server sends it; any state other than NORMAL locks the item.
/// </summary>
public enum ITEM_STATE
{
	NORMAL = 0,
}
