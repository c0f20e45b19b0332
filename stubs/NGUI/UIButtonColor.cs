// Stand-in for NGUI's UIButtonColor: a button's colours per state (normal, hover, pressed,
// disabled) and the object they tint. It keeps them; nothing is drawn.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.gray;

	[SerializeField] Color mDefaultColor = Color.white;

	public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
}
