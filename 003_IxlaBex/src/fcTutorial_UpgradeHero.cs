/*
 * Runs the server-tracked hero upgrade tutorial, which takes the player from the hero button to
 * upgrading one tutorial hero with a second. CheckRun gates the start: it ends the tutorial early
 * if a hero is already upgraded or the player is past the required level, and it sends the
 * completion request before the hero list is used. Update and ClickButton then share
 * m_iTutorialStep between them. ClickButton focuses buttons and closes boxes, while Update waits
 * for the hero list to react and keeps forcing the selection onto the two heroes that CheckRun
 * found. The tutorial ends when the upgrade confirmation message box closes.
 */
using System;
using UnityEngine;

public class fcTutorial_UpgradeHero : fcTutorial
{
    fcCharacterObject _findObject1;
    fcCharacterObject _findObject2;

    /// <summary>
    /// Read once when the tutorial object is built, so a later change to the reward data does not
    /// reach an existing instance.
    /// </summary>
    int _iUpgradeLevel = 
        fcSingleton<fcDataManager>.Instance.
            m_OtherData.m_UpgradeHeroRewardData.m_Param1;

    bool _bShowMessageBox;
    /// <summary>
    /// Set only in CheckRun on level 7. It lets the level 8 pass continue instead of skipping.
    /// </summary>
    bool _bReqHeroSend; // 서버에 튜토리얼완료 메시지는 보낸거 같은거임
    GameObject _UIObject;

    String _HeroButton = string.Empty;

    public fcTutorial_UpgradeHero()
    {
        m_bServerTutorial = true; // 로컬튜토리얼이 아닌 서버튜토리얼
    }

    public override string GetName()
    {
        return "UpgradeHero";
    }

    public override bool Update()
    {
        if (m_iTutorialStep == 0)
        {
            // "hero upgrade" 알림 조건을 만족시킨 상태에서 !처리
            if (CheckRunCommon())
            {
                // Scene (2, 0, 0) uses the main UI and its "MainBtnHero"; scene (2, 3, 0) uses the
                // mission UI and its "HeroButton". Any other scene shows nothing, and the tutorial
                // stays at step 0 until a matching frame.
                if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2
                    && fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 0
                    && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0)
                {
                    _UIObject = fcUIManager.m_MainUI.gameObject;
                    _HeroButton = "MainBtnHero";

                    SetTutorialBox(0, "Tutorial_UpgradeHero_0");
                }
                else if (fcSingleton<fcTutorialManager>.Instance.
                    m_iLoadedLevel == 2
                    && fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 3
                    && fcSingleton<fcTutorialManager>.Instance.m_iScenePart == 0)
                {
                    _UIObject = fcUIManager.m_MissionUI.gameObject;
                    _HeroButton = "HeroButton";

                    SetTutorialBox(0, "Tutorial_UpgradeHero_0");
                }
            }
        }
        else if (m_iTutorialStep == 3)
        {
            // Waits until the hero list has a selection at all, which happens once the hero UI is
            // open, and then overrides it with the first tutorial hero.
            if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem
                != null)
            {
                fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.
                    SetSelectHero(_findObject1, true);
                m_iTutorialStep = 4;
            }
        }
        else if (m_iTutorialStep == 4)
        {
            // Checked every frame: if the player picks another hero, the selection is pushed back
            // to the first tutorial hero before box 4 is shown.
            if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co == _findObject1)
            {
                SetTutorialBox(4, "Tutorial_UpgradeHero_1");
            }
            else
            {
                fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.
                SetSelectHero(_findObject1, true);
            }
        }
        else if (m_iTutorialStep == 7)
        {
            // Same pattern as steps 3 and 4, but for the second tutorial hero.
            if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem != null)
            {
                fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.
                    SetSelectHero(_findObject2, true);
                m_iTutorialStep = 8;
            }
        }
        else if (m_iTutorialStep == 8)
        {
            if (fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co == _findObject2)
            {
                SetTutorialBox(8, "Tutorial_UpgradeHero_2");
            }
            else
            {
                fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.
                    SetSelectHero(_findObject2, true);
            }
        }
        else if (m_iTutorialStep == 10)
        {
            // A two-phase latch. On the first frame the upgrade message box is up, its cancel
            // button is disabled and the latch is set. On a later frame the box is gone, and the
            // tutorial finishes.
            if (_bShowMessageBox == false
                && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox)
            {
                fcSingleton<fcUIManager>.Instance.
                    p_MessageBox.DisableCancelButton();
                _bShowMessageBox = true;
            }

            if (_bShowMessageBox
                && fcSingleton<fcUIManager>.Instance.p_bShowMessageBox == false)
            {
                fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
            }
        }
        return true;
    }

    public override bool CheckRun(bool bSetTutorial = false)
    {
        // Only tutorial levels 7 and 8 run this tutorial; every other level returns false without
        // skipping it.
        if (fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel == 7
            == false
            && fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel == 8
                == false)
        {
            return false;
        }

        if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < _iUpgradeLevel)
        {
            return false;
        }

        // 레벨조건을 경과했는데 영웅큐브를 못사용했기때문에 그냥 넘어가야 함.
        foreach (var pair in fcSingleton<fcPlayerInfo>.
            Instance.m_HavePlayerCharacterList)
        {
            // If any owned hero already has an upgrade level, the lesson is skipped. Level 7
            // passes 1 to NextTutorial and other levels pass 0, as the comments below explain.
            if (pair.Value.p_iUpgradeLevel > 0)
            {
                int NextTutIndex = 0;
                if (fcSingleton<fcTutorialManager>.Instance.
                    m_iCurrentLevel == 7)
                {
                    // start stage 첫번째 튜토리얼이면 그 다음으로이동
                    // mission stage이면 0으로 현재꺼 끝냄
                    NextTutIndex = 1;
                }
                fcSingleton<fcTutorialManager>.Instance.NextTutorial(
                   NextTutIndex);

                return false;
            }
        }

        // 조건레벨을 넘어갔는데 체크가 안된경우
        if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > _iUpgradeLevel)
        {
            int NextTutIndex = 0;
            if (fcSingleton<fcTutorialManager>.Instance.
                m_iCurrentLevel == 7)
            {
                NextTutIndex = 1;
            }
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(
               NextTutIndex);

            return false;
        }

        // On level 7 this always returns false after sending the completion request at most once.
        // The checks below are reached only on level 8, and only after this instance sent that
        // request.
        if (fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel == 7)
        {
            if (_bReqHeroSend == false)
            {
                //만약 조건을 만족못시킨 채로 끝나면
                fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.
                CompleteTutorialReq(
                    fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel);
                _bReqHeroSend = true;
            }

            return false;
        }
        else
        {
            if (_bReqHeroSend == false)
            {
                fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
                return false;
            }
        }

        fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0.05f);

        // 돈도 없으면 튜토리얼 넘어감
        if (fcSingleton<fcPlayerInfo>.Instance.
            m_BaseData.m_iGold  < fcFormula.UpgradeGold(
                fcE_GRADE_TYPE.Normal, 0) == true)
        {
            return false;
        }

        // Each hero is looked up only while still null, so a found hero is kept across repeated
        // CheckRun calls.
        if (_findObject1 == null)
        {
            _findObject1 = FindHeroNo(
                    fcSingleton<fcTutorialManager>.Instance.m_TutorialHeroNo1);
        }
        if (_findObject2 == null)
        {
            _findObject2 = FindHeroNo(
                    fcSingleton<fcTutorialManager>.Instance.m_TutorialHeroNo2);
        }

        if (_findObject1 == null || _findObject2 == null)
        {
            return false;
        }

        return true;
    }

    public override void ClickButton()
    {
        // Steps 1, 5 and 9 focus a button. If focusing fails the click returns and the step is
        // left as it was.
        if (m_iTutorialStep == 1)
        {
            if (FocusTutorialButton(_UIObject, _HeroButton, 2) == false)
            {
                return;
            }
        }
        else if (m_iTutorialStep == 2)
        {
            // Steps 2 and 6 only close the box; Update then waits at step 3 or 7 for the hero
            // list.
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            m_iTutorialStep = 3;
        }
        else if (m_iTutorialStep == 5)
        {
            if (FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, "Btn_Upgrade", 6) == false)
            {
                return;
            }
        }
        else if (m_iTutorialStep == 6)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            m_iTutorialStep = 7;
        }
        else if (m_iTutorialStep == 9)
        {
            if (FocusTutorialButton(fcUIManager.m_HeroNewUI.gameObject, "Btn_UpgradeStart", 10) == false)
            {
                return;
            }
            // Unlike steps 1 and 5, this step closes the box and sets step 10 itself, where Update
            // watches the message box.
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            m_iTutorialStep = 10;
        }
    }

    public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
    {
    }
}
