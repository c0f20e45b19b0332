/*
 * Applies a player battle-record packet to the shared fcPlayerInfo singleton's m_BattleClearInfo.
 * When a normal-mode battle UI is open, it first compares the packet with the stored record to
 * queue scenarios, stage-clear and ending animations, a planet reward and a grade-up notice. The
 * comparison reads the old values, so it must run before those values are overwritten. After that,
 * SetData stores the planet, stage, grade, time-attack and dungeon records, then works out the
 * current planet and mission grade. Finally it pulls the clear grade back to the open stage grade
 * if it exceeds it. Update only logs.
 */
using IxlaBex;
using UnityEngine;

public class fcGM_Net_GetPlayerBattleRecordAck : fcGameMessage
{
    public fcGM_Net_GetPlayerBattleRecordAck()
    {
    }

    /// <summary>
    /// Seeds m_BattleClearInfo from an existing object instead of a packet. If m_eCurSpace still
    /// holds fcE_SPACE.Max, it is filled from the stored m_iClearSpace.
    /// </summary>
    public fcGM_Net_GetPlayerBattleRecordAck(fcBattleClearInfo clearInfo)
    {
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo = clearInfo;
        if (fcSingleton<fcPlayerInfo>.Instance.m_eCurSpace == fcE_SPACE.Max)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_eCurSpace = (fcE_SPACE)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearSpace;
        }
    }

    public override void SetData(byte[] pData)
    {
        GetPlayerBattleRecordAck getPlayerBattleRecordAck = new GetPlayerBattleRecordAck();
        getPlayerBattleRecordAck.ByteToPacket(pData);
        // The progress comparison runs only when the battle UI exists and the mission mode is
        // Normal. In every other case only the stored record below is refreshed.
        if (fcUIManager.m_BattleUI != null && fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal)
        {
            // A tutorial map always collects scenario (11, 1). Otherwise the block continues only
            // when the packet's clear planet or clear stage differs from the stored values, that
            // is, when progress actually moved.
            if (fcBattleManager.Instance.p_IsTutorialMap)
            {
                fcUIManager.m_BattleUI.p_scScenario.CollectScenario(11, 1);
            }
            else if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet != getPlayerBattleRecordAck.normal_clear_planet_key || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission != getPlayerBattleRecordAck.normal_clear_stage)
            {
                // Nothing is queued when the open stage grade is 2 and the stored real clear
                // planet is the frozen-ending planet from m_OtherData.
                if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade != 2 || (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade == 2 && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iRealClearPlanet != fcSingleton<fcDataManager>.Instance.m_OtherData.m_iFrozenEndingPlanetKey))
                {
                    // flag is true when the packet's clear stage is 0. It picks the planet and
                    // mission for the scenario and stage-clear views, and it gates the ending,
                    // stage-open and planet-reward steps. Example: with flag true and a stored
                    // clear mission of 9, iClearMission becomes 10 and SetStageClearInfo gets (9,
                    // 0). With flag false and a packet stage of 3, it gets (2, 3) and the scenario
                    // uses the planet's m_iNextPlanetKey.
                    bool flag = getPlayerBattleRecordAck.normal_clear_stage == 0;
                    fcDataInfoPlanet dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(getPlayerBattleRecordAck.normal_clear_planet_key, fcE_DATAINFO_TYPE.Planet);
                    if (dataInfo != null)
                    {
                        int iPlanetKey = flag ? dataInfo.m_iKey : dataInfo.m_iNextPlanetKey;
                        int iClearMission = (!flag) ? getPlayerBattleRecordAck.normal_clear_stage : (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission + 1);
                        fcUIManager.m_BattleUI.p_scScenario.CollectScenario(iPlanetKey, iClearMission);
                        // The result screen's scenario scene is enabled only if CollectScenario
                        // just found a scenario, because IsScenario is read right after
                        // collecting.
                        fcUIManager.m_BattleUI.p_scResult.p_EnableScenarioScene = fcUIManager.m_BattleUI.p_scScenario.IsScenario;
                        fcUIManager.m_BattleUI.p_scStageClear.SetStageClearInfo(iClearMission - 1, (!flag) ? iClearMission : 0);
                        fcUIManager.m_BattleUI.p_scResult.p_EnableStageClearAnimation = true;
                    }
                    if (flag && dataInfo != null)
                    {
                        // The ending keys are checked with else-if, so at most one ending flag is
                        // set.
                        if (dataInfo.m_iKey == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iNormalEndingPlanetKey)
                        {
                            fcUIManager.m_BattleUI.p_scResult.p_EnableNormalEnding = true;
                        }
                        else if (dataInfo.m_iKey == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iFrozenEndingPlanetKey)
                        {
                            fcUIManager.m_BattleUI.p_scResult.p_EnableFrozenEnding = true;
                        }
                        int dataInfoPlanetKey = 0;
                        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade > 0)
                        {
                            dataInfoPlanetKey = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(10, (fcE_MISSION_GRADE_TYPE)fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade);
                        }
                        else
                        {
                            dataInfoPlanetKey = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(10, fcE_MISSION_GRADE_TYPE.fcEMG_GOD_FROZEN);
                        }
                        // The stage-open animation is enabled when the planet's mission grade is
                        // within the open stage grade. When no grade is open (0), the limit is
                        // grade 11 instead. Example: with open grade 3, a planet of grade 2
                        // enables it and a planet of grade 4 does not.
                        if ((fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade > 0 && (int)dataInfo.m_eMissionGrade <= fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade) || (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade == 0 && (int)dataInfo.m_eMissionGrade <= 11))
                        {
                            fcSingleton<fcUIManager>.Instance.p_isEnableStageOpenAnimation = true;
                        }
                    }
                    // The planet-clear reward is shown only if an earlier record was already
                    // applied (m_bInitialized is set further down). The first record after login
                    // therefore shows no reward. The reward comes from the battle manager's
                    // current planet, not from the packet.
                    if (flag && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_bInitialized)
                    {
                        fcDataInfoPlanet p_DataPlanet = fcBattleManager.Instance.p_DataPlanet;
                        if (p_DataPlanet != null)
                        {
                            fcE_REWARD_TYPE eType = fcGAME_TYPE.ConvertRewardType(p_DataPlanet.m_ePresentType);
                            fcUIManager.m_EffectNotifyMessage.Reward(eType, p_DataPlanet.m_iPresentValue, "PlanetClear", false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null);
                            fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.None;
                        }
                    }
                }
            }
        }
        // The grade-up notice needs an earlier record, a stored grade strictly below the packet's
        // grade, a stored grade within 0..10, and a stored grade below the open stage grade. It
        // shows the old grade. Example: stored 2, packet 3, open grade 5 gives a notice with 2.
        if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_bInitialized && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade != (fcE_MISSION_GRADE_TYPE)getPlayerBattleRecordAck.normal_current_grade && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade < (fcE_MISSION_GRADE_TYPE)getPlayerBattleRecordAck.normal_current_grade && (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade >= 0 && (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade < 11 && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade < (fcE_MISSION_GRADE_TYPE)fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade)
        {
            fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.ShowNotify(false, fcE_BATTLE_EFFECT.UIPlanetClear, (int)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade);
        }
        // From here on the stored record is overwritten. Every comparison above depends on running
        // before these assignments.
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_bInitialized = true;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade = (fcE_MISSION_GRADE_TYPE)getPlayerBattleRecordAck.normal_current_grade;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet = getPlayerBattleRecordAck.normal_clear_planet_key;
        // p_iRealClearPlanet keeps the packet's planet key even when the grade clamp at the end
        // rewrites p_iClearPlanet. The check on the frozen-ending planet reads this real value.
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iRealClearPlanet = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission = getPlayerBattleRecordAck.normal_clear_stage;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackScore_HighScore = (int)getPlayerBattleRecordAck.timeattack_max_score;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel_HighScore = (int)getPlayerBattleRecordAck.timeattack_max_clear_stage;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iTimeAttackKillCount_HighScore = (int)getPlayerBattleRecordAck.timeattack_max_kill_count;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon = getPlayerBattleRecordAck.caronic_dungeon_clear_stage;
        fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon = getPlayerBattleRecordAck.dark_dungeon_clear_stage;
        fcBattleManager.Instance.m_usDarkRaidAttendCount = getPlayerBattleRecordAck.darkraid_attend_count;
        // The current mission grade is filled from the clear grade only while it is still
        // fcEMG_NONE.
        if (fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade == fcE_MISSION_GRADE_TYPE.fcEMG_NONE)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade;
        }
        if (fcSingleton<fcPlayerInfo>.Instance.m_eCurSpace == fcE_SPACE.Max)
        {
            fcSingleton<fcPlayerInfo>.Instance.m_eCurSpace = (fcE_SPACE)fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearSpace;
        }
        // When no current planet is set (-1) or it equals the cleared planet, the current planet
        // moves to the cleared planet's next planet. If the next key is not positive, it stays on
        // the cleared planet. The mission grade is then taken from that planet. Example: clear
        // planet 5 with next key 6 and current -1 gives current 6.
        if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet == -1 || (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet == -1 && !fcSingleton<fcNetManager>.Instance.p_bConnecting) || fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet == fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet)
        {
            fcDataInfoPlanet dataInfo2 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet, fcE_DATAINFO_TYPE.Planet);
            if (dataInfo2 != null)
            {
                if (dataInfo2.m_iNextPlanetKey > 0)
                {
                    fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = dataInfo2.m_iNextPlanetKey;
                }
                else
                {
                    fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet;
                }
                dataInfo2 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet, fcE_DATAINFO_TYPE.Planet);
                fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = dataInfo2.m_eMissionGrade;
            }
        }
        else if (fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission == 0)
        {
            // When the current planet is elsewhere and the clear stage is 0, a cleared planet with
            // continent index 0 moves the current planet to its next planet. The grade is updated
            // only if that planet exists in the data.
            fcDataInfoPlanet dataInfo3 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet, fcE_DATAINFO_TYPE.Planet);
            if (dataInfo3 != null && dataInfo3.m_iContinentIndex == 0)
            {
                fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = dataInfo3.m_iNextPlanetKey;
                dataInfo3 = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(dataInfo3.m_iNextPlanetKey, fcE_DATAINFO_TYPE.Planet);
                if (dataInfo3 != null)
                {
                    fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = dataInfo3.m_eMissionGrade;
                }
            }
        }
        // If a grade is open and the clear grade exceeds it, the record is pulled back to that
        // grade. The clear and current planet both become the planet key for index 10 of the open
        // grade, and the clear mission becomes 10. Example: open grade 3 with clear grade 5
        // becomes grade 3.
        if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade > 0 && fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade > (fcE_MISSION_GRADE_TYPE)fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade)
        {
            int dataInfoPlanetKey2 = fcSingleton<fcDataManager>.Instance.GetDataInfoPlanetKey(10, (fcE_MISSION_GRADE_TYPE)fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade);
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade = (fcE_MISSION_GRADE_TYPE)fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iOpenStageGrade;
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearPlanet = dataInfoPlanetKey2;
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iCurPlanet = dataInfoPlanetKey2;
            fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_iClearMission = 10;
            fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.p_eClearPlanetGrade;
        }
    }

    /// <summary>
    /// Returns false at once after logging. RewardAck's Update returns false in the same way once
    /// its work is done.
    /// </summary>
    public override bool Update()
    {
        fcDebug.Log("_NET_RECV_ : GetPlayerBattleRecordAck", "None");
        return false;
    }
}
