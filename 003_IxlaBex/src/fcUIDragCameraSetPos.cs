/*
 * Each time this object is enabled, it moves its sibling named DragCam to this object's world
 * position.
 */
using UnityEngine;

public class fcUIDragCameraSetPos : MonoBehaviour {
	void OnEnable()
	{
		GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(gameObject.transform.parent.gameObject, "DragCam");
		
		goDragCam.transform.position = gameObject.transform.position;
	}
}
