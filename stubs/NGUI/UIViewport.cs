// Stand-in for NGUI's UIViewport: fits a camera's view to a screen rectangle given by two
// transforms. It keeps its settings; there is no screen here.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
}
