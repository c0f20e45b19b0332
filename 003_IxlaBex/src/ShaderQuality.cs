using UnityEngine;

/// <summary>
/// Changing the Shader LOD value changes which shaders will be used.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Shader Quality")]
public class ShaderQuality : MonoBehaviour
{
	/// <summary>
	/// Starting at 600 means quality level 5 writes nothing on the first frame.
	/// </summary>
	int mCurrent = 600;

	void Update ()
	{
		// Quality level 0 gives LOD 100; level 5 gives 600.
		int val = (QualitySettings.GetQualityLevel() + 1) * 100;

		if (mCurrent != val)
		{
			mCurrent = val;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
