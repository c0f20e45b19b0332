/*
 * Each frame, the camera renders only the UI_Front layer while any direct child is active in the
 * hierarchy, and renders nothing when no child is active.
 */
using UnityEngine;

public class fcUIM_Shop_BigSaleCameraControl : MonoBehaviour
{
  Camera _camera;

  void Awake()
  {
    _camera = gameObject.GetComponent<Camera>();
  }

  void Update()
  {
    bool bNoCamUI = true;
    foreach(Transform trans in gameObject.transform)
    {
      if(trans.gameObject.activeInHierarchy)
      {
        bNoCamUI = false;
        break;
      }
    }

    if(!bNoCamUI)
    {
      _camera.cullingMask = 1 << LayerMask.NameToLayer("UI_Front");
    }
    else 
    {
      _camera.cullingMask = 0;
    }
  }
}
