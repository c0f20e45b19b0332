using UnityEngine;

/// <summary>
/// Sends out notifications when a key gets pressed or released. Usage: Attach to objects with colliders in the scene.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	void Update ()
	{
		// Keys are ignored while a UI input field has focus.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// Releasing the key sends both the press release and a click, like a real button.
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
