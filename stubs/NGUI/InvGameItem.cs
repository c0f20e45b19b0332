// Stand-in for NGUI's example inventory InvGameItem: one item in play, made from a base item, with
// its quality and level.
[System.Serializable]
public class InvGameItem
{
	// Twelve grades, worst to best.
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	readonly int mBaseItemID;
	readonly InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi) { mBaseItemID = id; mBaseItem = bi; }

	public int baseItemID { get { return mBaseItemID; } }

	public InvBaseItem baseItem { get { return mBaseItem; } }
}
