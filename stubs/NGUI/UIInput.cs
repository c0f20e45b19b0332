// Stand-in for NGUI's UIInput: a text input field. value and text are the same string; the label
// shows it (or defaultText while it is empty). There is no keyboard: the Host program types by
// setting value.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public int characterLimit = 0;
	public KeyboardType keyboardType = KeyboardType.Default;

	[SerializeField] UILabel mLabel;
	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	// The label the input writes into: the one set, else the first in the input's own tree.
	public UILabel label
	{
		get
		{
			if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
			return mLabel;
		}
		set { mLabel = value; UpdateLabel(); }
	}

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; UpdateLabel(); }
	}

	// The old name of value.
	public string text { get { return value; } set { this.value = value; } }

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	void UpdateLabel()
	{
		UILabel lbl = label;
		if (lbl != null) lbl.text = (mValue.Length == 0) ? mDefaultText : mValue;
	}
}
