// Stand-in for NGUI's example script DragDropItem: an item the user drags and drops onto a
// DragDropSurface. While dragged it sits under the drag-and-drop root; when released it is dropped
// (OnDrop) on the surface under the pointer (UICamera.lastHit), else it goes back where it was.
// prefab is what the surface places.
using UnityEngine;

public class DragDropItem : MonoBehaviour
{
	public GameObject prefab;

	Transform mParent;
	bool mDragging = false;

	void OnDrag(Vector2 delta)
	{
		if (!enabled || mDragging) return;
		mDragging = true;
		mParent = transform.parent;
		if (DragDropRoot.root != null) transform.parent = DragDropRoot.root;
	}

	void OnPress(bool isPressed)
	{
		if (isPressed || !mDragging) return;
		mDragging = false;
		Collider col = UICamera.lastHit.collider;
		DragDropSurface surface = (col != null) ? NGUITools.FindInParents<DragDropSurface>(col.gameObject) : null;
		if (surface != null)
		{
			surface.gameObject.SendMessage("OnDrop", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			transform.parent = mParent;
		}
	}
}
