// Stand-in for NGUI's UIDraggableCamera (with this game's own RefreshBounds member): a camera the
// user drags over a bounded area. It keeps its drag settings; with no pointer it never moves past
// its bounds, so there is nothing to constrain.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;

	// Moves the camera back inside its bounds; answers whether it had to move.
	public bool ConstrainToBounds(bool immediate) { return false; }

	// Recomputes the draggable area from the contents (none to measure here).
	public void RefreshBounds() { }
}
