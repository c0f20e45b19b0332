// Stand-in for NGUI's example inventory InvBaseItem: an item kind in a database, with its id and
// level range.
[System.Serializable]
public class InvBaseItem
{
	public int id16;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
}
