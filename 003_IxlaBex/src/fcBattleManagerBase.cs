/*
 * Runs one battle on the client: it keeps the two teams, the chosen planet and mission, and the
 * per-action results the server reports for each target, then plays those results out over each
 * attack cut scene. The flow is SetMissionInfo to pick the stage, then
 * StartResourceLoadCreateBattleScene to queue stage and character preloads, then SetPlayerTeam,
 * StartBattle and SetEnemyTeam to build the teams on spawn points, then Update every frame. For
 * each attack, AddBattleHeroStatusInfo stores the server results and CutSceneInit arms the cut
 * scene. _UpdateCheckCutSCene then spreads damage across the scene through _ProcessDamage and
 * finishes with Reset, which writes the final HP and status effects. End tears the battle down,
 * and the later methods gate restart, next mission and time-attack scoring by mission mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcBattleManagerBase
{
	protected fcDataInfoPlanet	_BattleDataPlanet;
	protected int				_iMission;
	public int m_iCurrnetSector = 0;

	public fcTeam[] m_TeamList = new fcTeam[2];

	/// <summary>
	/// Server results grouped by action count; each action can add several target arrays, and
	/// RemovePreBattleHeroStatusInfo settles and drops every group but the current one.
	/// </summary>
	private Dictionary< int, List<fcTargetBattleStatus[]> > _BattleStatusInfoList = new Dictionary< int, List<fcTargetBattleStatus[]> >();
	/// <summary>
	/// Targets of the cut scene now playing; _ProcessDamage and the final Reset in
	/// _UpdateCheckCutSCene both walk this array.
	/// </summary>
	private fcTargetBattleStatus[]	_TargetInfoList;
	
	/// <summary>
	/// Seconds left in the running cut scene, counted down each frame by _UpdateCheckCutSCene.
	/// </summary>
	private float				_fAttackCutScenePlayTime = 0.0f;
	private fcDataInfoSkill		_DataSkill;
	private bool				_bRunCutScene;
	
	private fcE_BATTLE_STATUS	_eBattleStatus = fcE_BATTLE_STATUS.NONE;
	
	private float				m_fBattleTime = 0.0f;
	/// <summary>
	/// Spawn points indexed [side][slot]: side 0 is our force and side 1 the opponent, each with
	/// five slots filled by _FindSpwanObject.
	/// </summary>
	private Transform[][]		_SpwanTransform = new Transform[2][];
    /// <summary>
    /// Share of the current attack's damage already shown, from 0 to 100; 100 means nothing is
    /// pending, and CutSceneInit sets it to 0 to start a new attack.
    /// </summary>
    private int                 _iTotalDamangePercent = 100; // 누적 데미지 퍼센트

	public bool				m_bReserveBattleExit = false;		// 배틀 종료 예약
	public bool 			m_bAllStageClear = false;
	
	/// <summary>
	/// Read from the data manager when the object is built, so that manager must be loaded first;
	/// SetMissionInfo reloads it for each mission.
	/// </summary>
	public float m_fTimeAttackModeTime = fcDataManager.Instance.m_OtherData.m_fTimeAttackTime;
	public float m_fRecvPacketTime = 0.0f;

	// PvP
	private string				_pvp_strNickName;
	/// <summary>
	/// Opponent hero keys queued for preload; StartResourceLoadCreateBattleScene consumes them and
	/// sets this back to null, so SetPVPInfo must be called again before each load.
	/// </summary>
	protected int[]				_pvp_hero_key;
	private int					_pvp_level = 1;
	private int					_pvp_leaderCharacterKey = 0;

    public int m_iPVPSeasonNo = 0;
    public DateTime m_dtPVPStartTime;
    public DateTime m_dtPVPEndTime;
    public bool m_bPVPSeasonStarted = false;
    public bool m_bPVPRewardCanReceive = false;

	// World Raid
	protected int 				_raid_boss_key = 0;
	private int					_raid_boss_current_hp = 0;
	private int					_raid_boss_battle_id = 0;

    public DateTime m_dtNextWorldRaidTime;
    public DateTime m_dtRaidEndTime;
    public bool m_bWorldRaidStarted = false;
    public ulong m_ulWorldRaidSeasonNo = 0;
    public bool m_bWorldRaidRewardCanReceive = false;

	// 배틀 종료 정보
	private fcE_BATTLE_FINISH_TYPE _eBattleFinishType = fcE_BATTLE_FINISH_TYPE.Normal;

	// wanted
	private fcEffectObject _wantedAurora = null;

	// guild raid
	public int m_GuildRaidPlanetGrade = 0;
	public int m_GuildRaidPlanetIndex = 0;
	public int m_GuildRaidBossKey = 0;
	public int m_GuildRaidBossBattleID = 0;
	public int m_GuildRaidBossHP = 0;
	public int m_GuildRaidBossMaxHP = 0;

	// dark dungeon
	public System.TimeSpan m_tsDarkDungeonSeasonTotalTime = System.TimeSpan.FromDays(3);
	public DateTime	m_dtDarkDungeonSeasonFinishTime = DateTime.Now;
	public int m_iDarkDungeonSeasonNo = 0;
	/// <summary>
	/// Counts down in Update just like the time-attack timer and is held at zero.
	/// </summary>
	public float m_fDarkDungeonBattleTime = fcDataManager.Instance.m_OtherData.m_iDarkDungeonFailTime;
	public int m_iDarkDungeonRetryCount = 0;
	// dark Raid
	public ulong m_ulDarkRaidSeasonNo = 0;
	public DarkRaidState m_eDarkRaidState = DarkRaidState.DARK_RAID_STATE_NONE;
	public long m_lDarkRaidNextStartTime = 0;
	public long m_lDarkRaidNextFinishTime = 0;
	public bool m_bDarkRaidRewardCanReceive = false;
	public ushort m_usDarkRaidBossKey = 0;
	public ulong m_ulDarkRaidBossCurrentHP = 0;
	public ulong m_ulDarkRaidBossMaxHP = 0;
	public int m_iDarkRaidBattleID = 0;
	public string m_strDarkRaidWinnerName = string.Empty;
	public ushort m_usDarkRaidAttendCount = 0;

	public bool m_bMustGotoMainSceneAfterBattle = false;
	public string m_strEventDungeonSeasonNo = string.Empty;
	
#region Property
	/// <summary>
	/// Always returns slot 0, which is not necessarily the team whose id is stored in
	/// fcPlayerInfo.m_iTeamID.
	/// </summary>
	public fcTeam p_OurTeam
	{
		get			{	return (m_TeamList[0] == null) ? null : m_TeamList[0];	}
	}
	
	public float p_fBattleTime
	{
		get			{	return m_fBattleTime;			}
	}
	
	public fcE_BATTLE_STATUS p_eBattleStatus
	{
		get			{	return _eBattleStatus;			}
		set			{	_eBattleStatus = value;			}
	}
	
	public fcE_MISSION_MODE_TYPE p_MissionModeType
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_eMissionModeType : fcE_MISSION_MODE_TYPE.None;	}
	}

	public bool p_MissionModeTypeIsRaid
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.p_IsRaid : false;	}
	}
	
	public int p_iMissionCount
	{
		get			{	return _iMission;				}
		set			{	_iMission = value;				}
	}
	
	public bool p_IsFinishBattleRun
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_bFinishBattleRun : false;	}
	}
	
	public bool p_IsTutorialMap
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.p_IsTutorialMap : false;	}
	}
	
	public bool p_IsPvpMap
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.p_IsPvpMap : false;	}
	}

	public bool p_IsDarkDungeonMap
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.p_IsDarkDungeon : false;	}
	}

	public bool p_IsStaminaMap
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_bUseStamina : false;	}
	}

	public bool p_bRealPVP
	{
		// True only when planet data is set and its mode is RealPVP.
		get			{	return (_BattleDataPlanet != null) && (_BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.RealPVP);	}
	}
	
	public int p_iSectorCount
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.GetMissionSectorCount(_iMission) : 0;	}
	}
	
	public int p_iContinentIndex
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_iContinentIndex : -1;	}
	}
	
	public int p_iSpaceIndex
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_iSpaceIndex : -1;	}
	}
	
	public fcDataInfoPlanet p_DataPlanet
	{
		get			{	return _BattleDataPlanet;		}
	}
	
	public fcE_MISSION_STAGE_TYPE p_eStageType
	{
		// Missions are 1-based here: mission 2 reads entry 1 of the stage type list, and any
		// mission above MISSION_STAGE_COUNT counts as Normal; the list is read without a null
		// check, so planet data must be set.
		get			{	return (fcDataInfoPlanet.MISSION_STAGE_COUNT >= _iMission)
								? _BattleDataPlanet.m_eStageTypeList[_iMission - 1]
								: fcE_MISSION_STAGE_TYPE.Normal;
					}
	}
	
	public fcDataInfoSkill p_DataSkill
	{
		get			{	return _DataSkill;				}
	}
	
	public fcBattleSkillController p_PlayerSkillInfo
	{
		get			{	return fcPlayerInfo.Instance.m_BattlePlayerTeam.m_SkillControl;	}
	}
	
	public bool	p_IsRunCutScene
	{
		get			{	return _bRunCutScene;			}
	}
	
	public int p_iPlanetKey
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_iKey : 0;	}
	}
	
	public int p_iNextPlanetKey
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_iNextPlanetKey : 0;	}
	}
	
	public string p_StageName
	{
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.m_strName : string.Empty;	}
	}
	
	public int p_iEnterMissionUseValue
	{
		// Wanted missions pass 0 in place of the mission number, so their cost does not depend on
		// _iMission.
		get			{	return (_BattleDataPlanet != null) ? _BattleDataPlanet.GetUseValue(fcPlayerInfo.Instance.GetTimeAttackBuff(), (_BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted) ? 0 : _iMission) : 0;	}
	}

	public float p_fAttackCutScenePlayTime
	{
		get { return _fAttackCutScenePlayTime; }
	}

	public int p_iPvPLevel
	{
		get { return _pvp_level; }
	}

	public string p_strPvPNickName
	{
		get	{ return _pvp_strNickName; }
	}

	public bool p_bPVPSeasonDoing
	{
		// Strict comparisons against local time: the season is off at the exact start and end
		// instants.
		get	{ return ( m_dtPVPStartTime < DateTime.Now && DateTime.Now < m_dtPVPEndTime ); }
	}

	public int p_iRaidBossKey
	{
		get { return  _raid_boss_key; }
		set { _raid_boss_key = value; }
	}

	public int p_iRaidBossCurrentHP
	{
		get { return _raid_boss_current_hp; }
		set { _raid_boss_current_hp = value; }
	}

	public int p_iRaidBossBattleID
	{
		get { return _raid_boss_battle_id; }
	}

	public bool p_bWorldRaidSeasonDoing
	{
		// Uses the next-raid time as the window start, so the check is true only after that time
		// has passed and before the raid end.
		get	{ return ( m_dtNextWorldRaidTime < DateTime.Now && DateTime.Now < m_dtRaidEndTime ); }
	}

	public fcE_BATTLE_FINISH_TYPE p_eBattleFinishType
	{
		get		{ return _eBattleFinishType; }
		set		{ _eBattleFinishType = value; }
	}

	public bool p_bDarkRaidSeasonDoing
	{
		get { return this.m_eDarkRaidState == DarkRaidState.DARK_RAID_STATE_STARTED; }
	}
#endregion

	/// <summary>
	/// Each side gets five spawn slots, matching the five character slots per team used throughout.
	/// </summary>
	public fcBattleManagerBase()
	{
		_SpwanTransform[0] = new Transform[5];
		_SpwanTransform[1] = new Transform[5];
	}

	/// <summary>
	/// Stores the stage and mission, resets the time-attack clear info and timers, then calls
	/// End(false) so the previous battle is torn down while the planet data just assigned is kept;
	/// with End(true) it would be cleared again at once.
	/// </summary>
	public void SetMissionInfo(fcDataInfoPlanet DataPlanet, int iMission)
	{
		_BattleDataPlanet		= DataPlanet;
		_iMission				= iMission;

		m_fTimeAttackModeTime = fcDataManager.Instance.m_OtherData.m_fTimeAttackTime;
		fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel = 1;
		fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackScore = 0;
		fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackKillCount = 0;
		
		m_fBattleTime = 0.0f;
		m_bReserveBattleExit = false;
		m_bAllStageClear = fcPlayerInfo.Instance.m_BattleClearInfo.p_bNormalMissionAllClear;

		End(false);
	}
	
	/// <summary>
	/// Appends the targets under their action count, creating the list on first use, then links
	/// each target to its character object and starts its remaining HP change at the absolute value
	/// of m_iHpPlus, e.g. -250 or 250 both give 250.
	/// </summary>
	public void AddBattleHeroStatusInfo(int iActionCount, fcTargetBattleStatus[] targetInforList)
	{
		List<fcTargetBattleStatus[]> InfoList = null;		
		if (_BattleStatusInfoList.TryGetValue(iActionCount, out InfoList))
		{
			InfoList.Add(targetInforList);
		}
		else
		{
			InfoList = new List<fcTargetBattleStatus[]>();
			InfoList.Add(targetInforList);
			_BattleStatusInfoList.Add(iActionCount, InfoList);
		}
		
		foreach( fcTargetBattleStatus targetInfo in targetInforList )
		{
			targetInfo.m_CharacterObject = FindCharacterByBattleUid(targetInfo.m_iBattleUid);
			targetInfo.m_iRemainHp = (targetInfo.m_iHpPlus > 0) ? targetInfo.m_iHpPlus : -targetInfo.m_iHpPlus;	// 남은 힐량 초기화
		}
	}
	
	/// <summary>
	/// Keys are collected first and removed in a second loop because removing from a Dictionary
	/// while enumerating its Keys throws InvalidOperationException.
	/// </summary>
	public void RemovePreBattleHeroStatusInfo(int iActionCount)
	{
		List<int> removeList = new List<int>();
		
		// remove before battle hp info
		foreach(int iKey in _BattleStatusInfoList.Keys)
		{
			if (iKey != iActionCount)
			{
				List<fcTargetBattleStatus[]> InfoList = null;
				if (_BattleStatusInfoList.TryGetValue(iKey, out InfoList))
				{
					foreach(fcTargetBattleStatus[] targetInforList in InfoList)
					{
						// Settles the older action before it is discarded: final HP, deaths and
						// status effects are written through Reset.
						Reset(targetInforList);
					}
				}
				
				removeList.Add(iKey);
			}
		}
		
		foreach(int iKey in removeList)
		{
			_BattleStatusInfoList.Remove(iKey);
		}
	}

	/// <summary>
	/// Arms a cut scene: picks its play time, schedules counter-attack messages, zeroes the damage
	/// share so _ProcessDamage starts from nothing, and sets the running flag that
	/// _UpdateCheckCutSCene checks.
	/// </summary>
	public void CutSceneInit(int iAttackerBattleUid, fcTargetBattleStatus[] targetInforList, int iSkillKey, fcDAMAGE_TYPE eDamageType)
	{
		_TargetInfoList	= targetInforList;
		_DataSkill		= null;
	
		if (iSkillKey > 0)
		{
			_DataSkill = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(iSkillKey, fcE_DATAINFO_TYPE.Skill);
			
			if (_DataSkill != null)
			{
				// A critical hit uses the critical clip's time, except in TimeAttack, where
				// critical hits take the normal skill path; a skill with no clip name for the
				// chosen path gets zero time and ends on the next update.
				if (eDamageType == fcDAMAGE_TYPE.Critical && this.p_MissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack)
				{
					if (_DataSkill.m_strCriticalName.Length > 0)
					{
						_fAttackCutScenePlayTime = _DataSkill.m_fCriticalTime;
					}
					else
					{
						_fAttackCutScenePlayTime = 0.0f;
					}
				}
				else
				{
					if (_DataSkill.m_strCutSceneName.Length > 0)
					{
						_fAttackCutScenePlayTime = _DataSkill.m_fSkillUseTime;
					}
					else
					{
						_fAttackCutScenePlayTime = 0.0f;
					}
				}
			}
		}
		else
		{
			// Plain attacks with no skill key use the attacker's own attack animation time, or
			// zero when no attacker can be found.
			_fAttackCutScenePlayTime = 0.0f;
			
			if (iAttackerBattleUid > 0)
			{
				fcCharacterObject AttackerObject = FindCharacterByBattleUid(iAttackerBattleUid);
				if (AttackerObject != null)
				{
					_fAttackCutScenePlayTime = AttackerObject.p_fAttackPlayTime;
				}
			}
		}
		
		// check counter
		foreach(fcTargetBattleStatus targetInfo in _TargetInfoList)
		{
			if (targetInfo.m_bCounterAttack)
			{
				// Each countering target gets a message with the play time minus 0.5 seconds, e.g.
				// a 2.0 second scene passes 1.5.
				fcGameMessageManager.Instance.AddMessage( new fcGM_ShowCounterAttack(targetInfo.m_CharacterObject, _fAttackCutScenePlayTime - 0.5f), false );
			}
		}

        _iTotalDamangePercent = 0;
		
		_bRunCutScene = true;
	}
	
	/// <summary>
	/// Order per frame: stage and abnormal updates, then the cut scene step, then timers; the
	/// time-attack and dark dungeon timers and the battle clock only advance in Move, Run or
	/// Reward.
	/// </summary>
	public virtual void Update()
	{
		_UpdateBattleScene();

		_UpdateCheckCutSCene();
		
		if (_eBattleStatus == fcE_BATTLE_STATUS.Move ||
		   _eBattleStatus == fcE_BATTLE_STATUS.Run ||
		   _eBattleStatus == fcE_BATTLE_STATUS.Reward)
	    {
			m_fTimeAttackModeTime -= Time.deltaTime;
			
			if (m_fTimeAttackModeTime < 0.0f)
			{
				m_fTimeAttackModeTime = 0.0f;
			}
			
			m_fDarkDungeonBattleTime -= Time.deltaTime;
			if (m_fDarkDungeonBattleTime < 0.0f)
			{
				m_fDarkDungeonBattleTime = 0.0f;
			}
		
		    m_fBattleTime += Time.deltaTime;
	    }

		// Packet time accumulates with the global delta time only while the loaded scene index is
		// 4, the battle UI exists and its menu is hidden.
		if(Application.loadedLevel == 4 && fcUIManager.m_BattleUI != null && !fcUIManager.m_BattleUI.p_scMenu.IsShow())
		{
			m_fRecvPacketTime += fcGlobalObject.p_GlobalObject.p_fDeltaTime;
		}
	}
	
	/// <summary>
	/// Restores normal time scale and resets cut scenes, then destroys both teams; the team whose
	/// index matches fcPlayerInfo.m_iTeamID is reset to its initial state and kept as objects, the
	/// other is destroyed, and both slots are set to null.
	/// </summary>
	public void End(bool bResetData = true)
	{
		Time.timeScale = 1.0f;

		fcCutSceneManager.Instance.Reset();
		_bRunCutScene = false;
		
		// 스테이지 데이터도 지워준다.
		if (bResetData)
		{
			_BattleDataPlanet			= null;
		}
		
		for (int i = 0; i < 2; ++i)
		{
			if (m_TeamList[i] != null)
			{
				bool bKeepObjectTeam = false;
				if (fcPlayerInfo.Instance.m_iTeamID == i)
				{
					// 캐릭터 초기 상태 상정
					bKeepObjectTeam = true;
					m_TeamList[i].InitCharacterState();
				}
				
				m_TeamList[i].DestroyCharacter(bKeepObjectTeam);
				m_TeamList[i] = null;
			}
		}
		
		fcSoundManager.Instance.RemoveAll();
		fcStageManager.Instance.Destroy();
		
		_BattleStatusInfoList.Clear();
		// Clears the skill data because no skill is left to play.
		_DataSkill					= null;	// 더이상 플레이할 스킬이 없으므로 지움

		if(_wantedAurora != null)
		{
			GameObject.Destroy(_wantedAurora.gameObject);
		}
	}
	
	/// <summary>
	/// The cut scene manager is updated every frame, even when no attack cut scene is running.
	/// </summary>
	protected void _UpdateCheckCutSCene()
	{
		fcCutSceneManager.Instance.Update();
		
		if (!_bRunCutScene)
		{
            return;
		}

		// While time remains, damage is applied only in the chunks the cut scene manager reports,
		// and each chunk is cleared after use so it is counted once.
		_fAttackCutScenePlayTime -= Time.deltaTime;
		if (_fAttackCutScenePlayTime > 0.0f)
		{
            if(fcCutSceneManager.Instance.p_iDamagePercent > 0)
            {
                _ProcessDamage(fcCutSceneManager.Instance.p_iDamagePercent);
                fcCutSceneManager.Instance.p_iDamagePercent = 0;
            }
		
			return;
		}
		else if (_fAttackCutScenePlayTime <= 0.0f)
		{
            // At the end any unshown share is applied in one call, e.g. 30 already shown means
            // _ProcessDamage(100) applies the remaining 70; then Reset writes the final server
            // values.
            if(_iTotalDamangePercent < 100)
                _ProcessDamage(100);

			_bRunCutScene = false;
			_DataSkill = null;
			
			// 컷씬이 끝난 후 상태이상 정보 적용
			Reset(_TargetInfoList);
		}
	}

	/// <summary>
	/// Writes the server's final state for each target: status effects once, death when a live
	/// character ends at 0 HP or less, then its HP and gauge, then returns survivors to idle.
	/// </summary>
	public void Reset(fcTargetBattleStatus[] targetInfoList)
	{
		// 컷씬이 플레이 된 상태면 다시 리셋을 할 필요가 없다.
		_bRunCutScene = false;
		
		if (targetInfoList == null)
		{
			return;
		}

		foreach (fcTargetBattleStatus targetInfo in targetInfoList)
		{
			fcCharacterObject targetObject = targetInfo.m_CharacterObject;
			if (targetObject == null)
			{
				continue;
			}
		
			if (targetInfo.m_iSkillKey > 0)
			{
				ApplyAbnormalType(targetInfo, targetObject);
			}
				
			if (targetObject.p_bLive && targetInfo.m_iHp <= 0)
			{
				targetObject.OnDead();
				fcUIManager.m_BattleUI.UpdateAbnormal(targetObject);
			}
				
			targetObject.p_iHP = targetInfo.m_iHp;
			fcUIManager.m_BattleUI.UpdateHpGauge(targetObject);
		}

		_ProcessEndCutsceneAction();
	}

	/// <summary>
	/// Characters that are stunned or frozen are left alone so their status animation keeps
	/// playing.
	/// </summary>
	private void _ProcessEndCutsceneAction()
	{
		foreach (fcTeam team in m_TeamList)
		{
			if (team == null)
			{
				continue;
			}

			foreach (fcCharacterObject character in team.m_CharacterObjectList)
			{
				if(character != null &&
					character.p_bLive &&
					character.p_IsStun == false &&
					character.p_IsIce == false &&
					character.m_AnimationController != null)
				{
					character.m_AnimationController.Play("Idle", string.Empty, 0.3f);
				}
			}
		}
	}

	/// <summary>
	/// Shows iPercent of each target's HP change, clamped so the running total never passes 100.
	/// Example: total 40 plus 100 gives 140, so iPercent becomes 100 - 40 = 60 and the total is set
	/// to 100.
	/// </summary>
	private void _ProcessDamage(int iPercent)
	{
		if (iPercent <= 0)
        {
            return;
        }

		_iTotalDamangePercent += iPercent;
		if (_iTotalDamangePercent >= 100)
		{
			iPercent -= _iTotalDamangePercent - 100;
			_iTotalDamangePercent = 100;
		}

		foreach (fcTargetBattleStatus targetInfo in _TargetInfoList)
		{
			fcCharacterObject targetObject = targetInfo.m_CharacterObject;
			if (targetObject == null)
			{
				continue;
			}
			
			int iDamage = 0;
			if (targetInfo.m_iHpPlus != 0)
			{
				// Integer division truncates toward zero: m_iHpPlus -250 at 40 percent gives -100,
				// leaving a remaining change of 250 - 100 = 150.
				iDamage = (targetInfo.m_iHpPlus * iPercent) / 100;
				targetInfo.m_iRemainHp -= (iDamage > 0) ? iDamage : -iDamage;				// 남은 힐량 갱신
			}
			
			// The last chunk applies status effects and replaces the running HP with the server's
			// final m_iHp, so rounding in earlier chunks does not carry over.
			if (_iTotalDamangePercent >= 100)
			{
                // 상태이상 설정
                if(targetInfo.m_iSkillKey > 0)
                    ApplyAbnormalType(targetInfo, targetObject);

				if (iDamage == 0)
				{
					// When this chunk computed no change, the remaining amount is used as a
					// negative value, e.g. 150 left gives -150, so the hit effects and damage
					// number below still fire.
					iDamage = -targetInfo.m_iRemainHp;						// 힐대상일 경우 모두 힐
				}

				bool bHpUpdate = false;
				if (targetObject.p_iHP != targetInfo.m_iHp)
				{
					targetObject.p_iHP = targetInfo.m_iHp;
					bHpUpdate = true;
				}

				if (targetObject.p_iHP <= 0)
				{
					// Damage shading is reverted before death so the dead character does not keep
					// the hit tint.
					if (targetObject.m_GameObject != null)
					{
						fcDamageShading damageShading = targetObject.m_GameObject.GetComponent<fcDamageShading>();
						if (damageShading != null)
						{
							damageShading.Revert();
						}
					}

					targetObject.OnDead();
					fcUIManager.m_BattleUI.UpdateAbnormal(targetObject);

					fcCutSceneManager.Instance.ExecuteCameraShake(targetInfo.m_eDamageType == fcDAMAGE_TYPE.Critical);
				}
				
				if (bHpUpdate)
				{
					fcUIManager.m_BattleUI.UpdateHpGauge(targetObject);
				}
			}
			else
			{
				// Partial chunks only change HP while the remaining amount is not below zero, so
				// shown HP does not go past the server result before the final chunk.
				if (iDamage != 0 && targetInfo.m_iRemainHp >= 0)
				{
					targetObject.PlusHp(iDamage, false);
					fcUIManager.m_BattleUI.UpdateHpGauge(targetObject);
				}
			}

			// 무시하고 있을 경우
			if (targetInfo.m_eApplyType == fcABNORMAL_APPLY_TYPE.Ignore)
			{
				fcUIManager.m_BattleUI.SetAttackCry(targetObject, fcGameText.Instance.GetText("Battle_Attack_IgnoreSkill"));
				targetObject.CreateBattleEffect(fcE_BATTLE_EFFECT.IgnoreSkill, fcE_CHARACTER_EFFECT_POSITION.ForwardPosition);
			}
			
			// Zero damage shows a no-hit effect, and an invincibility cry when the target is
			// invincible, except for ignored skills, which already showed their own effect above.
			if (iDamage == 0)
			{
				if (targetInfo.m_eApplyType != fcABNORMAL_APPLY_TYPE.Ignore)
				{
					// 무적일 경우에만 해당
					if (targetObject.p_IsInvincible)
					{
						fcUIManager.m_BattleUI.SetAttackCry(targetObject, fcGameText.Instance.GetText("Battle_Attack_Invincible"));
					}

					targetObject.CreateBattleEffect(fcE_BATTLE_EFFECT.NoHit, fcE_CHARACTER_EFFECT_POSITION.ForwardPosition);
				}
			}
			else if (iDamage < 0)
			{
				// 이펙트 포지션 처리
				if (targetInfo.m_eApplyType == fcABNORMAL_APPLY_TYPE.TermApply)
				{
					targetObject.CreateBattleEffect(fcE_BATTLE_EFFECT.TermHit, fcE_CHARACTER_EFFECT_POSITION.ForwardPosition);
				}
				else
				{
					targetObject.CreateBattleEffect(fcE_BATTLE_EFFECT.Hit, fcE_CHARACTER_EFFECT_POSITION.ForwardPosition);
				}

				fcSoundManager.Instance.PlaySound((targetInfo.m_eDamageType == fcDAMAGE_TYPE.Critical) ? "S_Blow_B.ogg" : "S_Blow_A.ogg");
				
				// Damage animation, camera shake and shading run for mid-scene chunks, or on the
				// last chunk only if the target survived; a killed target already got OnDead and a
				// shake above.
				if (_iTotalDamangePercent < 100 || targetObject.p_iHP > 0)
				{
					string strNextStatusName = "Idle";
					if (targetObject.p_IsStun)
					{
						strNextStatusName = "Stun";
					}
						
					if (targetObject.m_AnimationController != null)
					{
						targetObject.m_AnimationController.Play("Damage", strNextStatusName, 0.0f);
					}
				
					fcCutSceneManager.Instance.ExecuteCameraShake(targetInfo.m_eDamageType == fcDAMAGE_TYPE.Critical);
				
					if (targetObject.m_GameObject != null)
					{
						fcDamageShading damageShading = targetObject.m_GameObject.GetComponent<fcDamageShading>();
						if (damageShading == null)
						{
							// The shading component is added on first hit and re-initialised on
							// each later hit.
							damageShading = targetObject.m_GameObject.AddComponent<fcDamageShading>();
						}

						if (damageShading != null)
						{
							damageShading.Init();
						}
					}
				}
			}
			
			if (iDamage != 0)
			{
				fcUIManager.m_BattleUI.DisplayDamage(targetObject, iDamage, targetInfo.m_eDamageType);
			}
		}
	}

	/// <summary>
	/// Applies a target's status effect at most once: the flag is set before the HP check, so a
	/// target at exactly 0 HP is also marked done without any change. Only First, End and TermApply
	/// change anything: End removes the skill's effect, and First and TermApply add it, with First
	/// passing true as the valid-turn argument.
	/// </summary>
	public void ApplyAbnormalType(fcTargetBattleStatus targetInfo, fcCharacterObject targetObject)
	{
		if (targetInfo.m_bAbnormalUpdate)
        {
            return;
        }

		targetInfo.m_bAbnormalUpdate = true;
		
		if (targetInfo.m_iHp == 0)
        {
            return;
        }

		if (targetInfo.m_eApplyType != fcABNORMAL_APPLY_TYPE.First &&
		    targetInfo.m_eApplyType != fcABNORMAL_APPLY_TYPE.End &&
		    targetInfo.m_eApplyType != fcABNORMAL_APPLY_TYPE.TermApply)
		{
			return;
		}
		
		if (targetInfo.m_iSkillKey > 0)
		{
			if (targetInfo.m_eApplyType == fcABNORMAL_APPLY_TYPE.End)
			{
				targetObject.p_AbnormalList.Remove(targetInfo.m_iSkillKey);
			}
			else if (targetInfo.m_eApplyType == fcABNORMAL_APPLY_TYPE.First || 
			         targetInfo.m_eApplyType == fcABNORMAL_APPLY_TYPE.TermApply)
			{
				bool bValidTurn = (targetInfo.m_eApplyType == fcABNORMAL_APPLY_TYPE.First) ? true : false;
				targetObject.p_AbnormalList.Add(targetInfo.m_iSkillKey, targetObject, bValidTurn);
			}
			
			// TermApply skips the status icon refresh.
			if (targetInfo.m_eApplyType != fcABNORMAL_APPLY_TYPE.TermApply)
			{
				fcUIManager.m_BattleUI.UpdateAbnormal(targetObject);
			}
		}
	}

	/// <summary>
	/// Wanted missions use the mission number as the continent index, other modes the planet's own
	/// continent; a result whose p_WantedDC is null is treated as missing.
	/// </summary>
	public fcWantedInfo GetCurrentWantedInfo()
	{
		if(_BattleDataPlanet == null)
		{
			return null;
		}

		int iContinentIndex = _BattleDataPlanet.m_iContinentIndex;
		if (p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
		{
			iContinentIndex = _iMission;
		}
	
		fcWantedInfo wantedInfo = fcPlayerInfo.Instance.GetWantedInfo((int)_BattleDataPlanet.m_eMissionGrade, iContinentIndex);
		if (wantedInfo != null &&
		    wantedInfo.p_WantedDC != null)
		{
			return wantedInfo;
		}
		
		return null;
	}
	
	/// <summary>
	/// Builds the stage file name, starts loading it, then queues preloads for player heroes,
	/// monsters, the shadow prefab, PvP opponents and any raid boss. Planet data must be set, as it
	/// is read without null checks.
	/// </summary>
	public virtual void StartResourceLoadCreateBattleScene()
	{
		string strLoadStageDataName = string.Empty;
		if (_BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
		{
			fcWantedInfo wantedInfo = fcPlayerInfo.Instance.GetWantedInfo((int)_BattleDataPlanet.m_eMissionGrade, _iMission);
			if (wantedInfo != null)
			{
				// 현수배의 맵타입을 가져온다
				fcDataInfoPlanet targetPlanet = null;
				// Picks the first Normal planet whose grade and continent match the wanted entry;
				// if none matches, the stage name stays empty.
				foreach (fcDataInfoBase dataInfoBase in fcDataManager.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.Planet].Values)
				{
					fcDataInfoPlanet planetDataInfo = (fcDataInfoPlanet)dataInfoBase;
					if (planetDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal &&
					    (int)planetDataInfo.m_eMissionGrade == wantedInfo.m_iDifficult &&
					    planetDataInfo.m_iContinentIndex == wantedInfo.m_iContinent)
					{
						targetPlanet = planetDataInfo;
						break;
					}
				}
				
				// stage 정보
				if (targetPlanet != null)
				{
					// Wanted stage name is the wanted mission index followed by that planet's
					// stage file, e.g. index 3 and file "Map" give "3Map".
					strLoadStageDataName = wantedInfo.m_iMissionIndex.ToString();
					strLoadStageDataName += targetPlanet.m_strStageFile;
				}
			}
		}
		else
		{
			// Normal non-tutorial stages get a prefix: basic grade uses the mission number alone,
			// other grades add a grade tag first, e.g. nightmare mission 3 with file "Map" gives
			// "NIGHTMARE_3Map"; every other mode uses the stage file alone.
			if (_BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal &&
			    _BattleDataPlanet.p_IsTutorialMap == false)
			{
				if (_BattleDataPlanet.p_IsMissionGradeBasic)
				{
					strLoadStageDataName = _iMission.ToString();
				}
				else
				{
					if (_BattleDataPlanet.p_IsMissionGradeNightmare)
					{
						strLoadStageDataName = "NIGHTMARE_";
					}
					else if (_BattleDataPlanet.p_IsMissionGradeHell)
					{
						strLoadStageDataName = "HELL_";
					}
					else if (_BattleDataPlanet.p_IsMissionGradeGod)
					{
						strLoadStageDataName = "GOD_";
					}
				
					strLoadStageDataName += _iMission.ToString();
				}
			}

			strLoadStageDataName += _BattleDataPlanet.m_strStageFile;
		}
	
		fcStageManager.Instance.Load(strLoadStageDataName);

		// 플레이어팀에서 필요한 오브젝트들 로드
		foreach (fcCharacterObject characterObject in fcPlayerInfo.Instance.m_BattlePlayerTeam.m_CharacterObjectList)
		{
			if (characterObject != null)
			{
				_StartResourceLoadCharacterData(characterObject.p_CharacterData.m_CharacterData);
			}
		}

		// 몬스터 리소스 로드
		if (_BattleDataPlanet.p_IsPvpMap == false &&
		    _BattleDataPlanet.p_IsRaid == false)
		{
			List<fcDataInfoMonsterTeam> monsterList = _BattleDataPlanet.GetMissionMonsterList(_iMission);
			if (monsterList != null)
			{
				foreach (fcDataInfoMonsterTeam monsterTeamDataInfo in monsterList)
				{
					// Grouped monster teams are skipped; only individual keys above zero are
					// preloaded.
					if (monsterTeamDataInfo.m_bUseGroup)
						continue;

					foreach (int iMonsterKey in monsterTeamDataInfo.m_MonsterKey)
					{
						if (iMonsterKey > 0)
						{
							fcDataInfoCharacter monster = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(iMonsterKey, fcE_DATAINFO_TYPE.Character);
							if (monster != null)
							{
								_StartResourceLoadCharacterData(monster);
							}
						}
					}
				}
			}
		}
		
		fcResourceManager.Instance.AddPreloadObject("Shadow.prefab", typeof(GameObject));
		
		// 상대 히어로 리소스 로드
		if (_pvp_hero_key != null)
		{
			foreach (int iHeroKey in _pvp_hero_key)
			{
				if (iHeroKey > 0)
				{
					fcDataInfoCharacter hero = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(iHeroKey, fcE_DATAINFO_TYPE.Character);
					if (hero != null)
					{
						_StartResourceLoadCharacterData(hero);
					}
				}
			}
			_pvp_hero_key = null;
		}

		// 레이드 보스 리소스 로드
		fcDataInfoCharacter bossDataInfo = null;
		// The boss comes from the raid boss key in Raid, from the guild ranking entry for the
		// stored planet index and grade in GuildBossRaid, and from the dark raid boss key in
		// DarkRaid; a key of zero or a missing entry preloads no boss.
		if (this._BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Raid)
		{
			bossDataInfo = (this._raid_boss_key > 0)
			? fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(this._raid_boss_key, fcE_DATAINFO_TYPE.Character)
					: null;
		}
		else if (this._BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid)
		{
			int iStageKey = fcDataManager.Instance.GetDataInfoPlanetKey(this.m_GuildRaidPlanetIndex, (fcE_MISSION_GRADE_TYPE)this.m_GuildRaidPlanetGrade);
			fcGuildRaidRankInfo info = fcGuildManager.Instance.GetGuildRaidRankInfo(iStageKey);
			if (info != null)
			{
				bossDataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(info.m_iBossKey, fcE_DATAINFO_TYPE.Character);
			}
		}
		else if (this._BattleDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid)
		{
			bossDataInfo = (this.m_usDarkRaidBossKey > 0) 
				? fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(this.m_usDarkRaidBossKey, fcE_DATAINFO_TYPE.Character)
				: null;
		}

		if(bossDataInfo != null)
		{
			_StartResourceLoadCharacterData(bossDataInfo);
		}
	}
	
	/// <summary>
	/// Queues preloads for a character: its model, its cut scene prefab, resources named in its cut
	/// scene XML, and each skill's cut scene and critical prefabs. Summon skills recurse into the
	/// summoned character.
	/// </summary>
	protected void _StartResourceLoadCharacterData(fcDataInfoCharacter dataCharacter)
	{
		// Directory and extension are dropped, e.g. "Heroes/Knight.fbx" becomes "Knight.prefab".
		string strFileName = System.IO.Path.GetFileNameWithoutExtension(dataCharacter.m_strResName);
		strFileName += ".prefab";
		fcResourceManager.Instance.AddPreloadObject(strFileName, typeof(GameObject));
		
		if (dataCharacter.m_strCutSceneName.Length > 0)
		{
			strFileName = System.IO.Path.GetFileNameWithoutExtension(dataCharacter.m_strCutSceneName);
			strFileName += ".prefab";
			fcResourceManager.Instance.AddPreloadObject(strFileName, typeof(GameObject));
		}

		if (dataCharacter.m_strXmlDataName.Length > 0)
		{
			fcCutSceneData cutSceneData = new fcCutSceneData();
			cutSceneData.LoadData(dataCharacter.m_strXmlDataName, "FrameInfo");
			fcResourceManager.Instance.AddPreloadObject(cutSceneData.GetLoadResourceNames(), cutSceneData.GetLoadResource());
		}
		
		// 스킬 리소스 로드
		foreach (fcDataInfoSkill dataSkillInfo in dataCharacter.m_DataSkillList)
		{
			if (dataSkillInfo.m_strCutSceneName.Length > 0)
			{
				strFileName = System.IO.Path.GetFileNameWithoutExtension(dataSkillInfo.m_strCutSceneName);
				strFileName += ".prefab";
				fcResourceManager.Instance.AddPreloadObject(strFileName, typeof(GameObject));
			}
			
			if (dataSkillInfo.m_strCriticalName.Length > 0)
			{
				strFileName = System.IO.Path.GetFileNameWithoutExtension(dataSkillInfo.m_strCriticalName);
				strFileName += ".prefab";
				fcResourceManager.Instance.AddPreloadObject(strFileName, typeof(GameObject));
			}
			
			// 소환 히어로 로드
			if (dataSkillInfo.m_eAbnormalType == fcE_ABNORMAL_TYPE.Summon)
			{
				fcDataInfoCharacter summonHeroDataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoCharacter>(dataSkillInfo.m_iVal_Param, fcE_DATAINFO_TYPE.Character);
				if (summonHeroDataInfo != null)
				{
					_StartResourceLoadCharacterData(summonHeroDataInfo);
				}
			}
		}
	}

	/// <summary>
	/// Abnormal lists are updated only in Run, and the player's skill gauge in every state but NONE
	/// and Wait.
	/// </summary>
	protected void _UpdateBattleScene()
	{
		fcStageManager.Instance.Update();

		// 캐릭터들 업데이트 체크
		if (_eBattleStatus == fcE_BATTLE_STATUS.Run)
		{
			foreach(fcTeam team in m_TeamList)
			{
				if (team != null)
				{
					for (int i = 0; i < 5; ++i)
					{
						if (team.m_CharacterObjectList[i] != null)
						{
							// 참고로 여기선 캐릭터 AbnormalList를 업데이트 하므로 업데이트 방식 주의!
							team.m_CharacterObjectList[i].p_AbnormalList.UpdateRemoveAbnormalList();
						}
					}
				}
			}
		}
		
		if (_eBattleStatus != fcE_BATTLE_STATUS.NONE && 
		    _eBattleStatus != fcE_BATTLE_STATUS.Wait)
		{
			// 배틀 게이지 바 업데이트
			p_PlayerSkillInfo.Update();
		}
	}
	
	/// <summary>
	/// Order matters: spawn points must be found before CreateTeamGameObject, which reads them, and
	/// the stage objects are created first so the spawn objects exist to be found.
	/// </summary>
	public void StartBattle()
	{
		// 스테이지 테스트 끌 경우 다음과 같은 처리를 해야 한다!
		fcStageManager.Instance.CreateGameObject(false);
		fcPlayerInfo.Instance.m_BattlePlayerTeam.InitCharacterState();
		
		_FindSpwanObject();
		
		// 아군의 Replay 그룹 이동 처리는 GreateGameObject에서 한다
		CreateTeamGameObject(fcPlayerInfo.Instance.m_iTeamID, true);
		
		fcNetManager.Instance.m_PacketHandler_Battle.Packet_ActiveBattleReq();
		
		// 배경음 처리
		fcSoundManager.Instance.RemoveAll();
		
		if ( p_eStageType == fcE_MISSION_STAGE_TYPE.Boss || p_MissionModeTypeIsRaid) // 보스 & 레이드
		{
			fcSoundManager.Instance.PlaySound("Boss");
		}
		else
		{
			fcSoundManager.Instance.PlaySound("Battle");
		}

		// Frees assets no longer referenced after the stage and team objects are built.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Fills spawn slots from objects tagged "Respawn"; team and position numbers on fcSpawnUnit
	/// are 1-based, so team 2 position 3 goes to [1][2]. It stops at the first tagged object
	/// without the component, leaving later slots unfilled.
	/// </summary>
	private void _FindSpwanObject()
	{
		GameObject[] respawnObjectList = GameObject.FindGameObjectsWithTag("Respawn");
		if (respawnObjectList.Length <= 0)
		{
			fcDebug.LogError("Not found Respawn Tag GameObject", "None");
			return;
		}

		foreach (GameObject respawnObject in respawnObjectList)
		{
			fcSpawnUnit spawnUnit = respawnObject.GetComponent<fcSpawnUnit>();
			if (spawnUnit == null)
			{
				fcDebug.LogError("Not found fcSpawnUnit Script Component", "None");
				return;
			}
			_SpwanTransform[spawnUnit.m_iTeam - 1][spawnUnit.m_iPositionIndex - 1] = respawnObject.transform;
		}

		return;
	}

	/// <summary>
	/// Places each of the team's five characters on the matching spawn slot of its side; in Wanted
	/// mode the enemy whose key matches the wanted monster also gets an aura effect, kept so End
	/// can destroy it.
	/// </summary>
	public void CreateTeamGameObject(int iTeam, bool bOurForce)
	{
		fcCharacterObject characterObject = null;

		fcTeam team = m_TeamList[iTeam];
		if (team == null)
		{
			fcDebug.LogError("GreateGameObject - Not found team : " + iTeam, "None");
			return;
		}

		for (int i = 0; i < 5; ++i)
		{
			characterObject = team.m_CharacterObjectList[i];
			if (characterObject != null)
			{
				Transform targetTransform = _SpwanTransform[(bOurForce) ? 0 : 1][i];

				characterObject.CreateGameObject(targetTransform.position, targetTransform.rotation);

				if(p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted &&
				   bOurForce == false)
				{
					fcWantedInfo curWantedInfo = GetCurrentWantedInfo();
					if(curWantedInfo != null &&
					   curWantedInfo.p_iWantedMobKey == characterObject.p_iCharacterKey)
					{
						_wantedAurora = characterObject.CreateBattleEffect(fcE_BATTLE_EFFECT.WantedAurora, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
					}
				}
			}
		}
		fcUIManager.m_BattleUI.SetChacterInfo(team.m_CharacterObjectList, iTeam);
	}

	/// <summary>
	/// Same placement for one slot only; the UI is updated even when the slot is empty.
	/// </summary>
	public void CreateTeamGameObjectIndex(int iTeam, int iIndex, bool bOurForce)
	{
		fcCharacterObject characterObject = null;
		
		fcTeam team = m_TeamList[iTeam];
		if (team == null)
		{
			fcDebug.LogError("GreateGameObject - Not found team : " + iTeam, "None");
			return;
		}

		characterObject = team.m_CharacterObjectList[iIndex];
		if (characterObject != null)
		{
			Transform targetTransform = _SpwanTransform[(bOurForce) ? 0 : 1][iIndex];
			
			characterObject.CreateGameObject(targetTransform.position, targetTransform.rotation);
		}
		fcUIManager.m_BattleUI.SetChacterInfoIndex(characterObject, iTeam, iIndex);
	}

	/// <summary>
	/// Records the team id in player info; End uses it to decide which team is reset and kept.
	/// </summary>
	public void SetPlayerTeam(int iTeamID, fcTeam team)
	{
		fcPlayerInfo.Instance.m_iTeamID = iTeamID;
		team.Init(iTeamID);
		
		m_TeamList[iTeamID] = team;
		team.SetTeamIndex();
	}

	/// <summary>
	/// Builds the enemy team from the first five entries of dataList, skipping nulls, equips each
	/// item slot, and places it on side 1.
	/// </summary>
	public void SetEnemyTeam(fcCharacterObjectData[] dataList, int iTeamID, bool bRunWinAction = true)
	{
		fcTeam Team = new fcTeam(iTeamID);
		
		for (int i = 0; i < 5; ++i)
		{
			fcCharacterObjectData characterData = dataList[i];
			if (characterData == null)
			{
				continue;
			}

			fcCharacterObject characterObject = new fcCharacterObject(characterData.m_CharacterData, characterData.m_iUid, characterData.m_iLevel, fcE_HERO_STATE.None, characterData.m_iUpgradeLevel, characterData.m_iTranscendence);
			if (characterObject == null)
			{
				continue;
			}

			for (int j = 0; j < (int)fcE_ITEM_TYPE.Max; j++)
			{
				characterObject.SetItem( (fcE_ITEM_TYPE)j, characterData.m_ItemKey[j] );
			}
			characterObject.InitState(false, false, false, false);
			Team.SetCharacter(i, characterObject);

			// 상대 팀인 경우 다크레이드일때만 HP를 조정
			// 파티원이라면 다크레이드라도 HP반영하면 안됨!
			if (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid)
			{
				if (fcBattleManager.Instance.m_iDarkRaidBattleID == characterObject.p_iBattleUid)
				{
					characterObject.p_iHP = (int)fcBattleManager.Instance.m_ulDarkRaidBossCurrentHP;

					if (fcUIManager.m_BattleUI != null
					    && fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid)
					{
						fcUIManager.m_BattleUI.p_scRaid.SetData((float)characterObject.p_iHP / (float)fcBattleManager.Instance.m_ulDarkRaidBossMaxHP);
					}
				}
			}

			// In Wanted mode every created enemy takes the wanted entry's current HP when that
			// entry is available.
			if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
			{
				fcWantedInfo wantedInfo = fcPlayerInfo.Instance.GetWantedInfo();

				if(wantedInfo.Available())
				{
					characterObject.p_iHP = wantedInfo.m_iCurWantedHP;
				}
			}
		}

		m_TeamList[iTeamID] = Team;

		CreateTeamGameObject(iTeamID, false);

		// Win animation returning to idle and an appear effect play only when bRunWinAction is
		// true.
		if (bRunWinAction)
		{
			Team.SetAnimation("Win", "Idle", false);
			Team.CreateBattleEffect(fcE_BATTLE_EFFECT.Appear, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
		}

		// 레이드 배틀 HUD 표시
		if (p_MissionModeTypeIsRaid &&
			fcUIManager.m_BattleUI != null)
		{
			fcUIManager.Instance.SetActive(fcUIManager.m_BattleUI.p_scRaid.gameObject, true);
		}
	}

	/// <summary>
	/// Any nonzero team number maps to slot 1, e.g. -1 or 5 both give 1; a missing team is logged
	/// and null is returned.
	/// </summary>
	public fcTeam FindTeam(int iTeam)
	{
		if (iTeam != 0)
		{
			iTeam = 1;
		}
		
		if (m_TeamList[iTeam] == null)
        {
			fcDebug.LogError("team is null(" + iTeam.ToString() + ")", "None");
        }

		return m_TeamList[iTeam];
	}
	
	/// <summary>
	/// The uid is split into team and slot by fcCharacterObject; values outside two teams or five
	/// slots, or a missing team, are logged and return null.
	/// </summary>
	public fcCharacterObject FindCharacterByBattleUid(int iBattleUid)
	{
		int iTeamID = fcCharacterObject.ChangeTeamID(iBattleUid);
		int iIndex = fcCharacterObject.ChangeTeamIndex(iBattleUid);

        if (iTeamID < 0 || iTeamID >= 2 ||
			iIndex < 0 || iIndex >= 5)
		{
			fcDebug.LogError("Error Battle UID(" + iBattleUid.ToString() + ") TeamID(" + iTeamID.ToString() + ") Index(" + iIndex.ToString() + ")", "None");
			return null;
		}

		if (m_TeamList[iTeamID] != null)
		{
			return m_TeamList[iTeamID].m_CharacterObjectList[iIndex];
		}
		
		fcDebug.LogError("Not found character by battle UID(" + iBattleUid.ToString() + ") TeamID(" + iTeamID.ToString() + ") Index(" + iIndex.ToString() + ")", "None");
		return null;
	}
	
	public void ComputeAttackModeScore(fcE_TIMEATTACK_SCORE_TYPE eType, int iParam = 0)
	{
		// Scoring is skipped only when planet data exists and the mode is not TimeAttack; with no
		// planet data it still runs.
		if (_BattleDataPlanet != null && _BattleDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack)
		{
			return;
		}
		
		switch (eType)
		{
		case fcE_TIMEATTACK_SCORE_TYPE.ClearLevel:
			// Level is raised before scoring, e.g. from 1 to 2 with a clear score of 100 adds 200,
			// and the clear bonus time is added to the timer.
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel += 1;
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackScore += fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel * fcDataManager.Instance.m_OtherData.m_iTimeAttackScoreClear;
			m_fTimeAttackModeTime += fcDataManager.Instance.m_OtherData.m_fTimeAttackClearTime;
			break;
			
		case fcE_TIMEATTACK_SCORE_TYPE.Kill:
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackKillCount += 1;
			// Kill score is the parameter times the HP rate, truncated to int, e.g. 1500 at 0.1
			// adds 150.
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackScore += (int)(iParam * fcDataManager.Instance.m_OtherData.m_fTimeAttackScoreMonsterHpRate);
			break;
			
		case fcE_TIMEATTACK_SCORE_TYPE.Survival:
			// Survival adds the per-hero score once for each living hero in the player's team.
			int iHeroCount = fcPlayerInfo.Instance.m_Team.LiveCount();
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackScore += iHeroCount * fcDataManager.Instance.m_OtherData.m_iTimeAttackScoreLiveHero;
			break;
		}

		fcUIManager.m_BattleUI.p_scTimeAttack.UpdateScore();
	}

	public void SetPVPInfo(int level, string strName, int[] heroKey)
	{
		_pvp_level = level;
		_pvp_strNickName = strName;
		_pvp_hero_key = heroKey;
	}

	public virtual bool IsTutorialMission()
	{       
		// True during a single-play tutorial past step 0, or while the tutorial with index 6 runs.
		return (fcTutorialManager.Instance.IsSinglePlayTutorial() && fcTutorialManager.Instance.m_CurrentTutorial.m_iTutorialStep > 0) || (fcTutorialManager.Instance.IsRun() && fcTutorialManager.Instance.m_CurrentTutorial.p_iTutorialIndex == 6);
	}

	public bool IsEnableTutorialMissionMenu()
	{
		// The mission menu is allowed when no tutorial runs or the current one permits the next
		// mission.
		return (fcTutorialManager.Instance.IsRun() == false || fcTutorialManager.Instance.m_CurrentTutorial.m_bNextMission);
	}
	
	/// <summary>
	/// True while a tutorial mission is still in progress, that is, neither cleared nor lost.
	/// </summary>
	public bool IsTutorialExit()
	{
		if (IsTutorialMission() &&
			this.p_eBattleStatus != fcE_BATTLE_STATUS.GameClear &&
			this.p_eBattleStatus != fcE_BATTLE_STATUS.GameOver)
		{
			return true;
		}
			
		return false;
	}

	/// <summary>
	/// Looks for the alpha variant of the given shader by name, e.g. "Hero.shader" tries
	/// "Hero_Alpha.Shader", and falls back to the shared alpha shader when it is not found.
	/// </summary>
	public UnityEngine.Shader GetCharacterAlphaShader(string strShaderName)
	{
		string strDstShader = System.IO.Path.GetFileNameWithoutExtension(strShaderName);
		Shader targetShader = fcResourceManager.Instance.Load(strDstShader + "_Alpha.Shader", typeof(Shader)) as Shader;
		if(targetShader == null)
		{
			targetShader = fcResourceManager.Instance.Load(_strAlphaShaderName, typeof(Shader)) as Shader;
		}
		return targetShader;
	}

	private readonly string _strAlphaShaderName = "Self_Illumination_Alpha.shader";

	// 캐릭터들 특정 대상만 반투명 시키기!
	public void SetCharacterAlpha(bool bSet, int iTeam, int iIndex)
	{
		// Only the upper bound of iTeam is checked, and the team slot must be non-null.
		if (iTeam >= this.m_TeamList.Length)
		{
			return;
		}

		fcCharacterObject character = this.m_TeamList[iTeam].GetCharacter(iIndex);
		if (character == null)
		{
			return;
		}

		character.SetAplha(bSet, 0.3f);
	}

	/// <summary>
	/// A boss key of 0 keeps the previous key, while HP and battle id are always replaced.
	/// </summary>
	public void SetRaidInfo(int iBossKey, int iCurrnetHP, int iBattleId)
	{
		if (iBossKey != 0)
		{
			this._raid_boss_key = iBossKey;
		}

		this._raid_boss_current_hp = iCurrnetHP;
		this._raid_boss_battle_id = iBattleId;
	}
	
	/// <summary>
	/// The message text key is "UseSkill_Nak_" followed by the enum name; None shows nothing.
	/// </summary>
	public void SetUseSkillNak(fcE_USESKILL_NAK_TYPE eNakType)
	{
		if (fcUIManager.m_BattleUI != null && eNakType != fcE_USESKILL_NAK_TYPE.None)
		{
			fcUIManager.m_BattleUI.SetSystemMessage(fcGameText.Instance.GetText("UseSkill_Nak_" + eNakType.ToString()), false);
		}
	}
	
	/// <summary>
	/// Checks in a fixed order, so a dead hero reports DieHero even if also silenced, and silence
	/// wins over chaos, stun and ice.
	/// </summary>
	public fcE_USESKILL_NAK_TYPE CheckUseEnableSkill(fcCharacterObject attacker)
	{
		if (attacker.p_bLive == false)
		{
			return fcE_USESKILL_NAK_TYPE.DieHero;
		}
		
		if (attacker.p_IsSilence)
		{
			return fcE_USESKILL_NAK_TYPE.NotAction_Silence;
		}
		
		if (attacker.p_IsChaos)
		{
			return fcE_USESKILL_NAK_TYPE.NotAction_Chaos;
		}
		
		if (attacker.p_IsStun)
		{
			return fcE_USESKILL_NAK_TYPE.NotAction_Stun;
		}
		
		if (attacker.p_IsIce)
		{
			return fcE_USESKILL_NAK_TYPE.NotAction_Ice;
		}
		
		return fcE_USESKILL_NAK_TYPE.None;
	}

	/// <summary>
	/// Next raid time is now plus the given seconds, and its ticks are passed to the notification
	/// manager.
	/// </summary>
	public void SetNextWorldRaidTime(int iNextSeconds)
	{
		m_dtNextWorldRaidTime = DateTime.Now;
		m_dtNextWorldRaidTime = m_dtNextWorldRaidTime.AddSeconds((double)iNextSeconds);

		fcNotificationManager.Instance.p_dbWorldBossTime = m_dtNextWorldRaidTime.Ticks;
	}

	public void SetWorldBossEndTime(long ulEndTime)
	{
		m_dtRaidEndTime = fcGlobalObject.ConvertDateTime(ulEndTime);
	}

	public void SetPVPSeasonTime(long StartTime, long EndTime)
	{
		m_dtPVPStartTime = fcGlobalObject.ConvertDateTime(StartTime);
		m_dtPVPEndTime = fcGlobalObject.ConvertDateTime(EndTime);
	}
	
	/// <summary>
	/// Restart is refused when the tutorial locks the menu, a return to the main scene is required,
	/// the result screen is exiting through rewards, in RealPVP and DarkDungeon, in Dungeon unless
	/// the battle was lost, and in Hell on continent 0.
	/// </summary>
	public bool EnableRestartMission()
	{
		if (IsEnableTutorialMissionMenu() == false)
		{
			return false;
		}
		
		if(m_bMustGotoMainSceneAfterBattle)
		{
			return false;
		}
		
		if (fcUIManager.m_BattleUI.p_scResult.p_bRewardExit)
		{
			return false;
		}
		
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.RealPVP)
		{
			return false;
		}
		
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Dungeon)
		{
			if (p_eBattleStatus != fcE_BATTLE_STATUS.GameOver)
			{
				return false;
			}
		}
		
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell)
		{
			if(_BattleDataPlanet.m_iContinentIndex == 0)
			{
				return false;
			}
		}

		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Restart goes through the entry checks and the start check for the same planet and mission,
	/// then asks the server to finish this battle with the Restart type.
	/// </summary>
	public void RestartMission()
	{
		if (_CheckEnterMission() == false)
		{
			return;
		}
		
		if (fcNetManager.Instance.m_PacketHandler_Battle.CheckStartBattle(p_iPlanetKey, p_iMissionCount, true))
		{
			fcNetManager.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Restart);
		}
	}

	/// <summary>
	/// Next is offered in Normal while missions remain on the planet, in Hell when a next planet
	/// exists, and in Dungeon while the cleared count is below the mission count capped by the
	/// contents level, e.g. 10 missions capped at 6 with 5 cleared gives true.
	/// </summary>
	public bool EnableNextMission()
	{
		if (IsEnableTutorialMissionMenu() == false)
		{
			return false;
		}
		
		if (m_bMustGotoMainSceneAfterBattle)
		{
			return false;
		}
		
		if (fcUIManager.m_BattleUI.p_scResult.p_bRewardExit)
		{
			return false;
		}

		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal)
		{
			if (this.p_iMissionCount < _BattleDataPlanet.p_iMissionCount)
			{
				return true;
			}
		}
		
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell)
		{
			if (_BattleDataPlanet.m_iNextPlanetKey > 0)
			{
				return true;
			}
		}
		
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Dungeon)
		{
			int iMissionCount = _BattleDataPlanet.p_iMissionCount;
			if (fcPlayerInfo.Instance.m_ContentsDataLevel.m_iDungeon > 0 && 
				iMissionCount > fcPlayerInfo.Instance.m_ContentsDataLevel.m_iDungeon)
			{
				iMissionCount = fcPlayerInfo.Instance.m_ContentsDataLevel.m_iDungeon;
			}
			
			if (fcPlayerInfo.Instance.m_BattleClearInfo.m_iClearDungeon < iMissionCount)
			{
				return true;
			}
		}
		
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon)
		{
			return false;
		}
		
		return false;
	}

	/// <summary>
	/// Normal and Dungeon move to the next mission number, Hell to the next planet key, and
	/// DarkDungeon keeps both; the finish request is sent only if the start check passes.
	/// </summary>
	public void NextMission()
	{
		if (_CheckEnterMission() == false)
		{
			return;
		}
		
		int iPlanetKey = p_iPlanetKey;
		int iMissionCount = p_iMissionCount;
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal)
		{
			++iMissionCount;
		}
		else if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell)
		{
			iPlanetKey = _BattleDataPlanet.m_iNextPlanetKey;
		}
		else if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Dungeon)
		{
			++iMissionCount;
		}
		else if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon)
		{
		}
		
		if (fcNetManager.Instance.m_PacketHandler_Battle.CheckStartBattle(iPlanetKey, iMissionCount, true))
		{
			fcNetManager.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Next);
		}
	}
	
	/// <summary>
	/// PvP is blocked when honor is full and Wanted when its entry is missing or its time has
	/// passed, each with a message box; time attack, raids and other modes always pass.
	/// </summary>
	private bool _CheckEnterMission()
	{
		if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.PVP)
		{
			if (fcPlayerInfo.Instance.p_IsFullHonor)
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("Msg_Enter_MaxHonor2"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
				return false;
			}
		}
		else if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack || this.p_MissionModeTypeIsRaid)
		{
			// nothing to do~
		}
		else if (this.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
		{
			fcWantedInfo info = GetCurrentWantedInfo();
			if(info == null || info.m_dtRemainTime <= DateTime.Now)
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("WANTED_TIME_OUT"), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f);
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// Returns true only when a piece counter is at 999 or more and this mission's rewards include
	/// that piece kind, either as the planet's reward type or as a piece count above zero in the
	/// mission rewards.
	/// </summary>
	public bool IsCheckItemPieceFull(int iPlanetKey, int iMissionCount)
	{
		bool bUniqueFull = fcPlayerInfo.Instance.m_ItemPiece[0] >= 999;
		bool bLegendFull = fcPlayerInfo.Instance.m_ItemPiece[1] >= 999;
		
		if (bUniqueFull == false &&
			bLegendFull == false)
		{
			return false;
		}
		
		fcDataInfoPlanet DataPlanet = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(iPlanetKey, fcE_DATAINFO_TYPE.Planet);
		if (DataPlanet == null)
		{
			return false;
		}
		
		List<fcDataInfoReward> RewardInfo = DataPlanet.GetMissionRewardList(iMissionCount);
		if (RewardInfo == null)
		{
			return false;
		}
		
		if (DataPlanet.m_eRewardType == fcE_REWARD_TYPE.UniqueItemPiece && bUniqueFull)
		{
			return true;
		}
		else if (DataPlanet.m_eRewardType == fcE_REWARD_TYPE.LegendItemPiece && bLegendFull)
		{
			return true;
		}
		else
		{
			int iUniquePieceCount = 0, iLegendPieceCount = 0;
			if (DataPlanet.GetMissionRewardItemPieceCount(iMissionCount, ref iUniquePieceCount, ref iLegendPieceCount))
			{
				if ((iUniquePieceCount > 0 && bUniqueFull) || (iLegendPieceCount > 0 && bLegendFull))
				{
					return true;
				}
			}
		}
		
		return false;
 	}

	/// <summary>
	/// Message box callback: on OK it sends the finish request with the Next type.
	/// </summary>
	private void ConfirmItemPieceNextMission( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcNetManager.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Next);
		}
	}
	
	/// <summary>
	/// Message box callback: on OK it sends the finish request with the Restart type.
	/// </summary>
	private void ConfirmItemPieceRestartMission( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcNetManager.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Restart);
		}
	}
};
