/*
 * Runs the nickname tutorial. Two cut scene boxes are shown first. At step 3, once no message box
 * is up, an input UI opens with its cancel button disabled, and the entered name is sent by
 * _ChangeNickName. When the player info reports the tutorial complete, step 5 shows the last box,
 * and a click at step 6 moves to step 7, where Update returns false.
 */
using UnityEngine;
//==================================================================================

public class fcTutorial_OpenCommunity : fcTutorial
{
    public fcTutorial_OpenCommunity()
    {
        m_iTutorialIndex = 14;
        
    }
    //============================================================================
    public override string GetName()
    {
        return "OpenCommunity";
    }
    //-----------------------------------------------------------------------------
    public override bool CheckRun(bool bSetTutorial = false)
    {
        // Runs while tutorial 14 is not complete.
        return (!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex));
    }
    //=============================================================================
    public override void Start()
    {}
    //=============================================================================
    public override bool Update()
    {
        switch (m_iTutorialStep)
        {
        case 0:
            if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 && CheckRunCommon())
            {
                // Starts only at loaded level 2 and scene part 0, whatever the scene type.
                if (fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0)
                {
                    fcSingleton<fcUIManager>.Instance.SetTutorialCameraParam(fcSingleton<fcUIManager>.Instance.p_MainUICamera.GetComponent<Camera>());
                    SetTutorialBoxCutScene(m_iTutorialStep, "Tutorial_Community_Open_1");
                }
            }
            break;
        case 3:
            // Waits for any open message box to close before showing the nickname input. The step
            // then moves to 4, where input is re-enabled.
            if (fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false)
            {
                fcSingleton<fcUIManager>.Instance.ShowInputUI(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME"), _ChangeNickName, string.Empty, null, fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize);
                // The cancel button is disabled, so the input UI cannot be closed without entering
                // a name.
                fcUIManager.m_InputUI.DisableCancelButton();
                UICamera.useInput = false;
                m_iTutorialStep++;
            }
            break;
        case 4:
            UICamera.useInput = true;
            break;
        case 5:
            // Input stays off at step 5 until completion is reported; then the final box is shown
            // and input is re-enabled.
            UICamera.useInput = false;
            if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(m_iTutorialIndex))
            {
                SetTutorialBoxCutScene(m_iTutorialStep, "Tutorial_Community_Open_3");
                UICamera.useInput = true;
            }
            break;
        case 7:
            return false;
        }
        return true;
    }
    //==========================================================================
    public override void ClickButton()
    {
        // The tutorial box is closed only for clicks before step 6; a click at step 6 just moves
        // on to step 7.
        if (m_iTutorialStep < 6)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        }

        if (m_iTutorialStep == 1)
        {
            SetTutorialBoxCutScene(m_iTutorialStep, "Tutorial_Community_Open_2");
        }
        else if (m_iTutorialStep == 2)
        {
            UICamera.useInput = false;
            // Step 3 is entered with a zero delay so the input UI can open at once.
            fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0f);
            m_iTutorialStep++;
        }
        else if (m_iTutorialStep == 6)
        {
            m_iTutorialStep++;
        }
    }
    //==========================================================================
    void _ChangeNickName(string str)
    {
        // Passes the entered text unchanged to the tutorial nickname-change request.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_TutorialChangeNickNameReq(str);
    }
}
