using UnityEngine;

/// <summary>
/// Very simple script that activates or deactivates the target object when the checkbox gets checked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Checkbox Controlled Object")]
public class UICheckboxControlledObject : MonoBehaviour
{
	public GameObject target;
	public bool inverse = false;

	void OnEnable ()
	{
		UICheckbox cb = GetComponent<UICheckbox>();
		// Each enable resyncs the target with the current checkbox state.
		if (cb != null) OnActivate(cb.isChecked);
	}

	void OnActivate (bool isActive)
	{
		if (target != null)
		{
			NGUITools.SetActive(target, inverse ? !isActive : isActive);

			// Make sure the panel is refreshed
			UIPanel pan = NGUITools.FindInParents<UIPanel>(target);
			// The parent panel is refreshed so the shown or hidden widgets update.
			if (pan != null) pan.Refresh();
		}
	}
}
