// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget (else the panel) on its object.
using UnityEngine;

/// <summary>
/// Sets alpha to from + (to - from) * factor on the object's widget, else its panel, else only a
/// local field.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	public float value
	{
		get
		{
			UIWidget w = NGUITools.Peek<UIWidget>(gameObject);
			if (w != null) return w.alpha;
			UIPanel p = NGUITools.Peek<UIPanel>(gameObject);
			if (p != null) return p.alpha;
			return mAlpha;
		}
		set
		{
			mAlpha = value;
			UIWidget w = NGUITools.Peek<UIWidget>(gameObject);
			if (w != null) { w.alpha = value; return; }
			UIPanel p = NGUITools.Peek<UIPanel>(gameObject);
			if (p != null) p.alpha = value;
		}
	}

	protected override void SetStartToCurrentValue() { from = to = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
