// Stand-in for NGUI's old UIDraggablePanel (the former name of UIScrollView): a panel whose
// contents the user drags. It keeps whether it is pressed and the last scroll amount; there is no
// pointer to follow here.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	bool mPressed = false;
	float mScroll = 0f;

	public void Press(bool pressed) { if (enabled) mPressed = pressed; }

	public void Drag() { }

	public void Scroll(float delta) { if (enabled) mScroll += delta; }
}
