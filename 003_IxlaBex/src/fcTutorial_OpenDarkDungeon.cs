/*
 * Plays the dark dungeon unlock without a dialog box. CheckRun allows it only when the dark
 * dungeon content flag is on and the tutorial is not complete. It also needs loaded level 2, scene
 * type 2 part 0, the common check, and tutorial data that passes IsTutorialPlayCondition. Update
 * step 0 activates the dark dungeon enable action, starts it invisibly, refreshes the start-button
 * notifications, sends the completion request and moves to step 1. Step 1 waits until completion
 * is reported and the action is no longer playing, then turns on the dungeon focus flags and
 * objects and returns false. ClickButton does nothing.
 */
using UnityEngine;

/// <summary>
/// 다크던전 오픈 튜토리얼
/// </summary>
public class fcTutorial_OpenDarkDungeon : fcTutorial
{
    public fcTutorial_OpenDarkDungeon()
    {
        m_iTutorialIndex = 28;
    }
    //============================================================================
    public override string GetName()
    {
        return "OpenDarkDungeon";
    }
    //-----------------------------------------------------------------------------
    public override bool CheckRun(bool bSetTutorial = false)
    {
        // A false content flag rejects the tutorial before any other check.
        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDarkDungeon == false)
            return false;

        if (!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) && fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
            fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 2 &&
            fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 && CheckRunCommon())
        {
            fcDataInfoTutorial TutorialData = null;
            // Missing tutorial data logs and returns false; found data is judged by
            // IsTutorialPlayCondition.
            if (fcSingleton<fcDataManager>.Instance.p_DataTutorial.TryGetValue(m_iTutorialIndex, out TutorialData) == false)
            {
                fcDebug.LogError("fcTutorial_OpenTimeAttack - not found tutorial data : TutorialIndex(" + m_iTutorialIndex.ToString() + ")", fcE_DebugDetailLevel.None);
                return false;
            }

            if (TutorialData != null)
            {
                return IsTutorialPlayCondition(TutorialData);
            }
        }
        return false;
    }
    //=============================================================================
    public override bool Update()
    {
        if (m_iTutorialStep == 0)
        {
            // Repeats the scene checks of CheckRun, so the unlock waits until the player is back
            // in scene type 2 part 0 at level 2.
            if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 2 && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0 && CheckRunCommon())
            {
                fcUIManager.m_MissionUI.p_StartButtons.p_scDarkDungeonEnableAction.gameObject.SetActive(true);
                fcUIManager.m_MissionUI.p_StartButtons.p_scDarkDungeonEnableAction.BeginActionInvisible();
				fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
                // The completion request is skipped if the server already marked the tutorial; the
                // step moves on either way.
                if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == false)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq(m_iTutorialIndex);
                }
                m_iTutorialStep++; 
            }
        }
        else if (m_iTutorialStep == 1 && fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex) == true && !fcUIManager.m_MissionUI.p_StartButtons.p_scDarkDungeonEnableAction.isPlayingAction)
        {
            // Sets all three dark dungeon focus flags on the shared focus info before showing the
            // focus objects on the start buttons.
            fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonMain = true;
            fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDark = true;
            fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDarkExplain = true;
            fcUIManager.m_MissionUI.p_StartButtons.p_goDungeonMainFocus.SetActive(true);
            fcUIManager.m_MissionUI.p_StartButtons.p_goDarkDungeonFocus.SetActive(true);
            return false; 
        }
        return true;
    }

    public override void ClickButton()
    {
        
    }
}
