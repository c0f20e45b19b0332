/*
 * On click plays the button sound, removes the mail list's more-items entries, then shows more.
 */
using UnityEngine;

public class fcUIM_Mail_MoreItems : fcUIMoreItems
{
	void OnClick()
	{
		fcSingleton<fcSoundManager>.Instance.PlaySound("ButtonSound");
		fcUIManager.m_MailUI.p_scDragPanel.DeleteMoreItems();
		fcUIManager.m_MailUI.ShowMoreItems();
	}
}
