/*
 * Rescales viewport positions from an 800x480 reference to the current screen. Convert maps a
 * viewport point to pixels with the layer's camera, stretches x and y by the screen-to-reference
 * ratios, and maps the result back. The component applies this once to its own position in Awake.
 */
using UnityEngine;

public static class g_ScreenRatePosition 
{
	public	const float	GALAXYS2_WIDTH_PIXEL		= 800.0f;		// 갤럭시S2 가로 픽셀
	public	const float	GALAXYS2_HEIGHT_PIXEL		= 480.0f;		// 갤럭시S2 세로 픽셀
	public	const float	WIDE_MODE_WIDTH_RATE		= 1.25f;		// 와이드모드 가로 비율
	public	const float	WIDE_MODE_HEIGHT_PIXEL		= 600.0f;		// 와이드모드 세로 픽셀
	
	
	public static Vector3	Convert( Vector3 vPos, int iLayer )
	{
		Camera camera = NGUITools.FindCameraForLayer(iLayer);
		if (camera == null)
		{
			fcDebug.LogError(iLayer + " - Couldn't find UICamera!");
			return Vector3.zero;
		}
		
		Vector3 vCheck = camera.ViewportToScreenPoint(vPos);
		// Example: on a 1600x960 screen, pixel (400, 240) becomes (800, 480).
		vCheck = new Vector3(vCheck.x * Screen.width / GALAXYS2_WIDTH_PIXEL, vCheck.y * Screen.height / GALAXYS2_HEIGHT_PIXEL, vCheck.z);
		return camera.ScreenToViewportPoint(vCheck);
	}	
}

public class fcScreenRatePosition : MonoBehaviour
{		
	void Awake()
	{
		gameObject.transform.position = g_ScreenRatePosition.Convert(gameObject.transform.position, gameObject.layer);
	}
}
