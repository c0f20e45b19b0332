using UnityEngine;

/// <summary>
/// Camera control on the battle camera; SetAutoZoom asks it to zoom to the given distance.
/// </summary>
public class fcCameraControl : MonoBehaviour
{
	private float _fAutoZoom;
	private bool _bAutoZoom;

	public void SetAutoZoom(float fZoom)
	{
		_fAutoZoom = fZoom;
		_bAutoZoom = true;
	}
}
