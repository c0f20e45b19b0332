/*
 * Toggles the chat panel on click and plays the button sound. If the community menu is locked, it
 * shows the required-level message instead, with "{Level}" filled in, and no sound plays.
 */
using UnityEngine;
using System;


public class fcUIM_Main_Btn_Chat : MonoBehaviour
{
    private void OnClick()
    {
        if ( fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu == false )
        {
            var msg = fcSingleton<fcGameText>.Instance.GetText("USE_COMMUNITY").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel.ToString());
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(msg);
            return;
        }

        fcUIManager.m_ChatUI.ToggleShowChatPanel();

        fcSingleton<fcSoundManager>.Instance.PlaySound( "ButtonSound" );
    }
}
