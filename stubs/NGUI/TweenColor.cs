// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object (else its own).
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color mColor = Color.white;

	public Color value
	{
		get
		{
			UIWidget w = NGUITools.Peek<UIWidget>(gameObject);
			return (w != null) ? w.color : mColor;
		}
		set
		{
			mColor = value;
			UIWidget w = NGUITools.Peek<UIWidget>(gameObject);
			if (w != null) w.color = value;
		}
	}

	protected override void SetStartToCurrentValue() { from = to = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}
