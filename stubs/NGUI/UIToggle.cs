// Stand-in for NGUI's UIToggle: an on/off switch. It keeps its value; a change shows or hides the
// active sprite and sends OnActivate(bool) to the toggle's own object; a click (OnClick delivered by
// the Host) flips it.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	[SerializeField] UIWidget mActiveSprite;

	// The sprite shown while on: the one set, else the first in the toggle's own tree.
	public UIWidget activeSprite
	{
		get
		{
			if (mActiveSprite == null) mActiveSprite = GetComponentInChildren<UISprite>();
			return mActiveSprite;
		}
		set { mActiveSprite = value; }
	}

	public bool optionCanBeNone = false;

	[SerializeField] bool mIsActive = false;

	public bool value
	{
		get { return mIsActive; }
		set { Set(value); }
	}

	public void Set(bool state)
	{
		if (mIsActive == state) return;
		mIsActive = state;
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
		OnStateChanged(state);
		if (gameObject != null) gameObject.SendMessage("OnActivate", state, SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void OnStateChanged(bool state) { }

	void OnClick()
	{
		if (enabled) value = !value;
	}
}
