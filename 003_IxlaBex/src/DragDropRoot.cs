using UnityEngine;

/// <summary>
/// Attaching this script makes it the drag & drop root instead of using the panel it's added to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Root")]
public class DragDropRoot : MonoBehaviour
{
	static public Transform root;

	/// <summary>
	/// With several roots, the one that woke last replaces the others.
	/// </summary>
	void Awake () { root = transform; }
}
