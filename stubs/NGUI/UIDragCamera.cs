// Stand-in for NGUI's UIDragCamera: forwards drags on an object to a draggable camera. It keeps the
// camera it forwards to.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
