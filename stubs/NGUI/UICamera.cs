// Stand-in for NGUI's UICamera: the UI event camera. Here it sends nothing itself (the Host program
// delivers OnClick/OnPress/... by SendMessage); it keeps the static input state the game reads and
// sets: useInput (this game's switch that blocks UI input), lastHit, currentTouch, inputHasFocus,
// and the camera's eventReceiverMask.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	// When false the UI takes no input (set by the game, e.g. during tutorials and web views).
	public static bool useInput = true;

	// The last hit of the event ray (set by whoever delivers the events).
	public static RaycastHit lastHit;

	// The touch the current event belongs to.
	public static MouseOrTouch currentTouch = new MouseOrTouch();

	// True while a text input has the keyboard.
	public static bool inputHasFocus = false;

	public LayerMask eventReceiverMask = -1;
}
