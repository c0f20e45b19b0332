/*
 * Hides everything this camera renders while none of its direct children are active in the
 * hierarchy, and restores the culling mask captured in Awake as soon as any child is active again.
 */
using UnityEngine;

public class fcUICullingMaskControl : MonoBehaviour
{
	Camera _camera;
	int _originalCullingMask;
	
	void Awake()
	{
		_camera = gameObject.GetComponent<Camera>();
		_originalCullingMask = _camera.cullingMask;
	}
	
	// use this for initialization
	void Start () 
	{
	}
	
	// update is called once per frame
	void Update ()
	{
		bool bAnyActiveObject = false;
		foreach ( Transform t in gameObject.transform )
		{
			if ( t.gameObject.activeInHierarchy )
			{
				bAnyActiveObject = true;
				break;
			}
		}
		
		_camera.cullingMask = ((bAnyActiveObject) ? _originalCullingMask : 0);
	}
}
