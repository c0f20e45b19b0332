/*
 * Runs tutorial battles on the client: a singleton manager loads the stage and character
 * resources, and a battle room applies the server-style battle rules on each frame. The manager's
 * Update ticks the room before the base update. StartTutorialBattleStage builds the room and posts
 * start, reward and finish acknowledgements to the game message queue, the same queue the network
 * handlers use. The room's run update chains raid power-up timing, dead-team checks,
 * counter-attacks and reserved skills before it picks the normal attackers. Flags on the room let
 * tutorial code pause attacks, hold the next sector, force critical skills or keep fighting
 * endlessly.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;


#region fcTutorialBattleManager

/// <summary>
/// 튜토리얼에 최적화 된 battle manager
/// </summary>
public class fcTutorialBattleManager : fcBattleManagerBase
{
    /// <summary>
    /// Stays null until StartTutorialBattleStage creates a room, and Update skips the room while it
    /// is null.
    /// </summary>
    public fcTutorialBattleRoom _BattleRoom = null;

    //- Property Methods ---------------------------------------------------
    #region Property Methods

    public static fcTutorialBattleManager Instance
    {
        // Backed by a static readonly field, so every caller gets the one instance created when
        // the type is initialised.
        get { return s_Instance; }
    }
    public fcTutorialBattleRoom p_BattleRoom
    {
        get { return _BattleRoom; }
    }

    #endregion
    //- Property Methods ---------------------------------------------------

    public override void Update()
    {
        // The room ticks first, so any state it changes this frame is already in place when the
        // base update runs.
        if (_BattleRoom != null) _BattleRoom.Update();

        base.Update();
    }


    //- Public Methods -----------------------------------------------------
    #region Public Methods
    /// <summary>
    /// [2012.04.15] StartResourceLoadCreateBattleScene
    /// 전투 씬을 로딩한다.
    /// </summary>
    public override void StartResourceLoadCreateBattleScene()
    {
        // Stays empty in Wanted mode when no wanted info or no matching Normal planet is found,
        // and Load is called with it anyway.
        string fileName = string.Empty;

        if (_BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted == true)
        {
            // The wanted entry is looked up by the mission grade as an int together with the
            // current mission index.
            fcWantedInfo wantedInfo = fcPlayerInfo.Instance.GetWantedInfo((int)_BattleDataPlanet.m_eMissionGrade, _iMission);
            if (wantedInfo != null)
            {
                fcDataInfoPlanet planetInfo = null;
                // Scans every planet entry and keeps the first Normal-mode planet whose grade and
                // continent match the wanted info; the search order follows the dictionary's value
                // order.
                foreach (fcDataInfoBase dataInfo in fcDataManager.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.Planet].Values)
                {
                    fcDataInfoPlanet info = (fcDataInfoPlanet)dataInfo;
                    if ((info.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal) &&
                        ((int)info.m_eMissionGrade == wantedInfo.m_iDifficult) &&
                        (info.m_iContinentIndex == wantedInfo.m_iContinent))
                    {
                        planetInfo = info;
                        break;
                    }
                }

                if (planetInfo != null)
                {
                    // The name is the wanted mission index followed by the planet's stage file, so
                    // index 7 and stage file "S" give "7S".
                    fileName = wantedInfo.m_iMissionIndex.ToString();
                    fileName += planetInfo.m_strStageFile;
                }
            }
        }
        else
        {
            // Appending to the empty string gives exactly the current planet's stage file.
            fileName += _BattleDataPlanet.m_strStageFile;
        }

        fcStageManager.Instance.Load(fileName);



        //플레이어 캐릭터 리스드로딩
        foreach (fcCharacterObject characterObjetc in fcPlayerInfo.Instance.m_BattlePlayerTeam.m_CharacterObjectList)
        {
            // Null slots in the player team list are skipped, so only filled positions queue a
            // resource load.
            if (characterObjetc != null)
            {
                _StartResourceLoadCharacterData(characterObjetc.p_CharacterData.m_CharacterData);
            }
        }


        //Monster키를 리소스 로드 시작한다.
        if (_BattleDataPlanet.p_IsPvpMap == false &&
            _BattleDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Raid &&
            _BattleDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.GuildBossRaid)
        {

            // Regular monster teams are only preloaded outside PvP maps, Raid and GuildBossRaid.
            // Teams with m_bUseGroup set are skipped, and keys of zero or below are treated as
            // empty slots.
            List<fcDataInfoMonsterTeam> monsterList = _BattleDataPlanet.GetMissionMonsterList(_iMission);
            if (monsterList != null)
            {
                foreach (fcDataInfoMonsterTeam monsterinfo in monsterList)
                {
                    if (!monsterinfo.m_bUseGroup)
                    {
                        foreach (int CharacterKey in monsterinfo.m_MonsterKey)
                        {
                            if (CharacterKey <= 0) continue;

                            fcDataInfoCharacter dataInfo =
                                fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(CharacterKey, fcE_DATAINFO_TYPE.Character);

                            if (dataInfo != null)
                            {
                                _StartResourceLoadCharacterData(dataInfo);
                            }
                        }
                    }
                }
            }

            //보스 키 로드
            List<fcDataInfoMonsterTeam> bossMonsterList = _BattleDataPlanet.GetMissionMonsterList(100);
            // The list fetched for mission index 100 is preloaded with the same filters as the
            // regular mission list above.
            if (bossMonsterList != null)
            {
                foreach (fcDataInfoMonsterTeam monsterinfo in bossMonsterList)
                {
                    if (!monsterinfo.m_bUseGroup)
                    {
                        foreach (int CharacterKey in monsterinfo.m_MonsterKey)
                        {
                            if (CharacterKey <= 0) continue;

                            fcDataInfoCharacter dataInfo =
                                fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(CharacterKey, fcE_DATAINFO_TYPE.Character);

                            if (dataInfo != null)
                            {
                                _StartResourceLoadCharacterData(dataInfo);
                            }
                        }
                    }
                }
            }
        }

        // The shadow prefab is queued for every battle, whatever the mode.
        fcResourceManager.Instance.AddPreloadObject("Shadow.prefab", typeof(GameObject));


        // PvP hero keys are used once: non-positive keys are ignored, and the array is cleared
        // afterwards so a later load does not queue them again.
        if (_pvp_hero_key != null)
        {
            foreach (int pvp_hero_key in _pvp_hero_key)
            {
                if (pvp_hero_key > 0)
                {
                    fcDataInfoCharacter dataInfo =
                        fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(pvp_hero_key, fcE_DATAINFO_TYPE.Character);

                    if (dataInfo != null)
                    {
                        _StartResourceLoadCharacterData(dataInfo);
                    }
                }
            }

            _pvp_hero_key = null;
        }


        // The raid boss loads only when its key is positive and the planet is in Raid mode.
        if (_raid_boss_key > 0 &&
            _BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Raid)
        {
            fcDataInfoCharacter dataInfo =
                fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(_raid_boss_key, fcE_DATAINFO_TYPE.Character);

            if (dataInfo != null)
                _StartResourceLoadCharacterData(dataInfo);
        }


        if (_BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid)
        {
            // The guild raid planet index and grade are turned into a planet key, and that key's
            // rank info supplies the boss character to preload.
            int missionKey = fcDataManager.Instance.GetDataInfoPlanetKey(m_GuildRaidPlanetIndex, (fcE_MISSION_GRADE_TYPE)m_GuildRaidPlanetGrade);
            fcGuildRaidRankInfo RankInfo = fcGuildManager.Instance.GetGuildRaidRankInfo(missionKey);
            if (RankInfo != null)
            {
                fcDataInfoCharacter dataInfo =
                    fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(RankInfo.m_iBossKey, fcE_DATAINFO_TYPE.Character);

                if (dataInfo != null)
                    _StartResourceLoadCharacterData(dataInfo);
            }
        }

    }

    /// <summary>
    /// [2012.04.18] IsTutorialMission
    /// 튜토리얼 미션인지 확인!
    /// </summary>
    public override bool IsTutorialMission()
    {
        // Counts as a tutorial when either the main tutorial is running or a single-play tutorial
        // is active.
        return fcTutorialManager.Instance.p_bRunMainToturial || fcTutorialManager.Instance.IsSinglePlayTutorial();
    }


    /// <summary>
    /// [2012.09.14] StartTutorialBattleStage
    /// 튜토리얼을 시작한다.
    /// </summary>
    public void StartTutorialBattleStage(int iPlanet, int iMission)
    {
        // The planet data is passed to the new room unchecked. The start acknowledgement that
        // follows carries the planet and mission with zero for its last two values.
        fcDataInfoPlanet dataPlanet = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(iPlanet, fcE_DATAINFO_TYPE.Planet);

        // Replacing the room drops any earlier room; from the next Update on, only this one is
        // ticked.
        _BattleRoom = new fcTutorialBattleRoom(dataPlanet, iMission);

        fcGameMessageManager.Instance.AddMessage(new fcGM_Net_StartBattleAck(iPlanet, iMission, 0, 0), false);
    }

    /// <summary>
    /// [2012.04.18] GoToMainScene
    /// 기본 메인 화면으로 복귀힌다.
    /// </summary>
    public void GoToMainScene()
    {
        // Both team slots must be non-null here. Each slot's characters are destroyed and the slot
        // cleared before the finish acknowledgement is queued.
        m_TeamList[0].DestroyCharacter(false);
        m_TeamList[0] = null;
        m_TeamList[1].DestroyCharacter(false);
        m_TeamList[1] = null;

        fcGameMessageManager.Instance.AddMessage(new fcGM_Net_FinishBattleAck(), false);
    }

    #endregion
    //- Public Methods -----------------------------------------------------


    //- Member Variable ----------------------------------------------------
    #region Member Variable

    private static readonly fcTutorialBattleManager s_Instance = new fcTutorialBattleManager();

    #endregion
    //- Member Variable ----------------------------------------------------
}

#endregion


#region fcTutorialBattleRoom // 전투 서버의 규칙을 적용 시키는 클래스

/// <summary>
/// 튜토리얼 전투방 클래스
/// </summary>
public class fcTutorialBattleRoom : fcServerBattleRoom
{
	/// <summary>
	/// When true, _DeadTeamProcess still reports a dead team but never sets game over or game
	/// clear.
	/// </summary>
	bool			_bEndlessBattle				= false;	// 무한으로 전투를 계속(테스트용)
	
    /// <summary>
    /// Copied into each reservation made by UsePlayerSkill at the moment it is made;
    /// UseFixedCastingSkill does not read it.
    /// </summary>
    bool            _bEnableAllSkillCritical    = false;

    /// <summary>
    /// When false, _UpdateBattleRun skips the attack chain, attacker ordering, auto-battle syncing
    /// and AI skill use; timers and ability expiry still run.
    /// </summary>
    bool            _bEnableAttackProcess       = true;     // 공격 진행
    /// <summary>
    /// When false, clearing a non-final sector gives no reward and keeps the monster slot, but
    /// _DeadTeamProcess still returns true.
    /// </summary>
    bool			_bEnableNextBattleSector	= true;		// 다음 스테이지 진행



    int             _iIgnoreAttackTargetIndex   = -1;



	#region Property Methods


	public bool p_bEndlessBattle
	{
		get { return _bEndlessBattle;}
		set {_bEndlessBattle = value;}
	}

    public bool p_bEnableAttackProcess
    {
        get { return _bEnableAttackProcess; }
        set { _bEnableAttackProcess = value; }
    }

	public bool p_bEnableNextBattleSector
	{
		get { return _bEnableNextBattleSector;}
		set	{ _bEnableNextBattleSector = value;}
	}

    public bool p_bEnableAllSkillCritical
    {
        get { return _bEnableAllSkillCritical; }
        set { _bEnableAllSkillCritical = value; }
    }

    public int p_iIgnoreAttackTargetIndex
    {
        get { return _iIgnoreAttackTargetIndex; }
        set { _iIgnoreAttackTargetIndex = value; }
    }


	#endregion


    //- Constructors -------------------------------------------------------
    #region Constructors

    public fcTutorialBattleRoom( fcDataInfoPlanet dataPlanet, int iMission )
        : base(null, dataPlanet, iMission)
    {
        // These assignments run after the base constructor. They start the room at sector 0 with
        // the time-attack duration as battle time and in Load status, with no reserved skills and
        // all raid timers reset.
        _CurrentDataPlanet  = dataPlanet;
        _iMission           = iMission;

        _iCurrentSector     = 0;
        _CounterAttacker    = null;
        _iSendDamageValue   = 0;

        _fBattleTime        = fcDataManager.Instance.m_OtherData.m_fTimeAttackTime;
        _SetBattleStatus(fcE_BATTLE_STATUS.Load, true);

        _ReservedPlayerSkillList.Clear();

        _fRaidBattleTime = 0f;
        _fPowerUpTime = 0f;
        _bPowerUpStart = false;
    }

    #endregion


    //- Protected Methods --------------------------------------------------
    #region Protected Methods

    #region 전투 보상

    /// <summary>
    /// [2012.07.24] _SetBattleReward
    /// 현재 스테이지에 대한 보상 상태로 설정한다.
    /// </summary>
    protected override void _SetBattleReward()
    {
        _fAttackWaitTime        = 0f;
        // The reward state therefore ends with a 2-second attack wait, which _UpdateBattleRun
        // counts down before its next turn.
        _fAttackWaitTime        = 2f;

        _SetBattleStatus(fcE_BATTLE_STATUS.Reward, true);

		// ============================================================================
		// 시간 대결에서 현재 스테이지가 끝나면 클리어 시간 추가
		// ============================================================================
		if( _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack)
		{
			// In TimeAttack mode each cleared sector adds the configured clear time to the
			// remaining battle time.
			_fBattleTime		+= fcDataManager.Instance.m_OtherData.m_fTimeAttackClearTime;
		}
    }

    /// <summary>
    /// [2012.07.24] _ProcessBattleReward
    /// 보상 시간에 맞는 보상을 실행한다.
    /// </summary>
    /// <param name="rewardTime"></param>
    protected override void _ProcessBattleReward(fcE_REWARD_TIME rewardTime)
    {
        fcE_REWARD_TYPE eRewardType = fcE_REWARD_TYPE.None;
        int iRewardKey = 0;


        // PVP always rewards Honor with key 4; every other mode uses the reward type and key
        // stored on the planet data.
        if (_CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP)
        {
            eRewardType = fcE_REWARD_TYPE.Honor;
            iRewardKey = 4;
        }
        else
        {
            eRewardType = _CurrentDataPlanet.m_eRewardType;
            iRewardKey = _CurrentDataPlanet.m_iRewardKey;
        }
        

        
        // The reward is not granted here; it is only announced through the message queue as a
        // RewardAck.
        fcGameMessageManager.Instance.AddMessage(new fcGM_Net_RewardAck(rewardTime, eRewardType, iRewardKey), false);
    }


    /// <summary>
    /// [2012.04.12] _AddPlayerExp
    /// 플레이어 팀 경험치 추가
    /// </summary>
    protected override void _AddPlayerExp(bool bWin)
    {
        //스토리 모드 (튜토리얼)에서는 경험치와 레벨업은 없다.
    }



    /// <summary>
    /// [2012.04.16] _SetBattleGameClear
    /// 전체 게임 클리어 설정
    /// </summary>
    protected override void _SetBattleGameClear()
    {
        if (_CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
        {
        }
        else if (_CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon)
        {

        }
        
        // GameClear status is set before the BattleClear reward message is queued.
        _SetBattleStatus(fcE_BATTLE_STATUS.GameClear, true);

        _ProcessBattleReward(fcE_REWARD_TIME.BattleClear);
    }

    /// <summary>
    /// [2012.07.23] _ProcessRaidBattleRun
    /// 전투 진행 레이드 모드 전투시에 실행하며 전투 정책을 실행한다.
    /// </summary>
    /// <param name="bOnlyTimeUpdate">전투는 진행하지 않고 파워업 시간 체크만 한다.</param>
    protected override bool _ProcessRaidBattleRun( bool bOnlyTimeUpdate = false )
    {
        // Works only in Raid mode while the battle is in Run status. Every path returns false, so
        // the chain in _UpdateBattleRun always goes on to the dead-team check.
        if (_CurrentDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Raid) return false;
        if (_eBattleStatus != fcE_BATTLE_STATUS.Run) return false;

        // Raid time grows by the frame time on every Run frame, in both modes of this method.
        _fRaidBattleTime += Time.deltaTime;
        
        // The time-only path just advances the power-up timer once the raid time has passed the
        // power-up start time.
        if( bOnlyTimeUpdate == true )
        {
            //- 레이드 파워업 시간을 갱신한다.
            if (_fRaidBattleTime >= fcDataManager.Instance.m_OtherData.m_fWorldBossPowerUpStartTime)
            {
                _fPowerUpTime += Time.deltaTime;
            }
        }
        else
        { 
            if( _fRaidBattleTime >= fcDataManager.Instance.m_OtherData.m_fWorldBossPowerUpStartTime )
            {
                // 보스 몬스터가 파워업이 필요하다면 파위업 시간을 초기화 해주고 파워업 시킨다.
                // fcE_BATTLE_STATUS.ApplyRaid가 필요한 경우는 아니다.
                if (_fAttackWaitTime <= 0f)
                {
                    // The boss powers up when the attack wait has run out and either the power-up
                    // timer was reset to zero or no power-up has started yet.
                    if (_fPowerUpTime <= 0f || _bPowerUpStart == false)
                    {
                        int iBossBattleUid = 0;


                        // 보스 몹을 트리거 해준다.(트리거 시점에서 파워업 메세지를 보내준다.)
                        foreach (fcServerCharacterObject characterObject in _TeamList[1].m_CharacterObjectList)
                        {
                            if (characterObject != null)
                            {
                                // Each live monster is re-initialised with the current power-up
                                // flag, and the last non-null one's battle uid becomes the boss
                                // uid.
                                characterObject.InitState(true, false, true, _bPowerUpStart);
                                iBossBattleUid = characterObject.p_iBattleUid;
                            }
                        }

                        // Adds 3 seconds to the attack wait, so the next turn is delayed after the
                        // fury trigger.
                        _fAttackWaitTime += 3;
                        _bPowerUpStart = true;

                        // The client-side character is looked up through fcBattleManager by the
                        // boss uid; if it is found, it plays Win then Idle and the raid UI shows
                        // the fury message for its key.
                        fcCharacterObject charObj = fcBattleManager.Instance.FindCharacterByBattleUid(iBossBattleUid);
                        if (charObj != null)
                        {
                            charObj.m_AnimationController.Play("Win", "Idle", 0.3f);


                            if (fcUIManager.m_BattleUI != null)
                            {
                                fcUIManager.m_BattleUI.p_scRaid.ShowFuryMessage(charObj.p_iCharacterKey);
                            }
                        }
                    }
                }

                // Reusing the start time as the period re-arms the trigger. With a start time of
                // 30, the first power-up fires at 30 seconds of raid time; the timer then counts
                // to 30, wraps to 0, and the check above fires again once the attack wait is gone.
                _fPowerUpTime += Time.deltaTime;

                if (_fPowerUpTime >= fcDataManager.Instance.m_OtherData.m_fWorldBossPowerUpStartTime)
                {
                    _fPowerUpTime = 0f;
                }
            }
        }

        return false;
    }

    #endregion    // 전투 보상


    public override void Update()
    {
        // Only runs while frame time is zero or less, which is the case while time is scaled to
        // zero.
        if (Time.deltaTime <= 0.0f)
        {
            // The result panel is hidden while a scenario is playing, so it cannot show over the
            // cutscene.
            if (fcUIManager.m_BattleUI.p_scScenario.IsScenario && fcUIManager.m_BattleUI.p_scResult.enabled == true)
            {
                fcUIManager.m_BattleUI.p_scResult.SetShow(false);
            }

            if (EndScenarioCutScene() == true)
            {
                // Once the scenario has ended or none is playing, the result panel is shown again
                // if the battle is in a finished or reward state.
                if (_eBattleStatus == fcE_BATTLE_STATUS.GameClear || _eBattleStatus == fcE_BATTLE_STATUS.GameOver ||
                    _eBattleStatus == fcE_BATTLE_STATUS.Reward)
                {
                    fcUIManager.m_BattleUI.p_scResult.SetShow(true);
                }
            }
        }

        base.Update();
    }

    /// <summary>
    /// [2012.09.12] EndScenarioCutScene
    /// 튜토리얼 후 종료 처리
    /// </summary>
    /// <returns>true : 종료</returns>
    private bool EndScenarioCutScene()
    {
        // A finished scenario resets the battle time scale through a network request and resets
        // the scenario UI, then reports true.
        if (true == fcUIManager.m_BattleUI.p_scScenario.IsScenario && true == fcUIManager.m_BattleUI.p_scScenario.IsEndScenario)
        {
            fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Init);
            fcUIManager.m_BattleUI.p_scScenario.Reset();
            return true;
        }

        // With no scenario playing this also reports true, so the result panel is restored; it
        // reports false only while a scenario is still running.
        return !fcUIManager.m_BattleUI.p_scScenario.IsScenario;
    }


    #endregion


    //- Member Methods -----------------------------------------------------
    #region Member Methods

    #region 전투 진행

    /// <summary>
    /// [2012.09.14] _DeadTeamProcess
    /// 전투에서 사망한 팀 체크한다.
    /// </summary>
    protected override bool _DeadTeamProcess()
	{
        // The first all-dead team found decides the outcome, and the method returns at once.
        foreach( fcServerTeam TeamList in _TeamList )
		{
	        if( TeamList != null && TeamList.CheckAllDead() )
	        {
	            //전투에서 플레이어 패배
	            if (TeamList.p_iTeamID == (int)fcE_TEAM_INFO.Player)
	            {
					// A wiped player team ends in game over unless endless battle is on; either
					// way the turn is consumed.
					if(_bEndlessBattle == false) 
					{
						_SetBattleGameOver();
					}

	                return true;
	            }
	            else
	            {
	                //플레이어 팀의 어빌리티 중 배틀 엔드에 지워지는 어빌리티들을 지운다.
	                _TeamList[0].EndBattleRemoveAbormal();

                    //플레이어 팀의 마지막으로 보낸 Target Info 읽들 번호를 0으로 설정.
                    //공격하고 상황이 바뀌었을 것이므로 새로 모든 상황을 보낸다.
                    SendApplyTargetInfo( 0, 0.0f, 0, fcDAMAGE_TYPE.Normal );

	                //몬스터를 전부 쓰러트림
	                if (_iCurrentSector >= _CurrentDataPlanet.GetMissionSectorCount(_iMission))
	                {
						// The mission counts as cleared when the current sector has reached the
						// mission's sector count; with 3 sectors, sector 3 leads to game clear.
						if(_bEndlessBattle == false)
						{
	                        _SetBattleGameClear();
						}
	                }
					else
					{
						// For an earlier sector, the reward state is set and the monster slot is
						// nulled. Later loops over _TeamList must then skip that null slot.
						if( _bEnableNextBattleSector == true) 
						{
							//현재 스테이지를 끝내고 보상을 계산
							_SetBattleReward();
		                    
							//다음 스테이지를 준비
							_TeamList[(int)fcE_TEAM_INFO.Monster] = null;
						}
					}

	                // Every monster-wipe case returns true, so no attack is processed on this
	                // tick.
	                return true;
	            }
	        }
		}

        return false;
    }

    /// <summary>
    /// [2012.04.16] _UpdateBattleRun
    /// 전투 진행 정책을 실행한다.
    /// </summary>
    protected override void _UpdateBattleRun()
    {
        // Each step in the chain below returns true when it used up this turn, and the && operator
        // skips the later steps. Only when none of them acts are the attackers chosen from the
        // character list.
        if (_fAttackWaitTime <= 0f)
        {
            //다음 턴 계산 딜레이 없음
            _fAttackWaitTime = 0f;

            //서버 공격 불가 갱신
            bool bNotAttack = false;
                
            {
                //레이드 모드 정책 실행
                if (_ProcessRaidBattleRun() == false
                    && _DeadTeamProcess() == false
                    && _bEnableAttackProcess
                    && _ProcessCounterAttackAction() == false    // 반격 액션!
                    && _ProcessUsePlayerSkill() == false)		// 예약 스킬 사용
                {
                    //이번턴 공격자 선정
                    _UpdateCharacterObjectList();

                    // Set only when every chain step returned false. The normal attack order below
                    // is refreshed only when the flag stays false, that is when an earlier step
                    // used the turn.
                    bNotAttack = true;
                }
            }

            //어빌리티 제거 목록 갱신 -> 어빌리티의 턴 관잔을 처리
            foreach (fcServerTeam teamlist in _TeamList)
            {
				// Null slots appear after a sector is cleared, because the monster team is removed
				// then.
				if (teamlist == null)
				{
					continue;
				}
                teamlist.UpdateRemoveAbnormalList();
            }

            //다음 공격자 선정
            if (bNotAttack == false && _bEnableAttackProcess)
            {
                _NormalAttackOrderInfo.UpdateNormalAttackOrderList(_TeamList);
            }
        }
        else	// 서버 공격 딜레이
        {
            // The wait set by rewards, raid power-ups and other steps counts down by frame time
            // until the next turn can run.
            _fAttackWaitTime -= Time.deltaTime;
        }

        // The player team's auto-battle setting is copied from the user config on every frame, so
        // changes apply at once.
        if (_bEnableAttackProcess)
        {
            // 튜토리얼은 플레이어 팀의 AI자동 사용을 여기서 처리
            _TeamList[(int)fcE_TEAM_INFO.Player].m_bAutoBattle = fcUserConfig.Instance.m_bAutoBattle;

            // 구형 스킬 AI 갱신
            _UpdateUseAiSkill();
        }
    }


    #endregion      // 전투 진행



    /// <summary>
    /// [2012.10.09] UseFixedCastingSkill
    /// 타겟 스킬을 타겟이 고정된 상태로 사용!
    /// </summary>
    public fcE_USESKILL_NAK_TYPE UseFixedCastingSkill(int teamID, int iIndex, bool bUseAI, fcDAMAGE_TYPE eDamageType = fcDAMAGE_TYPE.Normal,
                                                        List<int> listTargets = null, bool bFixedDeadDamage = false)
    {
        //서버 타임으로 바로 사용한다.

        fcServerTeam team = (fcServerTeam)_TeamList[teamID];
        // Unlike UsePlayerSkill, this method does not run _CheckUseEnableSkill and does not reject
        // a repeat of the same skill index; any earlier reservation for the team is replaced.
        if (team == null)
            return fcE_USESKILL_NAK_TYPE.NotSkill;


        //사용할 스킬을 찾는다.
        fcDataInfoSkill dataSkill = team.m_SkillControl.GetUseSkill(iIndex);
        if (dataSkill == null)
            return fcE_USESKILL_NAK_TYPE.NotSkill;

        //사용하려는 팀 대기 목록에 있으면 목록에서 삭제 해 준다.
        foreach (fcUsePlayerSkillInfo reservedUseSkill in _ReservedPlayerSkillList)
        {
            // The loop breaks right after Remove, so the enumerator never moves on after the list
            // has changed.
            if (reservedUseSkill.m_Team == team)
            {
                _ReservedPlayerSkillList.Remove(reservedUseSkill);
                break;
            }
        }

        fcUsePlayerSkillInfo useSkillInfo = new fcUsePlayerSkillInfo();
        useSkillInfo.m_Team = team;
        useSkillInfo.m_iSkillIndex = iIndex;
        useSkillInfo.m_bUseAI = bUseAI;

        // 고정 타겟.
        useSkillInfo.m_bFixedDamageType = true;
        // The damage type, and whether damage is fixed as dead damage, are set on the reservation
        // instead of being worked out when the skill fires.
        useSkillInfo.m_bFixedDeadDamage = bFixedDeadDamage;
        useSkillInfo.m_eDamageType = eDamageType;

        if (listTargets != null && listTargets.Count > 0)
        {
            // The targets are copied into a new list, so later changes to the caller's list do not
            // affect the reservation; a null or empty list leaves the target list unset.
            useSkillInfo.m_FixedTargetList = new List<int>();
            useSkillInfo.m_FixedTargetList.AddRange(listTargets);
        }

        _ReservedPlayerSkillList.Add(useSkillInfo);
        // The team is marked as waiting on a skill until the reservation is used.
        team.m_SkillControl.SetSkillWait(true);

        // Only team ID 0 gets a SkillWait acknowledgement through the message queue.
        if (team.p_iTeamID == 0)
        {
            fcGameMessageManager.Instance.AddMessage(
                new fcGM_Net_BattleUsePlayerSkillAck(fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.SkillWait, iIndex), false
                );
        }

        return fcE_USESKILL_NAK_TYPE.None;
    }




    /// <summary>
    /// [2012.09.14] UsePlayerSkill
    /// 스킬 사용 가능한 경우 예약 스킬 목록에 넣는다.
    /// </summary>
    public override fcE_USESKILL_NAK_TYPE UsePlayerSkill(int teamID, int iIndex, bool bUseAI)
    {
        // 서버 타임에 바뀌어서 바로 스킬 사용
        fcServerTeam team = (fcServerTeam)_TeamList[teamID];
        if (team == null)
            return fcE_USESKILL_NAK_TYPE.NotSkill;

        //사용할 스킬을 찾는다.
        fcDataInfoSkill dataSkill = team.m_SkillControl.GetUseSkill(iIndex);
        if (dataSkill == null)
            return fcE_USESKILL_NAK_TYPE.NotSkill;

        // The hero that owns the skill is checked for usability first, and any refusal code is
        // returned without touching the reservation list.
        fcServerCharacterObject useHero = (fcServerCharacterObject)team.m_SkillControl.GetUseSkillHero(iIndex);
        fcE_USESKILL_NAK_TYPE eReturnVal = _CheckUseEnableSkill(useHero, dataSkill, bUseAI);
        if (eReturnVal != fcE_USESKILL_NAK_TYPE.None) return eReturnVal;

        // 사용하려는 팀 대기 목록에 있으면 목록에서 삭제 해 준다.
        foreach (fcUsePlayerSkillInfo reservedUseSkill in _ReservedPlayerSkillList)
        {
            if (reservedUseSkill.m_Team == team)
            {
                // Asking again for the skill index the team already has reserved is refused with
                // AlreadySkill; a different index replaces the old reservation.
                if (reservedUseSkill.m_iSkillIndex == iIndex)
                {
                    return fcE_USESKILL_NAK_TYPE.AlreadySkill;
                }

                _ReservedPlayerSkillList.Remove(reservedUseSkill);
                break;
            }
        }

        fcUsePlayerSkillInfo useSkillInfo = new fcUsePlayerSkillInfo();
        useSkillInfo.m_Team = team;
        useSkillInfo.m_iSkillIndex = iIndex;
        useSkillInfo.m_bUseAI = bUseAI;
        // The all-critical flag is captured now, so changing it later does not alter reservations
        // already queued.
        useSkillInfo.m_bFixedAllCritical = _bEnableAllSkillCritical;

        _ReservedPlayerSkillList.Add(useSkillInfo);
        team.m_SkillControl.SetSkillWait(true);

        if (team.p_iTeamID == 0)
        {
            fcGameMessageManager.Instance.AddMessage(
                new fcGM_Net_BattleUsePlayerSkillAck(fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.SkillWait, iIndex), false
                );
        }

        return fcE_USESKILL_NAK_TYPE.None;
    }


   

    #endregion  // Member Methods
}


#endregion
