// Stand-in for NGUI's UITextList: a scrolling list of text lines. It keeps the lines and writes
// them, one a line, into the label on its own object; Reset (this game's member) puts the scroll
// bar back at its start.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
	public UIProgressBar scrollBar;

	readonly List<string> mLines = new List<string>();

	public void Add(string text)
	{
		if (text == null) return;
		mLines.Add(text);
		UpdateLabel();
	}

	public void Clear()
	{
		mLines.Clear();
		UpdateLabel();
	}

	public void Reset()
	{
		if (scrollBar != null) scrollBar.value = 0f;
		UpdateLabel();
	}

	void UpdateLabel()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = string.Join("\n", mLines.ToArray());
	}
}
