using UnityEngine;

/// <summary>
/// Colour-grading lookup texture of the camera it sits on.
/// </summary>
public class fcLUT_Camera : MonoBehaviour
{
	public Texture2D _texture_lut;
}
