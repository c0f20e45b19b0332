/*
 * Models one tutorial as a step counter plus virtual hooks that subclasses override, with shared
 * helpers for showing boxes and focusing buttons. m_iTutorialStep is the shared state:
 * SetTutorialBox and SetTutorialBoxCutScene act only when it equals their step and then advance
 * it, and FocusTutorialButton jumps it to a given step. fcTutorialManager reads m_bRun to decide
 * whether to tick the tutorial and m_strCheckButtonName to decide which clicks to forward. SetRun
 * turns the running state and tutorial UI on or off, and CheckRunCommon and
 * IsTutorialPlayCondition are shared start checks against open UI and player progress.
 */
using System;
using UnityEngine;

public class fcTutorial
{
    /// <summary>
    /// Compared with completed-tutorial records; fcTutorialManager.AddCheckTutorial never registers
    /// a tutorial whose index is 0.
    /// </summary>
    protected int m_iTutorialIndex;
    /// <summary>
    /// Reset to 0 when SetRun starts or stops the tutorial; fcTutorialManager.ClickButton ignores
    /// clicks while it is 0.
    /// </summary>
    public int m_iTutorialStep;
    public bool m_bRun; // 실행 중 여부
    public bool m_bServerTutorial; // 서버에 저장 할지 여부
    /// <summary>
    /// Read by fcTutorialManager.IsSinglePlayTutorial, which also needs index 2 or a step above 0.
    /// </summary>
    public bool m_bSinglePlay;
    public bool m_bNextMission;

    /// <summary>
    /// Set by FocusTutorialButton and cleared when the tutorial stops.
    /// </summary>
    public string m_strCheckButtonName = string.Empty; // ClickButton 호출되어 무시할것인지 체크하는 버튼 이름

    public int p_iTutorialIndex { get { return m_iTutorialIndex; } }

    public virtual bool CheckRun(bool bSetTutorial = false) { return false; }
	public virtual void Start(){}
    public virtual bool Update() { return false; }
    public virtual void ClickButton() {}
    public virtual string GetName() { return string.Empty; }
    public virtual void ChangeScene(int iLoadedLevel, int iSceneType, int iPart) { }
    public virtual void ClosedEffectNotifyMessage() { }
    public virtual void ClosedMessageBox() { }
    /// <summary>
    /// Zeroing the manager delay makes its next Update run immediately instead of waiting out the
    /// 0.2 second throttle.
    /// </summary>
    public virtual void SetRun(bool bRun)
    {
        fcSingleton<fcTutorialManager>.Instance.SetDelayTime(0f);
        if (bRun)
        {
            // Only the transition from stopped to running resets the step and camera, so calling
            // SetRun(true) on a running tutorial keeps its step; the chat and effect message are
            // hidden on every call.
            if (m_bRun == false)
            {
                m_bRun = true;
                m_iTutorialStep = 0;
                fcSingleton<fcUIManager>.Instance.SetDefaultTutorialUICamera();
            }

            // 튜토리얼 동안 대화창 숨기기
            fcUIManager.m_ChatUI.SetShow(false);

            // 이펙트 메시지 감추기
            fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.MAX, false);
        }
        else
        {
            // Stopping is likewise done only once: focus, input lock and box are closed, and Start
            // is called again as the subclass hook after the state is cleared.
            if (m_bRun == true)
            {
                m_bRun = false;
                m_iTutorialStep = 0;

                fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();
                fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
                fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
                
                // Only when Application.loadedLevel is 4 is a battle time-scale reset request
                // sent.
                if (Application.loadedLevel == 4)
                {
                    fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
                }

                m_strCheckButtonName = string.Empty;
                Start();
            }
        }
    }

    /// <summary>
    /// Returns false while the option UI, a message box, an effect notification or a pending
    /// notification list is showing, and otherwise requires the manager's m_iLoadedLevel to be 2 or
    /// 4 with none of the listed panels active.
    /// </summary>
    public static bool CheckRunCommon()
    {
        if (fcSingleton<fcUIManager>.Instance.p_scOptionUI.p_IsShow)
            return false;

        if (fcSingleton<fcUIManager>.Instance.p_bShowMessageBox)
            return false;

        if (fcSingleton<fcUIManager>.Instance.p_bShowEffectNofityMessage)
            return false;

        if (fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.p_IsNotifyList)
            return false;

        // Panels with a null check are skipped when absent; on level 2 a running stage-open
        // animation also blocks the start.
        if ((fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel != 2 && fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel != 4) ||
            (fcUIManager.m_MainUI.p_scDailyPanel != null && fcUIManager.m_MainUI.p_scDailyPanel.gameObject.activeInHierarchy) ||
            (fcUIManager.m_MainUI.p_scNoticePanel != null && fcUIManager.m_MainUI.p_scNoticePanel.gameObject.activeInHierarchy) ||
            fcUIManager.m_LevelUpReward.gameObject.activeInHierarchy ||            
            (fcUIManager.m_BonusHeroUI != null && fcUIManager.m_BonusHeroUI.gameObject.activeInHierarchy) ||
            (fcUIManager.m_MainUI.p_scPackageShopPanel != null && fcUIManager.m_MainUI.p_scPackageShopPanel.gameObject.activeInHierarchy) ||
            fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.gameObject.activeInHierarchy ||
            (fcUIManager.m_MissionUI.p_SelectTimeAttackBuff != null && fcUIManager.m_MissionUI.p_SelectTimeAttackBuff.gameObject.activeInHierarchy) ||
            (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
             (fcSingleton<fcUIManager>.Instance.p_isEnableStageOpenAnimation || fcUIManager.m_MissionUI.p_MissionPanel.p_isRunStageOpenAnimation)))
            return false;

        return true;
    }

    /// <summary>
    /// Acts only when the step equals iStep and then advances it, so repeated calls with the same
    /// iStep show the box once; for example at step 3, SetTutorialBox(3, key) shows the box, moves
    /// to step 4 and later calls with 3 return false.
    /// </summary>
    public bool SetTutorialBox(int iStep, string strString)
    {
        if (m_iTutorialStep == iStep)
        {
            fcUIManager.m_ChatUI.SetShow(false);
            string strText = fcSingleton<fcGameText>.Instance.GetText(strString);
            // Text comes from the game text table by key, with the player nickname substituted.
            strText = strText.Replace("{NickName}", fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
            fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, true, null, false, null, null, fcE_Scenario_Image_Align.Right);
            m_iTutorialStep = iStep + 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same step gating as SetTutorialBox, but text, face image, background and alignment come from
    /// cut-scene data.
    /// </summary>
    public bool SetTutorialBoxCutScene(int iStep, string strDataName)
    {
        if (m_iTutorialStep == iStep)
        {
            fcUIManager.m_ChatUI.SetShow(false);
            fcDataInfoCutScene dataInfo = fcSingleton<fcDataManager>.Instance.GetCutSceneData(strDataName);
            // If no cut-scene data exists for the name, the step is not advanced and false is
            // returned, so the same call can be retried.
            if (dataInfo != null)
            {
                string strText = dataInfo.p_strSpeech;
                strText = strText.Replace("{NickName}", fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
                // The {Carat} placeholder is filled with the weekly quest reward only for tutorial
                // index 20.
                if (m_iTutorialIndex == 20)
                    strText = strText.Replace("{Carat}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWeeklyQuestReward.ToString());

                fcSingleton<fcUIManager>.Instance.ShowTutorialBox(strText, true, null, false, dataInfo.p_strFaceImage, dataInfo.p_strBackGroundImage, dataInfo.p_eSpeechAlign);
                m_iTutorialStep = iStep + 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first owned character with the key; with bCheckNoDeck, if that character has a
    /// team index of 0 or more the method returns null without looking at other characters with the
    /// same key.
    /// </summary>
    public fcCharacterObject FindNoDeckHeroCharacterKey(int iKey, bool bCheckNoDeck = true)
    {
        foreach (fcCharacterObject CharacterObject in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
        {
            if (CharacterObject.p_iCharacterKey == iKey)
            {
                if (bCheckNoDeck && CharacterObject.p_iTeamIndex >= 0)
                    return null;

                return CharacterObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Linear search of owned characters by unique id; null when none matches.
    /// </summary>
    public fcCharacterObject FindHeroNo(ulong hero_no)
    {
        foreach (fcCharacterObject CharacterObject in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values)
        {
            if (CharacterObject.p_iUid == hero_no)
                return CharacterObject;
        }

        return null;
    }

    /// <summary>
    /// On focus failure the tutorial is stopped with SetRun(false); on success the button name is
    /// recorded so fcTutorialManager.ClickButton forwards its click, and the step jumps to
    /// iNextStep.
    /// </summary>
    public bool FocusTutorialButton(GameObject parentObj, string strButton1, int iNextStep, bool bReverse = false, bool bDelayFocus = false) 
    {
        fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
        if (!fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton(parentObj, strButton1, string.Empty, true, false, bReverse, bDelayFocus))
        {
            SetRun(false);
            return false;
        }

        m_strCheckButtonName = strButton1;
        m_iTutorialStep = iNextStep;
        return true;
    }

    /// <summary>
    /// Requires tutorial 31 to be completed and the player level to reach the tutorial's level,
    /// then chooses by p_iConditionFlags; flag values not handled in the switch, such as 6, give
    /// false.
    /// </summary>
    public bool IsTutorialPlayCondition(fcDataInfoTutorial datainfoTutorial)
    {
        if (fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(31) == false)
            return false;

        // 실행시킬 레벨이 되었다면
        if (datainfoTutorial.p_iLevel <= fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel)
        {
            switch (datainfoTutorial.p_iConditionFlags)
            {
                case 0:  // 레벨만 체크
                    return true;

                // With daily quests enabled this is true when the count is 7 or when the current
                // quest's value is -1 or equals its max count; any other state breaks out of the
                // switch to the final false.
                case 1:  // 일일퀘스트
                    {
                        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bDailyQuest == false)
                            return false;

                        // 모든 퀘스트를 클리어 했다면 Return true
                        if (fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestCount == 7)
                            return true;

                        if (fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey != 0)
                        {
                            fcDataInfoDailyQuest CurDailyQuest = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoDailyQuest>(fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestKey, fcE_DATAINFO_TYPE.DailyQuest);
                            if (CurDailyQuest != null)
                            {
                                if (fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue == -1 || 
                                    fcSingleton<fcPlayerInfo>.Instance.m_iDailyQuestValue == CurDailyQuest.m_iMaxCount)
                                    return true;
                            }
                        }
                    }
                break;

                case 2:
                    return false;

                case 3: // 스테이지 클리어
                    // True if any planet grade is above zero or any planet is cleared.
                    return fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > 0 || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount > 0;
                case 4: // 최고레벨 영웅 존재
                    return fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount() != 0;
                case 5: // 수집 
                    return fcUIManager.m_Collection.p_scHero.p_scGroup.IsAnythingReward();

                case 7:
                    return fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > 0;

                case 8:
                    // The grade is compared as an int, so it must be above 1, not just above 0.
                    return (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > 1;
                case 9://8개 행성 클리어
                    // True when the grade is above zero or at least 8 planets are cleared, e.g.
                    // grade 0 with 8 planets gives true.
                    return fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > 0 || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanetCount >= 8;
                case 10:
                    return fcSingleton<fcPlayerInfo>.Instance.m_TutorialStatusTempData.m_bStage10Fail;
                case 11:
                    return fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > 0;
            }
        }

        return false;
    }
}
