// Stand-in for NGUI's example script ChatInput, as this game uses it: the chat input field's
// script. OnSubmit hands the typed text to the chat window (fcUIManager.m_ChatUI.ISay), which
// sends it and clears the input; textList is the list the chat window shows lines in.
using UnityEngine;

public class ChatInput : MonoBehaviour
{
	public UITextList textList;

	UIInput mInput;

	public void OnSubmit()
	{
		if (mInput == null) mInput = GetComponent<UIInput>();
		if (mInput == null || fcUIManager.m_ChatUI == null) return;
		fcUIManager.m_ChatUI.ISay(mInput.value, ref mInput);
	}
}
