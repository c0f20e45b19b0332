/*
 * Runs the server-tracked first skill-use tutorial on the start stage. It pauses and resumes the
 * battle through time-scale requests and reveals the skill buttons only at the right step.
 * CheckRun skips it for players who are past level 1, have cleared anything or have passed the
 * first sector, and it records the first skill slot that has a skill. Update handles the steps
 * that wait on battle state: battle running, skill started and skill finished. ClickButton steps
 * through the text boxes, and it focuses the recorded skill button. Leaving scene level 4 restores
 * normal speed and ends the tutorial.
 */
using UnityEngine;

public class fcTutorial_UseSkill : fcTutorial
{
    /// <summary>
    /// First slot in 0..9 with a usable skill, found by CheckRun; -1 means none. Start resets it.
    /// </summary>
    private int _iUseSkillIndex = -1;

    public fcTutorial_UseSkill()
    {
        m_bServerTutorial = true;
    }

    public override void Start()
    {
        _iUseSkillIndex = -1;
    }

    public override bool Update()
    {
        if (m_iTutorialStep == 0)
        {
            // In Move or Wait the battle is stopped and the skill buttons are disabled so the
            // player reads the boxes first; if the battle is already Run it jumps to step 4.
            if (fcBattleManager.Instance.p_eBattleStatus ==
                fcE_BATTLE_STATUS.Move ||
                fcBattleManager.Instance.p_eBattleStatus ==
                fcE_BATTLE_STATUS.Wait)
            {
                fcSingleton<fcNetManager>.Instance.
                    m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Stop);
                SetTutorialBox(0, "Tutorial_UseSkill_0");

                // Skill slots are scanned 0 to 9, and only slots that have a skill and a button
                // are touched.
                for (int i = 0; i < 10; i++)
                {
                    if (fcBattleManager.Instance.p_PlayerSkillInfo.
                        GetUseSkill(i) != null)
                    {
                        GameObject goButton = fcUIManager.m_BattleUI.
                            GetSkillButtonUI(i);
                        if (goButton != null)
                        {
                            goButton.collider.enabled = false;
                        }
                    }
                }
            }
            else if (fcBattleManager.Instance.p_eBattleStatus ==
                fcE_BATTLE_STATUS.Run)
            {
                m_iTutorialStep = 4;
            }

        }
        else if (m_iTutorialStep == 4)
        { 
            // Reached from ClickButton at step 3, which resumes the battle, or straight from step
            // 0. When the battle is running, the skill buttons are enabled again and the battle is
            // paused for box 4.
            if (fcBattleManager.Instance.p_eBattleStatus == 
                fcE_BATTLE_STATUS.Run)
            {
                for (int i = 0; i < 10; i++)
                {
                    if (fcBattleManager.Instance.p_PlayerSkillInfo.
                        GetUseSkill(i) != null)
                    {
                        GameObject goButton = fcUIManager.m_BattleUI.
                            GetSkillButtonUI(i);
                        if (goButton != null)
                        {
                            goButton.collider.enabled = true;
                        }
                    }
                }

                fcSingleton<fcNetManager>.Instance.
                    m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Stop);
                SetTutorialBox(4, "Tutorial_UseSkill_3");
            }
        }
        else if (m_iTutorialStep == 9)
        { 
            // p_DataSkill becoming non-null is taken as the sign that the player's skill has
            // started.
            if (fcBattleManager.Instance.p_DataSkill != null)
            {
                m_iTutorialStep = 10;
            }
        }
        else if (m_iTutorialStep == 10)
        {
            //스킬모션 중에 씬 로딩으로 가버림... 
            // DataSkill은 스킬 모션시간에따라 처리되가보다
            if (fcBattleManager.Instance.p_DataSkill == null)
            {
                // When the skill ends, a cleared battle finishes the tutorial at once. Otherwise
                // the battle is paused for box 10.
                if (fcBattleManager.Instance.p_eBattleStatus == 
                    fcE_BATTLE_STATUS.GameClear)
                {
                    fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
                }
                else
                {
                    fcSingleton<fcNetManager>.Instance.
                        m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Stop);
                    SetTutorialBox(10, "Tutorial_UseSkill_6");
                }
            }
        }

        return true;
    }

    public override bool CheckRun(bool bSetTutorial = false)
    {
        // Each of the first three checks ends the tutorial for good. The final fallthrough returns
        // false without skipping, so the check is made again later.
        if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel > 1)
        {
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
            return false;
        }

        // 몬스터를 사냥하지 않았는데 총 몬스터의 1/3을 처치했을 수 있으니 이 조건도 검사.
        if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet > 0
            || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission > 0)
        {
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
            return false;
        }

        // 1공략지점을 지나갔으면
        if (fcBattleManager.Instance.m_iCurrnetSector >= 1)
        {
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
            return false;
        }

        // 유저가 사용한 스킬검사
        if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 4
            // 스킬사용은 start_stage에서만
            && fcBattleManager.Instance.p_IsTutorialMap)
        {
            // Takes the lowest slot with a skill; e.g. slots 2 and 5 filled gives 2.
            for (int i = 0; i < 10; ++i)
            {
                if (fcBattleManager.Instance.p_PlayerSkillInfo
                    .GetUseSkill(i) != null)
                {
                    _iUseSkillIndex = i;
                    break;
                }
            }
            if (_iUseSkillIndex == -1)
            {
                // 사용한 스킬 없음
                fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
                return false;
            }

            return true;
        }
        return false;
    }

    public override void ChangeScene(int iLoadedLevel, int iSceneType, int iPart)
    {
        // Any scene other than level 4 restores normal battle speed first, so the battle is not
        // left paused, and then ends the tutorial.
        if (fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel != 4)
        {
            fcSingleton<fcNetManager>.Instance.
                m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
        }
    }

    public override void ClickButton()
    {
        // Each SetTutorialBox call is tried in order, and the first that returns true ends the
        // click. The step checks in between do their own work.
        if (SetTutorialBox(1, "Tutorial_UseSkill_1"))
        {
            return;
        }
        if (SetTutorialBox(2, "Tutorial_UseSkill_2"))
        {
            return;
        }
        if (m_iTutorialStep == 3)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
                m_iTutorialStep = 4;
        }
        else if (SetTutorialBox(5, "Tutorial_UseSkill_4"))
        {
        }
        else if (SetTutorialBox(6, "Tutorial_UseSkill_5"))
        {
        }
        else if (m_iTutorialStep == 7)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            // With no recorded skill the focus is skipped, but the click still moves on to step 8.
            if (_iUseSkillIndex != -1)
            {
                GameObject goButton = fcUIManager.m_BattleUI.
                    GetSkillButtonUI(_iUseSkillIndex);
                if (goButton == null)
                {
                    return;
                }

                // The button is addressed by its parent's name plus "Skill_Main". If focusing
                // fails, speed is restored and SetRun(false) stops the tutorial.
                if (fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton(
                    fcUIManager.m_BattleUI.gameObject,
                    goButton.transform.parent.gameObject.name,
                    "Skill_Main") == false)
                {
                    fcSingleton<fcNetManager>.Instance.
                    m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
                    SetRun(false);
                    return;
                }
            }
            m_strCheckButtonName = "Skill_Main";
            m_iTutorialStep = 8;
        }
        else if (m_iTutorialStep == 8)
        {
            // 스킬선택UI창이사라젔으면
            fcSingleton<fcUIManager>.Instance.ClearOnlyUI();

                fcSingleton<fcNetManager>.Instance.
                    m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
                m_iTutorialStep = 9;
            
        }
        else if (SetTutorialBox(11, "Tutorial_UseSkill_7"))
        {
        }
        else if (m_iTutorialStep == 12)
        {
            fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
            fcSingleton<fcNetManager>.Instance.
                    m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
            fcSingleton<fcTutorialManager>.Instance.NextTutorial(0);
        }
    }
}
