// Stand-in for NGUI's example script TypewriterEffect: reveals the label on its object a few
// characters at a time (charsPerSecond), then removes itself.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;

	UILabel mLabel;
	string mText;
	int mShown = 0;
	float mElapsed = 0f;

	void Update()
	{
		if (mLabel == null)
		{
			mLabel = NGUITools.Peek<UILabel>(gameObject);
			if (mLabel == null) { Destroy(this); return; }
			mText = mLabel.text;
			mLabel.text = "";
		}

		mElapsed += Time.deltaTime;
		int cps = charsPerSecond < 1 ? 1 : charsPerSecond;
		int show = (int)(mElapsed * cps);
		if (show > mText.Length) show = mText.Length;
		if (show != mShown)
		{
			mShown = show;
			mLabel.text = mText.Substring(0, mShown);
		}
		if (mShown >= mText.Length) Destroy(this);
	}
}
