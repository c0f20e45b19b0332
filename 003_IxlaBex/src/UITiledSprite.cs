using UnityEngine;

/// <summary>
/// Tiled sprite is capable of repeating the sprite texture instead of stretching it.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Always reports Tiled, so the sliced base draws repeated tiles instead of a stretched centre.
	/// </summary>
	public override Type type { get { return Type.Tiled; } }
}
