// Stand-in for NGUI's NGUITools: helpers for adding children, widgets and colliders, finding
// cameras and parents, and activating objects. PlaySound plays nothing (no audio here).
using UnityEngine;

public static class NGUITools
{
	public static AudioSource PlaySound(AudioClip clip, float volume) { return null; }

	public static int RandomRange(int min, int max)
	{
		if (min == max) return min;
		return Random.Range(min, max + 1);
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	// A copy of the prefab (or a new empty object) as a child of the parent, placed at its origin.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (prefab != null) ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// A new child object holding a T, drawn above the widgets already under the parent.
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = 0;
		if (go != null)
		{
			UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
			for (int i = 0; i < widgets.Length; ++i)
				if (widgets[i].depth + 1 > depth) depth = widgets[i].depth + 1;
		}
		GameObject child = AddChild(go, null);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	// A box collider on the object (the one it has, else a new one) fitted to its widgets' bounds.
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = Peek<BoxCollider>(go);
		if (box == null) box = go.AddComponent<BoxCollider>();
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform);
		box.center = b.center;
		box.size = new Vector3(b.size.x, b.size.y, 0f);
		return box;
	}

	// The camera that draws the layer; else the first camera found; else null.
	public static Camera FindCameraForLayer(int layer)
	{
		Object[] cams = Object.FindObjectsOfType(typeof(Camera));
		int mask = 1 << layer;
		for (int i = 0; i < cams.Length; ++i)
		{
			Camera cam = cams[i] as Camera;
			if (cam != null && (cam.cullingMask & mask) != 0) return cam;
		}
		return cams.Length > 0 ? cams[0] as Camera : Camera.main;
	}

	// The first T on the object or one of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = Peek<T>(t.gameObject);
			if (comp != null) return comp;
		}
		return null;
	}

	// The T the object already has, or null: never adds one (not even on a placeholder object).
	internal static T Peek<T>(GameObject go) where T : class
	{
		if (go == null) return null;
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}
