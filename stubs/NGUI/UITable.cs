// Stand-in for NGUI's UITable (with this game's own p_bReposition member): lays out its active
// children in child order, in one row, each after the previous one's widget bounds plus the
// padding. repositionNow asks for a layout at the next LateUpdate; p_bReposition tells whether one
// is still pending.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public Vector2 padding = Vector2.zero;

	bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public bool p_bReposition { get { return mReposition; } }

	public List<Transform> children { get { return GetChildList(); } }

	// The active children, in child order.
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (child != null && child.gameObject.activeSelf) list.Add(child);
		}
		return list;
	}

	public void Reposition()
	{
		mReposition = false;
		float x = 0f;
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			Transform child = list[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
			Vector3 s = child.localScale;
			float minX = b.min.x * s.x, maxX = b.max.x * s.x;
			float maxY = b.max.y * s.y;
			Vector3 pos = child.localPosition;
			pos.x = x + padding.x - minX;
			pos.y = -padding.y - maxY;
			child.localPosition = pos;
			x += (maxX - minX) + padding.x * 2f;
		}
	}

	void Start()
	{
		Reposition();
	}

	void LateUpdate()
	{
		if (mReposition) Reposition();
	}
}
