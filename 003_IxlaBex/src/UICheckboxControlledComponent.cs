using UnityEngine;

/// <summary>
/// Very simple script that enables or disables the specified script component when the checkbox gets clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Checkbox Controlled Component")]
public class UICheckboxControlledComponent : MonoBehaviour
{
	public MonoBehaviour target;
	public bool inverse = false;

	bool mUsingDelegates;

	void Start ()
	{
		UICheckbox cb = GetComponent<UICheckbox>();

		if (cb != null)
		{
			// With a UICheckbox the delegate drives updates and OnActivate messages are ignored,
			// so the target never toggles twice.
			mUsingDelegates = true;
			cb.onStateChange += OnActivateDelegate;
		}
	}

	void OnActivateDelegate (bool isActive)
	{
		if (enabled && target != null)
		{
			// inverse enables the target when the checkbox is off.
			target.enabled = inverse ? !isActive : isActive;
		}
	}

	void OnActivate (bool isActive) { if (!mUsingDelegates) OnActivateDelegate(isActive); }
}
