using UnityEngine;

/// <summary>
/// It's possible to add procedurally generated random items from the database using this script.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is used, and the list index doubles as the item id.
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int maxQuality = 12;
		// Integer Random.Range excludes Count, so the index is always valid.
		int random = Random.Range(0, items.Count);
		var baseItem = items[random];
		var gameItem = new InvGameItem(random, baseItem);

		// Random a quality, then item level
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		equipment.Equip(gameItem);
	}
}
