// Stand-in for NGUI's example inventory InvDatabase: a list of base items. Every enabled database
// is in the static list; FindByID looks an id up as (database id << 16) | item id.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> s_list = new List<InvDatabase>();

	public int databaseID = 0;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list
	{
		get
		{
			s_list.RemoveAll(db => db == null);
			return s_list.ToArray();
		}
	}

	void OnEnable() { if (!s_list.Contains(this)) s_list.Add(this); }

	void OnDisable() { s_list.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		int dbID = (id >> 16);
		int itemID = (id & 0xFFFF);
		InvDatabase[] dbs = list;
		for (int i = 0; i < dbs.Length; ++i)
		{
			if (dbs[i].databaseID != dbID) continue;
			foreach (InvBaseItem item in dbs[i].items)
				if (item != null && item.id16 == itemID) return item;
		}
		return null;
	}
}
