/*
 * Equips each item ID in itemIDs on this object's InvEquipment once at start, adding that
 * component if it is missing. Each item gets a random quality and a level within its database
 * range.
 */
using UnityEngine;

/// <summary>
/// 캐릭터가 자동으로 아이템을 장착하도록 하기 위해 프리팹에 부착합니다.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem db = InvDatabase.FindByID(id);

				if (db != null)
				{
					InvGameItem item = new InvGameItem(id, db);
					// Random.Range with int arguments excludes the maximum, so quality is 0
					// through 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(db.minItemLevel, db.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Only this component is removed, and that happens even when itemIDs is empty.
		Destroy(this);
	}
}
