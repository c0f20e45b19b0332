// Stand-in for NGUI's SpringPosition: moves the object towards the target like a spring each
// frame; when close it snaps to the target, is disabled and calls onFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public OnFinished onFinished;

	float mLastRealTime = -1f;

	void OnEnable() { mLastRealTime = -1f; }

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = (ignoreTimeScale && mLastRealTime >= 0f) ? now - mLastRealTime : Time.deltaTime;
		mLastRealTime = now;

		Vector3 pos = worldSpace ? transform.position : transform.localPosition;
		pos = NGUIMath.SpringLerp(pos, target, strength, delta);
		bool done = (target - pos).sqrMagnitude < 0.0001f;
		if (done) pos = target;
		if (worldSpace) transform.position = pos; else transform.localPosition = pos;

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
