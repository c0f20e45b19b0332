// Stand-in for NGUI's TweenRotation: tweens the object's local rotation between two sets of Euler
// angles.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Vector3 e = from * (1f - factor) + to * factor;
		transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
	}
}
