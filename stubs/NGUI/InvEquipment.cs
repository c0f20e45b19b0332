// Stand-in for NGUI's example inventory InvEquipment: the items a character wears. Equip puts the
// item on in place of one of the same base item and answers the item it replaced (or null).
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	readonly List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null) return null;
		for (int i = 0; i < mItems.Count; ++i)
		{
			if (mItems[i].baseItem == item.baseItem)
			{
				InvGameItem prev = mItems[i];
				mItems[i] = item;
				return prev;
			}
		}
		mItems.Add(item);
		return null;
	}
}
