// Stand-in for NGUI's UIProgressBar: a bar with a value from 0 to 1 and an optional thumb. It keeps
// the value; nothing is drawn.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public Transform thumb;

	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
