/*
 * Runs the scripted prologue battle as a step machine: Update is polled and advances
 * m_iTutorialStep through the fcE_TUTORIAL_SCRIPT_STEP values, each step waiting on battle state,
 * the battle manager's teams and one of several elapsed timers. It toggles battle-room flags,
 * plays scenario cut scenes and swaps the player team. The constructor loads the planet data and
 * two team lineups from it. ChangeScene moves the machine from Ready to Start once the battle
 * scene loads. ClickButton and the auto-cast fallback in Update both reserve the highlighted skill
 * stored in _iUseSkillIndex. When the boss step ends, a completion request goes to the server, and
 * Update reports the tutorial as finished once the player info shows it completed.
 */
using UnityEngine;

using System.Collections.Generic;

/**
 * @brief Tutorial class
*/
public class fcTutorial_PrologueBattle : fcTutorial 
{
	// 튜토리얼 전투맵(피월드 전용맵) 키 값 (맵키값(2자리) + 파트번호(2자리) + 섹터키값(4자리))
	private const int	_iTutorialPlanetKey			= 111;
	// 몬스터팀 미션
	private const int	_iMonsterTeamMissionNum		= 1;
	/// <summary>
	/// Mission number whose lineups are read from the same planet data as monster teams but are
	/// built as the player side; entry 0 is the opening team and entry 1 replaces it at the
	/// PlayerTeamCreate step.
	/// </summary>
	private const int	_iPlayerTeamMissionNum		= 100;

	/// <summary>
	/// Limit on _scJumpEndingTimer, which is reset when Intro completes; past this value, any step
	/// strictly between 1_StartSector and BossPhaseEnd is forced to BossPhaseStart once.
	/// </summary>
	private const float _fJumpEndingBattleTime		= 220.0f;

	/// <summary>
	/// Set to 1 when sector 2 starts and exposed through p_iMonsterPhase; nothing in this class
	/// reads it back.
	/// </summary>
	private int			_iMonsterPhase			= 0;
	/// <summary>
	/// Index into _PlayerTeamPhaseList used by _InitPlayerTeamObject: 0 for the first team, 1 after
	/// the player team is replaced.
	/// </summary>
	private int			_iPlayerPhase			= 0;
	/// <summary>
	/// Planet data for _iTutorialPlanetKey; stays null if the lookup fails, and then both phase
	/// lists remain empty.
	/// </summary>
	private fcDataInfoPlanet	_DataPlanet			= null;
	/// <summary>
	/// Client-side player team and its server-side twin; both are rebuilt together by
	/// _InitPlayerTeamObject and dropped together by _DestroyBattlePlayerTeam.
	/// </summary>
	private fcTeam				_PlayerTeam			= null;
	private fcServerTeam		_ServerPlayerTeam	= null;

	/// <summary>
	/// Set when the server team reports all dead while the client team still counts live members,
	/// so the boss step can end without waiting for those characters.
	/// </summary>
	private bool				_bPassedEnding		= false;
	/// <summary>
	/// One-shot guard so the 220 time-out jump happens once; it also counts as an ending condition
	/// in the boss step.
	/// </summary>
	private bool				_bJumpEnding		= false;

	/// <summary>
	/// Skill slot the tutorial is steering the player to; stays -1 until _EnableTutorialSkillButton
	/// stores a button value, and ClickButton, the auto-cast fallback and both skill checks read
	/// it.
	/// </summary>
	private int					_iUseSkillIndex		= -1;

	/// <summary>
	/// Filled by the constructor from the planet's mission lists; replaced by whatever
	/// GetMissionMonsterList returns.
	/// </summary>
	private List<fcDataInfoMonsterTeam> _MonsterTeamPhaseList = new List<fcDataInfoMonsterTeam>();
	private List<fcDataInfoMonsterTeam> _PlayerTeamPhaseList = new List<fcDataInfoMonsterTeam>();

	/// <summary>
	/// One-shot flag so the auto zoom is applied only on the first frame that meets its conditions.
	/// </summary>
	private bool						_bRunCameraZoom = true;

	/// <summary>
	/// Shared by every step's delay through _CheckElapsedTime; Reset on it is called only when
	/// Intro completes.
	/// </summary>
	private fcElapsedTimer				_scStepTimer = new fcElapsedTimer();
	/// <summary>
	/// Separate timers so periodic logging, the 15.0 fallback, the 220 time-out and the 5.0
	/// auto-cast wait do not disturb the step delay timer.
	/// </summary>
	private fcElapsedTimer				_scDeadLogTimer = new fcElapsedTimer();
	private fcElapsedTimer				_scPassedEndingTimer = new fcElapsedTimer();
	private fcElapsedTimer				_scJumpEndingTimer  = new fcElapsedTimer();
	private fcElapsedTimer				_scSkillAutoCastingTimer = new fcElapsedTimer();

	///< Defalut Controller
	public fcTutorial_PrologueBattle()
	{
		// Marks this tutorial as single play with no follow-up mission.
		m_iTutorialIndex	= (int)fcE_TUTORIAL_TYPE.PrologueBattle;
		m_bSinglePlay		= true;
		m_bNextMission		= false;

		// 튜토리얼 전투맵(멕시코 전용맵) 키 값 (맵키값(2자리) + 파트번호(2자리) + 섹터키값(4자리))
		_DataPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(_iTutorialPlanetKey, fcE_DATAINFO_TYPE.Planet);
		// Returning here leaves both phase lists as the empty lists from their initializers, so a
		// later _InitPlayerTeamObject logs an invalid phase instead of indexing.
		if( _DataPlanet == null ) {
			fcDebug.LogError("Not found 'Planet' data. [PrologueBattle Planet] : ( "+_iTutorialPlanetKey+" )" ); ;
			return;
		}

		///< Stamina 사용 안함.
		_DataPlanet.m_bUseStamina = false;

		// Monster-side lineups for mission 1; a missing list is only logged.
		_MonsterTeamPhaseList = _DataPlanet.GetMissionMonsterList(_iMonsterTeamMissionNum);
		if( _MonsterTeamPhaseList == null ) {
			fcDebug.LogError("Not found 'MonsterTeam' data. [PrologueBattle MonsterTeam] : ( "+_iMonsterTeamMissionNum+" )");
		}

		// Player-side lineups; _InitPlayerTeamObject indexes this list by _iPlayerPhase.
		_PlayerTeamPhaseList = _DataPlanet.GetMissionMonsterList(_iPlayerTeamMissionNum);
		if( _PlayerTeamPhaseList == null ) {
			fcDebug.LogError("Not found 'MonsterTeam' data. [PrologueBattle PlayerTeam] : ( "+_iPlayerTeamMissionNum+" )" );
		}
	}

	#region 외부 인터페이스 함수들 - get/set

	///< 몬스터팀 페이지 전환 수.
	public int p_iMonsterPhase{ get{ return _iMonsterPhase; } }

	#endregion

	#region 내부 지원 함수들

	///< Step Timer에 시간 설정.
	private bool	_CheckElapsedTime( float fTime )
	{
		// Every step's delay goes through this one timer, so the waits of 1.0 to 4.0 are all
		// measured on _scStepTimer.
		return _scStepTimer.CheckElapsedTime( fTime );
	}

	#endregion

	#region 외부 인터페이스 함수들.

	///< Call when Game start
	public override void		Start()
	{ 
	}

	/// Tutorial name return 함수
	public override string 		GetName()
	{ 
		// Fixed name of this tutorial.
		return "PrologueBattle"; 
	}

	///< Update, return : isLive
	public override bool		Update()
	{
		//----------------------------
		//-- Tutorial step별 UI 터치 처리
		//----------------------------

		if( m_iTutorialStep > (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_1_StartSector &&
			m_iTutorialStep <  (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_BossPhaseEnd   &&
			!_bJumpEnding && _scJumpEndingTimer.CheckElapsedTime( _fJumpEndingBattleTime ) )
		{
			// Time-out escape: with step between the two bounds and 220 elapsed since Intro, jump
			// to BossPhaseStart, where _bJumpEnding lets the ending trigger even with enemies
			// alive.
			fcDebug.Log( "PrologueBattle : jump ending. CurrentStep("+m_iTutorialStep.ToString()+")" );
			m_iTutorialStep = (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_BossPhaseStart;
			_bJumpEnding = true;
		}

		// Applies the battle camera zoom once, after Ready, on the first frame the room is in Move
		// status and the battle camera object is active.
		if( m_iTutorialStep > (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Ready &&
			_bRunCameraZoom && fcTutorialBattleManager.Instance.p_BattleRoom.p_eBattleStatus == fcE_BATTLE_STATUS.Move && 
			fcSingleton<fcUIManager>.Instance.m_H_BattleCamera.activeInHierarchy )
		{
			_bRunCameraZoom = false;
			fcCameraControl scCameraControl = fcSingleton<fcUIManager>.Instance.m_H_BattleCamera.GetComponent<fcCameraControl>();
			scCameraControl.SetAutoZoom( 13.91f );
		}

		// Intro waits until the intro has stopped playing, loaded level is 2 and the common run
		// check passes; then it resets counters and timers, starts the stage and builds the first
		// player team.
		if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.Intro ) {
			if(	!fcSingleton<fcTutorialManager>.Instance.p_bPlayIntro &&
				fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 &&
				fcTutorial.CheckRunCommon() ) {
				_iMonsterPhase = 0;
				_iPlayerPhase = 0;
				_iUseSkillIndex = -1;

				_scStepTimer.Reset();
				_scDeadLogTimer.Reset();
				_scPassedEndingTimer.Reset();
				_scJumpEndingTimer.Reset();
				_scSkillAutoCastingTimer.Reset();

				// Set to Ready before the stage starts because ChangeScene only advances to Start
				// while the step equals Ready.
				m_iTutorialStep = (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Ready;

				// Starts the stage with the monster lineup of mission 1 on the tutorial planet.
				fcTutorialBattleManager.Instance.StartTutorialBattleStage(_iTutorialPlanetKey, _iMonsterTeamMissionNum);

				// Sets the battle room's first-run flag before the player team is built.
				fcTutorialBattleManager.Instance.p_BattleRoom._bEnableFirstRun = true;

				// Builds phase 0 team data only; bCreateObject is false, so no game objects or
				// skill buttons are made here.
				_InitPlayerTeamObject();

				// Forces battle settings for the tutorial: manual play, 2x speed only, no turn
				// list, no auto repeat, and a fixed battleground camera zoom of 12.56.
				fcSingleton<fcUserConfig>.Instance.m_bAutoBattle = false;
				fcSingleton<fcUserConfig>.Instance.m_bSpeed2X = true;
				fcSingleton<fcUserConfig>.Instance.m_bSpeed4X = false;
				fcSingleton<fcUserConfig>.Instance.m_bTurnList = false;
				fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle = false;
				fcSingleton<fcUserConfig>.Instance.m_fCameraZoom[(int)fcUserConfig.fcUserConfigBattle.BattleGround] = 12.56f;

				// input button을 m_bAutoBattle false 처리 후 tutorial box에 focus 시켜 Tutorial Action실행
				fcSingleton<fcUIManager>.Instance.SetTutorialPanelAnchor( UIAnchor.Side.BottomRight, UIAnchor.Side.BottomRight, true );
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Start ) {
			// Waits until the room reports Run and 2.0 has elapsed on the step timer.
			if( fcTutorialBattleManager.Instance.p_BattleRoom.p_eBattleStatus == fcE_BATTLE_STATUS.Run &&
				_CheckElapsedTime(2.0f) )
			{
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
				StartScenarioCutScene((int)fcE_SCENARIO_STEP.START_LERITORIA_CREATE_COIN);		///< 레리토리아 코인 출현 대사.
				// Holds the room in sector 1 and makes every skill critical for the rest of the
				// battle.
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableNextBattleSector = false;
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAllSkillCritical = true;

				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_1_StartSector ) {
			// After 1.0, lets attacks start in sector 1.
			if( _CheckElapsedTime(1.0f) ) {
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = true;

				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_1_MonsterDie ) {
			// Sector 1 ends when team 1 has no live characters and 4.0 has elapsed; attacks stop
			// and moving to the next sector is allowed again.
			if( fcTutorialBattleManager.Instance.p_BattleRoom.p_iCurrentSector == 1 &&
				fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount() == 0 &&
				_CheckElapsedTime(4.0f) )
			{
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = false;
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableNextBattleSector = true;

				StartScenarioCutScene((int)fcE_SCENARIO_STEP.SECTOR1_END);		
				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_2_StartSector ) {
			// Waits for the room to reach sector 2, then re-enables attacks.
			if( fcTutorialBattleManager.Instance.p_BattleRoom.p_iCurrentSector == 2 &&
				_CheckElapsedTime(1.0f) )
			{
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );

				_iMonsterPhase = 1;

				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = true;

				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_2_Player_Die ) {
			// Once team 0 has no live characters, attacks are turned off every frame, and the cut
			// scene plays only after 2.0 more.
			if( fcTutorialBattleManager.Instance.m_TeamList[0].LiveCount() == 0 ) {
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = false;

				if(	_CheckElapsedTime(2.0f) ) {
					fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
					StartScenarioCutScene( (int)fcE_SCENARIO_STEP.UNKNOWN_APPEAR  );		///< 알 수 없는 자 등장.
					m_iTutorialStep++;
				}
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_PlayerTeamCreate ) {
			// Runs once, with no wait: drops the current player team, builds phase 1 with game
			// objects and skill buttons, then blocks skill clicks and skill cancelling.
			fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
			_iPlayerPhase = 1;
			_DestroyBattlePlayerTeam();
			_InitPlayerTeamObject( true );

			_EnablePlayerSkill( false );
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableCancelSkill = false; 

			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Player_Appear ) {
			// Plays the team appearance cut scene after 2.0.
			if( _CheckElapsedTime(2.0f) ) {
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
				StartScenarioCutScene( (int)fcE_SCENARIO_STEP.LPLAYER_TEAM_APPEAR );		///< 레리토리아 - 플레이어 팀 등장
				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_SpecialWeapon_Create ) {
			// Pass-through step; it only logs and advances.
			fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Color_Skill_gear ) {
			// Stops the room's own skill use, enables the buttons, focuses button PrologueBattle_1
			// (which also sets _iUseSkillIndex) and turns UI input off.
			fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillProcess = false;
			_EnablePlayerSkill( true );
			_EnableTutorialSkillButton( (int)fcE_TUTORIAL_SCRIPT_CLICK_BUTTON.PrologueBattle_1 );
			
			//---------------------
			///< Hold touch
			UICamera.useInput = false;
			//---------------------
			
			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Color_Skill ) {
			// Advances once the chosen skill is reserved; until then input is turned back on each
			// frame, and after 5.0 on _scSkillAutoCastingTimer the UI is cleared and the skill is
			// cast for the player if not already reserved.
			if( _IsEnableReservedSkill() ) {
				fcUIManager.m_BattleUI.p_scCurrentRunningSkill.SetTutorialSkillRunningHelp();
				//---------------------
				///< Hold touch
				UICamera.useInput = false;
				//---------------------

				m_iTutorialStep++;
			}
			else {
				if(	_scSkillAutoCastingTimer.CheckElapsedTime(5.0f)) {
					fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
					fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
					fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();

					// Skipping when already reserved avoids issuing the skill twice if a click
					// landed in the same frame.
					if( !fcTutorialBattleManager.Instance.p_BattleRoom.IsReservedPlayerSkill( 0, _iUseSkillIndex ) ) {
						fcTutorialBattleManager.Instance.p_BattleRoom.UsePlayerSkill( 0, _iUseSkillIndex, false );
					
						fcUIManager.m_BattleUI.ShowSkillButtonTouchEffect( _iUseSkillIndex ); 
						_EnablePlayerSkill( false );
					}
				}

				//---------------------
				///< Hold touch
				UICamera.useInput = true;
				//---------------------
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Color_Appear ) {
			// Waits until the chosen skill's run cool time reports true and 2.0 has elapsed, then
			// plays dialogue, fires the fixed monster skill and lets the monster side use skills
			// by AI.
			if( _IsUsedSkill() && _CheckElapsedTime(2.0f) ) {
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );

				//---------------------
				///< Hold touch
				UICamera.useInput = true;
				//---------------------

				StartScenarioCutScene((int)fcE_SCENARIO_STEP.START_DAMIEN_HOPE_GUNS);						///< 대사 재생.

				_PlayFixedEnemyDeadSkill();
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillAI = true;

				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_PlayerHeroDie ) {
			// _CheckDiedPlayerHero is true when team 0's live count equals 3; attacks stop at once
			// and the next cut scene waits 2.0.
			if( _CheckDiedPlayerHero() ) {
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = false;

				if(	_CheckElapsedTime(2.0f) ) {
					fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
					StartScenarioCutScene((int)fcE_SCENARIO_STEP.START_SITUATION_OR_END_DIALOGUE);						///< 상황대사. or 엔딩 상황대사.

					m_iTutorialStep++;
				}
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_ControlSkill_Choice ) {
			// Pass-through step; it only logs and advances.
			fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_ControlSkill_Button ) {
			// Same setup as the first skill lesson but focuses button PrologueBattle_2.
			fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillProcess = false;

			_EnablePlayerSkill( true );
			_EnableTutorialSkillButton( (int)fcE_TUTORIAL_SCRIPT_CLICK_BUTTON.PrologueBattle_2 );
			
			//---------------------
			///< Hold touch
			UICamera.useInput = false;
			//---------------------

			m_iTutorialStep++;
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_ControlSkill_Voltix ) {
			// On reservation this step turns the room's skill use and attacks back on; the else
			// branch is the same 5.0 auto-cast fallback as Color_Skill.
			if( _IsEnableReservedSkill() ) {

				// Skill use was turned off at the ControlSkill_Button step, so the reserved skill
				// can only be processed once this is true again.
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillProcess = true;
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = true;

				//---------------------
				///< Hold touch
				UICamera.useInput = false;
				//---------------------

				m_iTutorialStep++;
			}
			else {
				// Uses the same _scSkillAutoCastingTimer as Color_Skill, which is not reset
				// between the two steps.
				if(	_scSkillAutoCastingTimer.CheckElapsedTime(5.0f)) {
					fcSingleton<fcUIManager>.Instance.ClearOnlyUI();
					fcSingleton<fcUIManager>.Instance.CloseTutorialBox();
					fcSingleton<fcUIManager>.Instance.CloseTutorialFocus();

					if( !fcTutorialBattleManager.Instance.p_BattleRoom.IsReservedPlayerSkill( 0, _iUseSkillIndex ) ) {
						fcTutorialBattleManager.Instance.p_BattleRoom.UsePlayerSkill( 0, _iUseSkillIndex, false );
					
						fcUIManager.m_BattleUI.ShowSkillButtonTouchEffect( _iUseSkillIndex); 
						_EnablePlayerSkill( false );
					}
				}

				//---------------------
				///< Hold touch
				UICamera.useInput = true;
				//---------------------
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_ControlSkill_Appear ) {
			// After the second skill runs, skill buttons and skill cancelling are enabled again
			// for free play.
			if( _IsUsedSkill() && _CheckElapsedTime(2.0f) ) {
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );

				//---------------------
				///< Hold touch
				UICamera.useInput = true;
				//---------------------

				StartScenarioCutScene((int)fcE_SCENARIO_STEP.START_LAL_ISAND_ALONSO_GLORY);		///< 대사 재생.

				_EnablePlayerSkill( true );
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableCancelSkill = true; 

				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_BossPhaseStart ) {

			// 아처는 죽었지만 다른 캐릭터들이 살아있을사 생존캐릭터 제거.
			if( _scDeadLogTimer.CheckElapsedTime(5.0f ) ) {
				// Logs the enemy live count whenever _scDeadLogTimer reports 5.0 elapsed.
				fcDebug.Log( "PrologueBattle : live enemey count("+fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount().ToString()+")" );
			}

			// Fallback: the server team is all dead but the client team still counts live members,
			// and 15.0 has elapsed on its own timer, so the ending is forced.
			if( fcTutorialBattleManager.Instance.p_BattleRoom._TeamList[1].CheckAllDead() == true &&
				fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount() != 0 &&
				_scPassedEndingTimer.CheckElapsedTime( 15.0f ) ) {
				fcDebug.Log( "PrologueBattle : checked PassedEnding(1) - Live("+fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount().ToString()+")" );
				_bPassedEnding = true;
			}

			// Ending trigger: no live enemies, the forced flag, or the time-out jump; after 4.0,
			// any enemy still alive gets 0 HP and its UI updated, the slot 3 boss fades and is
			// stunned, and the others are destroyed at once.
			if( fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount() == 0 || _bPassedEnding || _bJumpEnding ) {
				if(	_CheckElapsedTime(4.0f) ) {
					fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );

					for( int i=0; i<(int)fcE_FORMATION.FormationMax; ++i ) {
						// Empty slots and characters whose game object is already gone are
						// skipped.
						fcCharacterObject scCharacterObject = fcTutorialBattleManager.Instance.m_TeamList[1].GetCharacter(i);
						if( scCharacterObject == null || scCharacterObject.m_GameObject == null )
							continue;

						// 죽였으나 살아있는 상태일때
						if( scCharacterObject.p_bLive ) {
							// Only HP and the UI are changed here; no death handling is called for
							// these characters.
							scCharacterObject.p_iHP = 0;

							fcUIManager.m_BattleUI.UpdateAbnormal( scCharacterObject );
							fcUIManager.m_BattleUI.UpdateHpGauge( scCharacterObject ); 
						}

						// Slot 3 is kept, fading over 2.0 and playing Stun unless already in it,
						// so BossPhaseEnd can remove it later.
						if( i == 3 ) {
							scCharacterObject.FadeAlpha( 2.0f, 1.0f );		///< bosss는 페이드 효과 발생.

							if( scCharacterObject.m_AnimationController != null  &&
								scCharacterObject.m_AnimationController.p_CurrentAnimationName != "Stun" )
								scCharacterObject.m_AnimationController.Play( "Stun", string.Empty, 0.3f );

						}
						else {
							// Every non-boss slot is destroyed, whether it was alive or not.
							scCharacterObject.DestroyGameObject();	///< 나머지는 즉시 제거.
						}
					}

					// Ending cut scene; the step advances in the same frame.
					StartScenarioCutScene((int)fcE_SCENARIO_STEP.UNKNOWN_KILLING);		///< - 소년 엔딩 대사 출력. 
					m_iTutorialStep++;
				}	
			}
			else {

				// Slot 3 is read without a null check; if the boss is dead while the server team
				// still has live members, the whole monster team is killed through the room.
				fcCharacterObject scBossObject = fcTutorialBattleManager.Instance.m_TeamList[1].GetCharacter(3);
				if( !scBossObject.p_bLive &&
					!fcTutorialBattleManager.Instance.p_BattleRoom._TeamList[1].CheckAllDead() ) {
					fcDebug.Log( "PrologueBattle : boss died. excute die all." );			
					// 이미 죽었고, 몬스터팀이 살아 있으면.. 몬스터 팀 다 죽임.
					fcTutorialBattleManager.Instance.p_BattleRoom.AllDieHero( 1, true );
				}
				else if( !fcTutorialBattleManager.Instance.p_IsRunCutScene &&
						 fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount() != 0 && 
						 fcTutorialBattleManager.Instance.p_BattleRoom._TeamList[1].CheckAllDead() && !_bPassedEnding)
				{
					fcDebug.Log( "PrologueBattle : checked PassedEnding(2) - Live("+fcTutorialBattleManager.Instance.m_TeamList[1].LiveCount().ToString()+")" );
					_bPassedEnding = true;

					for( int i=0; i<(int)fcE_FORMATION.FormationMax; ++i ) {
						fcCharacterObject scCharacterObject = fcTutorialBattleManager.Instance.m_TeamList[1].GetCharacter(i);
						if( scCharacterObject == null || scCharacterObject.m_GameObject == null )
							continue;

						// 죽였으나 살아있는 상태일때
						if( scCharacterObject.p_bLive &&
							( scCharacterObject.m_AnimationController.p_CurrentAnimationName != "Death" &&
							 scCharacterObject.m_AnimationController.p_CurrentAnimationName != "Stun" ) ) {
							scCharacterObject.OnDead();

							fcUIManager.m_BattleUI.UpdateAbnormal( scCharacterObject );
							fcUIManager.m_BattleUI.UpdateHpGauge( scCharacterObject ); 	
						}
					}

				}
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_BossPhaseEnd ) {
			// Advances at once if the boss object is already gone, otherwise after 3.0, destroying
			// it first.
			fcCharacterObject scCharacterObject = fcTutorialBattleManager.Instance.m_TeamList[1].GetCharacter(3);
			if( scCharacterObject.m_GameObject == null || _CheckElapsedTime(3.0f) ) {
				if( scCharacterObject.m_GameObject != null ) {
					scCharacterObject.DestroyGameObject();
				}

				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );

				StartScenarioCutScene((int)fcE_SCENARIO_STEP.DAMIEN_ENDING_DIALOGUE);		///< 이동 불가 상태 해제 후 대사 처리. 대화창위치 확인.... bottom.
			
				// Turns off endless battle and sends the completion request for this tutorial
				// index.
				fcTutorialBattleManager.Instance.p_BattleRoom.p_bEndlessBattle = false;				///< 최종 보스가 죽고 난 뒤 Endless 상태 Off.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.CompleteTutorialReq( m_iTutorialIndex );

				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_DLG_GO_SOLO ) {
			// Waits for loaded level 2 before moving on.
			if( fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 ) {
				fcDebug.Log( "PrologueBattle : Passed TutorialStep("+m_iTutorialStep.ToString()+")" );
				m_iTutorialStep++;
			}
		}
		else if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_End ) {
			// Returning false reports the tutorial as no longer running once the player info marks
			// it completed; until then Update keeps returning true.
			if( fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) ) {
				return false;
			}
		}

		//-------------------
		// còn sống.
		return true;
	}

	/// <summary>
	/// Runnable as long as the player has not completed this tutorial; bSetTutorial is not read.
	/// </summary>
	public override bool		CheckRun( bool bSetTutorial = false ) 
	{
		if( !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial( m_iTutorialIndex ) )
			return true;

		return false;
	}

	#endregion

	///< Player 팀을 생성/초기화.
	private bool	_InitPlayerTeamObject( bool bCreateObject = false  )
	{
		// phase index확인.
		if( _iPlayerPhase < 0 || _iPlayerPhase >= _PlayerTeamPhaseList.Count ) {
			// Guards the list index; with empty lists from a failed constructor this path is taken
			// and no team is built.
			fcDebug.LogError("invalid PlayerPhase num : ( " + _iPlayerPhase + " )" );
			return false;
		}

		// 팀 객체 생성.
		_PlayerTeam = new fcTeam( (int)fcE_BATTLE_TEAM.Player );
		_ServerPlayerTeam = new fcServerTeam( (int)fcE_BATTLE_TEAM.Player );

		// 몬스터 팀 리스트에서 phase에 맞는 팀 인덱스 얻어서 객체 생성.
		fcDataInfoMonsterTeam DataMonsterTeam = _PlayerTeamPhaseList[_iPlayerPhase];
		// Walks every hero position; keys of 0 or less and keys without character data leave that
		// position empty in both teams.
		for( int position = 0; position < (int)fcE_HERO_POS.HeroPosMax; position++ ) {
			int iCharacterKey = DataMonsterTeam.m_MonsterKey[position];
			if( iCharacterKey > 0 ) {
				fcDataInfoCharacter DataCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iCharacterKey, fcE_DATAINFO_TYPE.Character);
				if( DataCharacter != null ) {
					IxlaBex.HeroInfo HeroInfo = new IxlaBex.HeroInfo();
					HeroInfo.key = (short)iCharacterKey;
					// All members take the lineup's single level, cast to short like the key.
					HeroInfo.level = (short)DataMonsterTeam.m_iLevel;

					fcCharacterObjectData scCharacterObjectData = new fcCharacterObjectData();
					scCharacterObjectData.SetData(HeroInfo);

					// Client object for the battle view, built from the same converted data as the
					// server object below.
					fcCharacterObject scCharacterObject = new fcCharacterObject(scCharacterObjectData.m_CharacterData, scCharacterObjectData.m_iUid, scCharacterObjectData.m_iLevel, fcE_HERO_STATE.None, scCharacterObjectData.m_iUpgradeLevel, scCharacterObjectData.m_iTranscendence);
					if( scCharacterObject != null ) {
						for(int i=0; i<(int)fcE_ITEM_TYPE.Max; i++){
							scCharacterObject.SetItem( (fcE_ITEM_TYPE)i, scCharacterObjectData.m_ItemKey[i] );
						}
						scCharacterObject.InitState( false, false, false, false );
						_PlayerTeam.SetCharacter((int)position, scCharacterObject);
					}
					
					// Server-side twin with the same items and state, placed at the same position
					// in _ServerPlayerTeam.
					fcServerCharacterObject scServerCharacterObject = new fcServerCharacterObject(scCharacterObjectData.m_CharacterData, scCharacterObjectData.m_iUid, scCharacterObjectData.m_iLevel, fcE_HERO_STATE.None, scCharacterObjectData.m_iUpgradeLevel, scCharacterObjectData.m_iTranscendence);
					if( scServerCharacterObject != null ) {
						for(int i=0; i<(int)fcE_ITEM_TYPE.Max; i++){
							scServerCharacterObject.SetItem( (fcE_ITEM_TYPE)i, scCharacterObjectData.m_ItemKey[i] );
						}
						scServerCharacterObject.InitState( false, false, false, false );
						_ServerPlayerTeam.SetCharacter((int)position, scServerCharacterObject, false );
					}
				}
			}
		}

		// Registers the client team with the player info and the battle manager under the Player
		// team index.
		fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam = _PlayerTeam;     ///< 튜토리얼 전용
		fcTutorialBattleManager.Instance.SetPlayerTeam( (int)fcE_BATTLE_TEAM.Player, _PlayerTeam );			///< 튜토리얼 팀 셋팅.

		//----------------
		///< [ 서버 ]BattleRoom input 객체 생성.
		_ServerPlayerTeam.SetBattleRoom( fcTutorialBattleManager.Instance.p_BattleRoom );
		// The server team is linked to the room and then stored in the room's Player slot,
		// replacing any earlier team there.
		fcTutorialBattleManager.Instance.p_BattleRoom._TeamList[(int)fcE_BATTLE_TEAM.Player] = _ServerPlayerTeam;

		// Only the phase 1 rebuild passes true; it resets and rebuilds the skill UI, creates the
		// game objects and plays the win-to-idle animation with the appear effect.
		if( bCreateObject ) {
			fcUIManager.m_BattleUI.ResetSkillButton();
			fcUIManager.m_BattleUI.InitSkill();
			
			//-----------------------------
			///< ★ 중요: 오브젝트를 활성화 한 후에 스킬 객체에 셋팅해줘야됨.
			fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.InitCharacterState();
			fcTutorialBattleManager.Instance.CreateTeamGameObject( (int)fcE_BATTLE_TEAM.Player, true );

			///< 플레이어 스킬.
			for( int i=0; i<(int)fcE_GAME_VALUE.MaxSkillCount; ++i ) {
				// Resets the timer of every skill slot so the new team starts with fresh skills.
				fcTutorialBattleManager.Instance.p_PlayerSkillInfo.InitSkillTime(i);
			}

			fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.SetAnimation( "Win", "Idle", false );
			fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam.CreateBattleEffect( fcE_BATTLE_EFFECT.Appear, fcE_CHARACTER_EFFECT_POSITION.BasePosition );

			//-------------
			///< UI창에 스킬 버튼 초기화.
			for( int i=0; i<(int)fcE_GAME_VALUE.MaxSkillCount; ++i ) {
				fcDataInfoSkill DataSkill = fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetUseSkill(i);
				fcCharacterObject scCharacterObject = fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetUseSkillHero(i);
				// Binds each skill slot to its hero and skill; the last argument is true for slots
				// 0 to 4 and false for the rest.
				fcUIManager.m_BattleUI.SetSkillButton( scCharacterObject, DataSkill, i, (i<5)?true:false );
			}
		}

		fcDebug.Log( "_InitPlayerTeamObject() success : "+_PlayerTeam );
		return true;
	}

	///< Destroy BattlePlayerTeam
	private void	_DestroyBattlePlayerTeam()
	{
		// Destroys the client characters and clears the player info reference so nothing keeps the
		// old team.
		if( _PlayerTeam != null ) {
			_PlayerTeam.DestroyCharacter( false );
			_PlayerTeam = null;
			fcSingleton<fcPlayerInfo>.Instance.m_BattlePlayerTeam = null;	///< 튜토리얼 BattlePlayerTeam 초기화.	
		}

		if( _ServerPlayerTeam != null ) {
			// Detaches the server team from the room before dropping it; the room's team slot is
			// replaced by the next _InitPlayerTeamObject.
			_ServerPlayerTeam.SetBattleRoom( null );	
			_ServerPlayerTeam = null;
		}
	}

	///< 몬스터 팀을 생성/초기화.
	private bool	_InitBattleTeamObject( int iPhase, List<fcDataInfoMonsterTeam> PhaseTeamList, int iTeamID )
	{
		// Returns false for a phase outside the list; no enemy team is set in that case.
		if( iPhase < 0 || iPhase >= PhaseTeamList.Count ) {
			return false;
		}

		// 몬스터 팀 리스트에서 phase에 맞는 팀 인덱스 얻어서 객체 생성.
		fcDataInfoMonsterTeam DataMonsterTeam = PhaseTeamList[iPhase];
		// Array sized by MaxMonsterCount but filled by hero position, so HeroPosMax must not
		// exceed MaxMonsterCount; empty positions stay null.
		fcCharacterObjectData[] scCharacterObjectData = new fcCharacterObjectData[(int)fcE_GAME_VALUE.MaxMonsterCount];

		for( int position = 0; position < (int)fcE_HERO_POS.HeroPosMax; position++ ) {
			int iCharacterKey = DataMonsterTeam.m_MonsterKey[position];
			if( iCharacterKey > 0 ) {
				fcDataInfoCharacter DataCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iCharacterKey, fcE_DATAINFO_TYPE.Character);
				if( DataCharacter != null ) {
					IxlaBex.HeroInfo HeroInfo	= new IxlaBex.HeroInfo();
					HeroInfo.key				= (short)iCharacterKey;
					HeroInfo.level				= (short)DataMonsterTeam.m_iLevel;

					scCharacterObjectData[(int)position] = new fcCharacterObjectData();
					scCharacterObjectData[(int)position].SetData(HeroInfo);
				}
			}
		}

		// Hands the sparse array to the battle manager as the team with iTeamID.
		fcTutorialBattleManager.Instance.SetEnemyTeam( scCharacterObjectData, iTeamID, true );

		return true;
	}

	///< Shortcut List에서 Battle Start시.
	public override void ChangeScene( int iLoadedLevel, int iSceneType, int iPart )
	{
		// Acts only when level 8 loads while the step is Ready; the room becomes endless with
		// attacks and monster skill AI off until the sector steps turn them on.
		if( iLoadedLevel == 8 && m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Ready ) {		///< 전투맵
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEndlessBattle = true;            ///< 엔들리스 전투상태.
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableAttackProcess = false;			///< 전투 진행 Off.
			fcTutorialBattleManager.Instance.p_BattleRoom.p_bEnableUseSkillAI = false;				///< 몬스터팀 스킬사용 Off.

			m_iTutorialStep = (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Start;
		}
	}

	///< 시나리오 읽기 - 함수 반환값 : 시나리오 중이면 true, 아니면 false
	private bool StartScenarioCutScene( int iIndex )
	{

		// 시나리오 검색
		if( !fcUIManager.m_BattleUI.p_scScenario.IsScenario ) {
			// Collects the scenario for this planet and index only when none is active; if one is
			// already running, the call returns true and the requested index is not started.
			fcUIManager.m_BattleUI.p_scScenario.CollectScenario( _iTutorialPlanetKey, iIndex );

			// 시나리오가 했다면
			if( fcUIManager.m_BattleUI.p_scScenario.IsScenario ) {
				// 전투 멈춤
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq( fcE_BATTLE_SPEED_TYPE.Stop );

				// 시나리오 설정
				fcUIManager.m_BattleUI.p_scScenario.SetNextScenario();
				
				// A scenario was found, so battle time is stopped by a request before the first
				// line is shown.
				return true;
			}
		}
		else
			return true;

		// False means no scenario exists for this index and the battle keeps running.
		return false;
	}

	///< 튜토리얼 스킬버튼 숨기기.
	private void _EnablePlayerSkill( bool bEnable )
	{
		// 스킬 버튼 객체.
		for( int i=0; i<(int)fcE_GAME_VALUE.MaxSkillCount; ++i ) {
			// Only slots with a skill assigned are touched; the button collider is switched so the
			// button stays visible but ignores or accepts taps.
			if( fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetUseSkill(i) != null ) {
				GameObject SkillButtonObject = fcUIManager.m_BattleUI.GetSkillButtonUI(i);
				if( SkillButtonObject != null ) {
					SkillButtonObject.GetComponent<Collider>().enabled = bEnable;
				}
			}
		}
	}

	///< 버튼 컨트롤 클릭 전달
	public override void	ClickButton()
	{
		// Handles the focused button only during the two skill lessons; it reserves the skill
		// unless already reserved, shows the touch effect, locks all buttons and input, and asks
		// for a 1.0 delay.
		if( m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_Color_Skill ||
			m_iTutorialStep == (int)fcE_TUTORIAL_SCRIPT_STEP.PrologueBattle_ControlSkill_Voltix ) {

			if( !fcTutorialBattleManager.Instance.p_BattleRoom.IsReservedPlayerSkill( 0, _iUseSkillIndex ) ) {
				fcTutorialBattleManager.Instance.p_BattleRoom.UsePlayerSkill( 0, _iUseSkillIndex, false );
			}
			
			fcUIManager.m_BattleUI.ShowSkillButtonTouchEffect( _iUseSkillIndex); 
			_EnablePlayerSkill( false ); 

			//---------------------
			///< Hold touch
			UICamera.useInput = false;
			//---------------------

			fcSingleton<fcTutorialManager>.Instance.SetDelayTime(1.0f);

			fcDebug.Log( "PrologueBattle : ClickButton() - TutorialStep("+m_iTutorialStep.ToString()+")" );
		}
	}
	///< Amina 스킬 발동.
	private void		_PlayFixedEnemyDeadSkill()
	{
		// 강제 타겟
		List<int> iFixedTeamYard = new List<int>();
		// Forced targets are monster team positions 3 and 5.
		iFixedTeamYard.Add( 3 );	//Amina
		iFixedTeamYard.Add( 5 );		//Akyuner

		// Resets monster skill slot 8's timer so it can fire now, then casts it as a critical hit
		// on the fixed targets.
		fcTutorialBattleManager.Instance.p_BattleRoom._TeamList[(int)fcE_BATTLE_TEAM.Monster].m_SkillControl.InitSkillTime( 8 );
		fcTutorialBattleManager.Instance.p_BattleRoom.UseFixedCastingSkill( (int)fcE_BATTLE_TEAM.Monster, 8, true, fcDAMAGE_TYPE.Critical, iFixedTeamYard, true );
	}

	///< 3명 다 죽었는지 체크.
	private bool	_CheckDiedPlayerHero()
	{
		// True when team 0's live count is exactly 3; any other count keeps the PlayerHeroDie step
		// waiting.
		if( fcTutorialBattleManager.Instance.m_TeamList[0].LiveCount() == 3 )
			return true;

		return false;
	}

	///< 튜토리얼 스킬버튼 하이라이트.
	private void _EnableTutorialSkillButton( int iUseSkillIndex )
	{
		// Stores the slot for later use; the expected button name is set only if the focus call
		// succeeds.
		_iUseSkillIndex = iUseSkillIndex;
		GameObject SkillButtonObject = fcUIManager.m_BattleUI.GetSkillButtonUI(_iUseSkillIndex);
		if(SkillButtonObject != null ) {
			if( fcSingleton<fcTutorialManager>.Instance.FocusTutorialButton( SkillButtonObject, "Skill_Main", string.Empty, true, true, false, false) ) {
				m_strCheckButtonName = "Skill_Main";					///< Click testing, Button Name.
			}
		}
	}

	///< Queue에 등록 되어 있는지
	private bool	_IsEnableReservedSkill()
	{
		// Checks whether the chosen skill is queued for team 0; with -1 this is a query for slot
		// -1.
		return fcTutorialBattleManager.Instance.p_BattleRoom.IsReservedPlayerSkill( 0, _iUseSkillIndex );
	}

	///< 스킬 발동 확인
	private bool	_IsUsedSkill()
	{
		// Reads the run cool-time flag of the chosen slot; the Appear steps treat true as the
		// skill having fired.
		return fcTutorialBattleManager.Instance.p_PlayerSkillInfo.GetSkillRunCoolTime( _iUseSkillIndex );
	}
}
