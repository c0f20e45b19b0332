using UnityEngine;

/// <summary>
/// Keeps a camera's viewport at the game's 800:480 aspect, letterboxed inside the screen.
/// </summary>
public static class fcAspectUtility
{
	public static void SetCamera(Camera cam)
	{
		if (cam == null)
			return;

		float fTarget	= 800f / 480f;
		float fCur		= (float)Screen.width / (float)Screen.height;
		if (fCur > fTarget)
		{
			float fWidth = fTarget / fCur;
			cam.rect = new Rect((1f - fWidth) * 0.5f, 0f, fWidth, 1f);
		}
		else
		{
			float fHeight = fCur / fTarget;
			cam.rect = new Rect(0f, (1f - fHeight) * 0.5f, 1f, fHeight);
		}
	}
}
