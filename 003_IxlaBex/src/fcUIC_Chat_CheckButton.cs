/*
 * Clicking switches the shared chat panel to this component's part and plays a click sound.
 */
using UnityEngine;

public class fcUIC_Chat_CheckButton : MonoBehaviour
{
	public fcE_CHATTING_PART	m_ePart				= fcE_CHATTING_PART.All;

	void OnClick()
	{
		fcUIManager.m_ChatUI.ChangePart( m_ePart );
		fcSingleton<fcSoundManager>.Instance.PlaySound( "ButtonSound" );
	}
}
