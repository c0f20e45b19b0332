// Stand-in for NGUI's old UICheckbox (the former name of UIToggle): isChecked is the value, and
// onStateChange is called on every change.
public class UICheckbox : UIToggle
{
	public delegate void OnStateChange(bool state);

	public OnStateChange onStateChange;

	public bool isChecked { get { return value; } set { this.value = value; } }

	protected override void OnStateChanged(bool state)
	{
		if (onStateChange != null) onStateChange(state);
	}
}
