// Stand-in for NGUI's UIAnchor: keeps an object at a side of the screen. It keeps its settings
// (side, camera, run-once); there is no screen to follow here.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera = null;
	public Side side = Side.Center;
	public bool runOnlyOnce = true;

	// As NGUI does when none is set: the camera that draws this object's layer.
	void Awake()
	{
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}
}
