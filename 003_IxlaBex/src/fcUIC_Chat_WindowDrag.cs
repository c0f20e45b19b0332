/*
 * Dragging the chat window asks the shared chat panel to refresh its scroll bar.
 */
using UnityEngine;

public class fcUIC_Chat_WindowDrag : MonoBehaviour
{
	void OnDrag( Vector2 delta )
	{
		_SetScroll();
	}

	private void _SetScroll()
	{
		fcUIManager.m_ChatUI.UpdateScrollBar();
	}
}
