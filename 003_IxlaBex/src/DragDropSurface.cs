using UnityEngine;

/// <summary>
/// Example script showing how to implement and make use of drag & drop functionality.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Surface")]
public class DragDropSurface : MonoBehaviour
{
	/// <summary>
	/// If the dragged object isn't parented by this object, the normal will be used to orient the object when it's dropped.
	/// </summary>

	public bool rotatePlacedObject = false;

	/// <summary>
	/// Place the dragged object into the drop location.
	/// </summary>

	void OnDrop (GameObject go)
	{
		// Identify the dragged object
		DragDropItem item = go.GetComponent<DragDropItem>();

		// Objects without a DragDropItem are ignored and left in place.
		if (item != null)
		{
			// Create a copy from the dragged prefab
			GameObject copy = NGUITools.AddChild(gameObject, item.prefab);
			// The copy lands at UICamera's last hit point; with rotation on, the extra 90 degrees
			// about x turns its up axis along the surface normal.
			Transform t = copy.transform;

			// Teleport the copy to the hit location
			t.position = UICamera.lastHit.point;

			// If we should rotate the object, do so
			if (rotatePlacedObject) t.rotation = Quaternion.LookRotation(UICamera.lastHit.normal) * Quaternion.Euler(90f, 0f, 0f);

			// Destroy the dragged object as it has now been dropped
			Destroy(go);
		}
	}
}
