// Stand-in for NGUI's NGUIMath: interpolation, spring motion, widget bounds and rectangle
// constraint arithmetic. Transforms are taken as position and scale (UI objects are not rotated).
using UnityEngine;

public static class NGUIMath
{
	public static float Lerp(float from, float to, float factor) { return from * (1f - factor) + to * factor; }

	// The share of the way a spring of this strength covers in deltaTime seconds (0 to 1).
	internal static float SpringFactor(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		if (deltaTime <= 0f) return 0f;
		double perMs = 0.001 * strength;
		if (perMs >= 1.0) return 1f;
		if (perMs <= 0.0) return 0f;
		return (float)(1.0 - System.Math.Pow(1.0 - perMs, deltaTime * 1000.0));
	}

	public static float SpringLerp(float from, float to, float strength, float deltaTime)
	{
		return from + (to - from) * SpringFactor(strength, deltaTime);
	}

	internal static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return from + (to - from) * SpringFactor(strength, deltaTime);
	}

	// Bounds of every widget under the transform (itself included), in the transform's own space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		return WidgetBounds(root, root);
	}

	// Bounds of every widget under the transform (itself included), in world space.
	public static Bounds CalculateAbsoluteWidgetBounds(Transform root)
	{
		return WidgetBounds(root, null);
	}

	static Bounds WidgetBounds(Transform root, Transform space)
	{
		if (root == null) return new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = root.gameObject.GetComponentsInChildren<UIWidget>(false);
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		for (int i = 0; i < widgets.Length; ++i)
		{
			UIWidget w = widgets[i];
			if (!w.enabled) continue;
			Vector3 lo, hi;
			w.LocalCorners(out lo, out hi);
			Vector3 a = ToSpace(w.transform, lo, space);
			Vector3 b = ToSpace(w.transform, hi, space);
			Vector3 wmin = new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
			Vector3 wmax = new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
			if (!any) { min = wmin; max = wmax; any = true; }
			else
			{
				min = new Vector3(System.Math.Min(min.x, wmin.x), System.Math.Min(min.y, wmin.y), System.Math.Min(min.z, wmin.z));
				max = new Vector3(System.Math.Max(max.x, wmax.x), System.Math.Max(max.y, wmax.y), System.Math.Max(max.z, wmax.z));
			}
		}
		if (!any) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds((min + max) * 0.5f, max - min);
	}

	// A point in t's local space carried up the parents to the space of 'space' (null: the world).
	static Vector3 ToSpace(Transform t, Vector3 p, Transform space)
	{
		for (; t != null && t != space; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}

	// The offset that moves the rectangle (minRect..maxRect) inside the area (minArea..maxArea);
	// a rectangle larger than the area may move within the extra room.
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float extraX = (maxRect.x - minRect.x) - (maxArea.x - minArea.x);
		float extraY = (maxRect.y - minRect.y) - (maxArea.y - minArea.y);
		if (extraX > 0f) { minArea.x -= extraX; maxArea.x += extraX; }
		if (extraY > 0f) { minArea.y -= extraY; maxArea.y += extraY; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}
}
