// Stand-in for NGUI's UITweener: the base of the tweens. Each frame while enabled it moves its
// factor by deltaTime / duration, shaped by the method (and the animation curve when one is set),
// and the tween applies the value. Once: stops at the end, is disabled and calls its finish
// callbacks (onFinished, and callWhenFinished sent to eventReceiver); Loop starts over; PingPong
// turns back at each end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public enum Style { Once, Loop, PingPong }

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public float duration = 1f;

	// Finish callbacks.
	public OnFinished onFinished;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	float mDirection = 1f;
	float mLastRealTime = -1f;
	bool mStartSet = false;

	// A tween the code adds starts with from and to at the object's current value (so a tween
	// that stands for an unwritten prefab's moves nothing); the code then sets its own.
	void Awake()
	{
		if (mStartSet) return;
		mStartSet = true;
		SetStartToCurrentValue();
	}

	protected virtual void SetStartToCurrentValue() { }

	float amountPerDelta { get { return (duration > 0f) ? 1f / duration : 1000f; } }

	float FrameDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta;
		if (ignoreTimeScale) delta = (mLastRealTime < 0f) ? Time.deltaTime : now - mLastRealTime;
		else delta = Time.deltaTime;
		mLastRealTime = now;
		return delta < 0f ? 0f : delta;
	}

	void Update()
	{
		float delta = FrameDelta();
		mFactor += amountPerDelta * mDirection * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= (float)System.Math.Floor(mFactor);
				mDirection = -mDirection;
			}
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor < 0f ? 0f : (mFactor > 1f ? 1f : mFactor);
			Sample(mFactor, true);
			enabled = false;
			Finished();
		}
		else Sample(mFactor, false);
	}

	void Finished()
	{
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// Applies the value for the factor (0 = from, 1 = to) shaped by the method and curve.
	public void Sample(float factor, bool isFinished)
	{
		float val = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
		const float pi = (float)System.Math.PI;
		switch (method)
		{
			case Method.EaseIn: val = 1f - (float)System.Math.Sin(0.5f * pi * (1f - val)); break;
			case Method.EaseOut: val = (float)System.Math.Sin(0.5f * pi * val); break;
			case Method.EaseInOut: val = val - (float)System.Math.Sin(2f * pi * val) / (2f * pi); break;
			case Method.BounceIn: val = Bounce(val); break;
			case Method.BounceOut: val = 1f - Bounce(1f - val); break;
		}
		if (animationCurve != null) val = animationCurve.Evaluate(val);
		OnUpdate(val, isFinished);
	}

	// A ball dropped from the end bouncing to rest: 0 at 0, 1 at 1.
	static float Bounce(float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.909090f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.954545f;
		return 7.5625f * val * val + 0.984375f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play() { Play(true); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		mLastRealTime = -1f;
		enabled = true;
	}

	// Back to the start of the current direction (from when playing forward, to when reversed).
	public void ResetToBeginning()
	{
		mFactor = (mDirection < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	// The old name of ResetToBeginning.
	public void Reset() { ResetToBeginning(); }

	// Adds (or reuses) the tween T on the object, set to play once over the duration from the start.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.mLastRealTime = -1f;
		comp.style = Style.Once;
		comp.method = Method.Linear;
		comp.animationCurve = null;
		comp.onFinished = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}
