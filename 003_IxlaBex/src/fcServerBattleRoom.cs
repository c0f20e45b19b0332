/*
 * Runs one battle on the server side as a status machine driven by Update, moving through Load,
 * Wait, Move, Run, Reward, GameClear and GameOver, with _fAttackWaitTime as the shared countdown
 * that gates every step. Team slot 0 holds the game DB's team, and the enemy slot is rebuilt for
 * each sector by _SetBattleRun and cleared again by _DeadTeamProcess. On each due Run tick, at
 * most one thing happens, in this priority: a wiped-out team is settled, or a pending
 * counterattack runs, or one reserved skill runs, or else the character whose attack gauge reaches
 * 100 attacks. Skills are only queued by UsePlayerSkill, whether from player input or from the AI
 * pass in _UpdateUseAiSkill, and are executed later by _ProcessUsePlayerSkill. Per-target results
 * collect in _ApplyTargetList and are flushed as one message, while each sent action adds its play
 * time to the countdown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class fcServerBattleRoom
{
	/// <summary>
	/// Starts as Move, but the constructor switches it to Load. Update has no Load case, so nothing
	/// advances until ActiveBattle sets Wait.
	/// </summary>
	protected fcE_BATTLE_STATUS _eBattleStatus = fcE_BATTLE_STATUS.Move;
	/// <summary>
	/// Countdown in seconds. The Wait, Move, Reward and Run updates subtract frame time from it and
	/// act when it reaches zero. Sent actions and skills add their play time to it, and its current
	/// value goes into each action message before the addition.
	/// </summary>
	protected float _fAttackWaitTime;

	protected fcGameDB _GameDB;

	//	보드 처음 셋팅과 클리어 여부 체크
	protected fcDataInfoPlanet	_CurrentDataPlanet;
	/// <summary>
	/// Mission index within the planet, used for the sector lookups, the clear progress check and
	/// the player exp formula.
	/// </summary>
	protected int				_iMission;
	/// <summary>
	/// Sector counter. _SetBattleRun looks up the monster team with the value before incrementing
	/// it, so with three sectors it loads sectors 0, 1 and 2 and ends at 3. From then on, an enemy
	/// wipe leads to game clear instead of reward.
	/// </summary>
	protected int				_iCurrentSector;

	//	배틀룸 팀 정보
	public fcServerTeam[]		_TeamList = new fcServerTeam[(int)fcE_BATTLE_TEAM.Max];

	//	적용 대상자 리스트
	protected List<fcTargetBattleStatus>	_ApplyTargetList = new List<fcTargetBattleStatus>();

	//	행동 횟수, 연속 애니메이션등으로 인한 뷰어에서의 턴별 구분 처리
	protected int						_iActionCount;

	//	사용 시간
	protected float						_fBattleTime;

	//	몬스터군 자료
	protected fcDataInfoMonsterTeam		_CurrentDataMonsterInfo;

	//	데미지 합계
	protected int						_iSendDamageValue;

	//	반격 공격자 데이터
	protected fcServerCharacterObject	_CounterAttacker;
	/// <summary>
	/// Only one counterattack can be pending. Both fields are set together by SetCounterAttacker,
	/// and the pending state is tracked by _CounterAttacker alone.
	/// </summary>
	protected fcServerCharacterObject	_CounterAttackTarget;

	//	예약된 스킬 사용
	protected List<fcUsePlayerSkillInfo>	_ReservedPlayerSkillList = new List<fcUsePlayerSkillInfo>();

	//	일반공격
	protected fcServerBattleNormalAttackOrderInfo	_NormalAttackOrderInfo = new fcServerBattleNormalAttackOrderInfo();

	//	레이드
	protected float	_fRaidBattleTime;
	/// <summary>
	/// Raid power-up timer. It starts counting once the raid time passes the power-up start time
	/// and wraps to zero at the same threshold, which re-arms the fury step.
	/// </summary>
	protected float	_fPowerUpTime;
	/// <summary>
	/// False until the first power-up. It is passed to InitState, so the first re-init gets false
	/// and the later ones get true.
	/// </summary>
	protected bool	_bPowerUpStart;

	/// <summary>
	/// When false, the user team cannot cancel reserved skills. Other teams can still cancel.
	/// </summary>
	private bool	_bEnableCancelSkill		= true;
	/// <summary>
	/// When false, _ProcessUsePlayerSkill returns true without doing anything, which also blocks
	/// counterattacks and normal attacks in the run loop.
	/// </summary>
	private bool	_bEnableUseSkillProcess	= true;
	/// <summary>
	/// Lets the enemy team pick skills automatically in _UpdateUseAiSkill.
	/// </summary>
	private bool	_bEnableUseSkillAI		= true;

	/// <summary>
	/// When set, the next Wait expiry goes through Move even on a planet without stamina use.
	/// _UpdateBattleWait clears it.
	/// </summary>
	public bool		_bEnableFirstRun;
	public		fcServerBattleRoom(fcGameDB gameDB, fcDataInfoPlanet dataPlanet, int iMission)
	{
		_GameDB				= gameDB;
		_CurrentDataPlanet	= dataPlanet;
		_iMission			= iMission;
		_iCurrentSector		= 0;

		_CounterAttacker		= null;
		_iSendDamageValue		= 0;

		// Loaded for every room, but it is only counted down when the planet is in TimeAttack
		// mode.
		_fBattleTime		= fcSingleton<fcDataManager>.Instance.m_OtherData.m_fTimeAttackTime;

		// Sends the Load status right away. Update does nothing in Load until ActiveBattle is
		// called.
		_SetBattleStatus( fcE_BATTLE_STATUS.Load );

		if ( _GameDB != null )
		{
			// Initialises the DB team, stores it in slot 0 and links it to this room. The
			// finalizer reads the characters' m_BattleRoom to decide whether to undo the link.
			// Without a game DB, slot 0 stays null.
			_GameDB.m_Team.Init( 0 );
			_TeamList[0]	= _GameDB.m_Team;
			_GameDB.m_Team.SetBattleRoom( this );
		}
		_ReservedPlayerSkillList.Clear();

		_fRaidBattleTime	= 0;
		_fPowerUpTime		= 0;
		_bPowerUpStart		= false;

		_bEnableFirstRun	= false;
	}

	public fcDataInfoPlanet		p_CurrentDataPlanet			{ get { return _CurrentDataPlanet; } set { _CurrentDataPlanet = value; } }
	public int					p_iCurrentSector			{ get { return _iCurrentSector; } }
	public fcE_BATTLE_STATUS	p_eBattleStatus				{ get { return _eBattleStatus; } }
	public float				p_fAttackWaitTime			{ get { return _fAttackWaitTime; } }
	public bool					p_bEnableCancelSkill		{ get { return _bEnableCancelSkill; } set { _bEnableCancelSkill = value; } }
	public bool					p_bEnableUseSkillProcess	{ get { return _bEnableUseSkillProcess; } set { _bEnableUseSkillProcess = value; } }
	public bool					p_bEnableUseSkillAI			{ get { return _bEnableUseSkillAI; } set { _bEnableUseSkillAI = value; } }

	/// <summary>
	/// Only with a game DB: overwrites the cleared-dungeon value and queues a battle record message
	/// built from Copy() of the clear info.
	/// </summary>
	public	void	SetDungeon(int stage)
	{
		if ( _GameDB != null )
		{
			_GameDB.m_BattleClearInfo.m_iClearDungeon		= stage;
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_GetPlayerBattleRecordAck( _GameDB.m_BattleClearInfo.Copy() ) );
		}
	}

	/// <summary>
	/// The first request wins. While _CounterAttacker is set, later requests return false and are
	/// dropped. _ProcessCounterAttackAction and _SetBattleRun clear the slot again.
	/// </summary>
	public	bool	SetCounterAttacker( fcServerCharacterObject	counterAttack, fcServerCharacterObject counterTarget )
	{
		if ( _CounterAttacker == null )
		{
			_CounterAttacker		= counterAttack;
			_CounterAttackTarget	= counterTarget;

			return true;
		}
		return false;
	}

	~fcServerBattleRoom()
	{
		// A newer room may hold the same team: only a team still attached to this room is detached.
		if ( _GameDB != null && Array.Exists( _GameDB.m_Team.m_CharacterObjectList, co => co != null && co.m_BattleRoom == this ) )
			_GameDB.m_Team.SetBattleRoom( null );
		_ApplyTargetList.Clear();
	}

	public virtual	void		Update()
	{
		// A paused or zero-length frame freezes everything: the status timers, the time-attack
		// clock, the skill controllers and the raid time.
		if ( Time.deltaTime <= 0.0f )
			return;

		// Load, GameOver and GameClear have no case, so the status machine stops there until
		// outside calls such as ActiveBattle or RevivalHero change the status.
		switch ( _eBattleStatus )
		{
		case fcE_BATTLE_STATUS.Move:					_UpdateBattleMove();			break;
		case fcE_BATTLE_STATUS.Wait:					_UpdateBattleWait();			break;
		case fcE_BATTLE_STATUS.Run:						_UpdateBattleRun();				break;
		case fcE_BATTLE_STATUS.Reward:					_UpdateBattleReward();			break;
		}

		if ( _CurrentDataPlanet != null && _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack )
		{
			// Wait is left out, so the opening and in-between waits cost no time. GameClear is
			// also left out, so once _SetBattleGameClear has run, the clock stops and clear cannot
			// fire again.
			if ( _eBattleStatus == fcE_BATTLE_STATUS.Move || _eBattleStatus == fcE_BATTLE_STATUS.Run || _eBattleStatus == fcE_BATTLE_STATUS.Reward )
			{
				_fBattleTime		-= Time.deltaTime;
				if ( _fBattleTime <= 0.0f )
					_SetBattleGameClear();
			}
		}

		// Skill cooldowns tick in every status except Load and Wait, including GameOver and
		// GameClear.
		if ( _eBattleStatus != fcE_BATTLE_STATUS.Load && _eBattleStatus != fcE_BATTLE_STATUS.Wait )
		{
			_UpdateSkillController();
		}

		// Time-only raid call, made every frame. It does something only while in Run.
		_ProcessRaidBattleRun( true );
	}

	/// <summary>
	/// Returns 0 for an invincible or frozen target. Otherwise the result is at least 1. The attack
	/// and defence values are first limited by GetLimitStatValue, using the current, base and
	/// base-plus-item values.
	/// </summary>
	public static	int		ComputeDamageValue( fcServerCharacterObject attacker, fcServerCharacterObject target )
	{
		if ( target.p_IsInvincible || target.p_IsIce )
			return 0;

		int	iLimitTargetDefValue	= fcSingleton<fcDataManager>.Instance.GetLimitStatValue(
			target.p_iDefense, target.m_BaseStates.p_iDefense, target.m_BaseStates.p_iDefense + target.m_ItemStates.p_iDefense );
		int	iLimitAttackValue		= fcSingleton<fcDataManager>.Instance.GetLimitStatValue(
			attacker.p_iAttack, attacker.m_BaseStates.p_iAttack, attacker.m_BaseStates.p_iAttack + attacker.m_ItemStates.p_iAttack );


		//	데미지 공식
		//
		//	데미지 = 공격자 공격력 - (공격자공격력 * 피격자방어력 / (100 + 피격자방어력))
		//	데미지는 계산된 값의 +-10% 값으로 구함

		int	iDamage				= iLimitAttackValue - iLimitAttackValue * iLimitTargetDefValue / ( 100 + iLimitTargetDefValue );
		// Integer trace: attack 200 and defence 100 give 200 - 20000 / 200 = 100, and the roll
		// below then gives 90 to 110 after truncation. Defence 0 gives the full attack value.
		if ( iDamage <= 0 )
			iDamage = 1;
		else
			iDamage				= (int)UnityEngine.Random.Range( (float)iDamage * 0.9f, (float)iDamage * 1.1f );

		// A base of 1 rolls between 0.9 and 1.1, which truncates to 0 or 1. This second floor
		// keeps the minimum at 1.
		if ( iDamage <= 0 )
			iDamage = 1;

		return iDamage;
	}
	/// <summary>
	/// bSend is false only in RevivalHero, which changes the status without announcing it.
	/// </summary>
	protected void	_SetBattleStatus( fcE_BATTLE_STATUS	eBattleStatus, bool bSend = true )
	{
		_eBattleStatus	= eBattleStatus;

		if ( bSend )
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleStatusAck( _eBattleStatus ) );
	}
	/// <summary>
	/// iHpPlus is the HP change, negative for damage, so a two-target hit of 30 each adds -60 to
	/// _iSendDamageValue.
	/// </summary>
	public	void	AddApplyTargetInfo( int	iSkillKey, fcABNORMAL_APPLY_TYPE eApplyType, fcDAMAGE_TYPE eDamageType, int iBattleUid, int iHp, int iHpPlus, bool bCounterAttack = false )
	{
		fcTargetBattleStatus	newInfo				= new fcTargetBattleStatus();
		newInfo.m_iSkillKey							= iSkillKey;
		newInfo.m_eApplyType						= eApplyType;
		newInfo.m_eDamageType						= eDamageType;
		newInfo.m_iBattleUid						= iBattleUid;
		newInfo.m_iHp								= iHp;
		newInfo.m_iHpPlus							= iHpPlus;
		newInfo.m_bCounterAttack					= bCounterAttack;

		_iSendDamageValue							+= iHpPlus;

		_ApplyTargetList.Add( newInfo );
	}
	public void	SendApplyTargetInfo( int iAttackerBattleUid, float fWaitPlayTime, int iSkillKey, fcDAMAGE_TYPE eDamageType )
	{
		// With nothing pending, no message is sent and the countdown is not extended.
		if ( _ApplyTargetList.Count > 0 )
		{
			bool bBottle	= false;
			// True only for an attacker-owned batch whose HP changes sum to exactly zero.
			if ( iAttackerBattleUid > 0 && _iSendDamageValue == 0 )
				bBottle		= true;

			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_SetHeroBattleStatusAck(
				iAttackerBattleUid, _ApplyTargetList.ToArray(), iSkillKey, eDamageType, _fAttackWaitTime, bBottle, _iActionCount ) );

			// The message carries the wait time from before this addition. For example, with a
			// wait of 0 and fWaitPlayTime 1.5, the message holds 0 and the next step waits 1.5
			// seconds.
			_fAttackWaitTime	+= fWaitPlayTime;
			_ApplyTargetList.Clear();

			_iSendDamageValue	= 0;
		}
	}
	/// <summary>
	/// Starts a battle: re-inits team 0, which must exist, restarts the sectors, and waits 2
	/// seconds in Wait.
	/// </summary>
	public		void	ActiveBattle()
	{
		_TeamList[0].Init( 0 );
		_iCurrentSector	= 0;
		_fAttackWaitTime	= 2.0f;
		_SetBattleStatus( fcE_BATTLE_STATUS.Wait );
	}
	//
	//	WAIT FUNCTIONS
	//
	private	void	_UpdateBattleWait()
	{
		_fAttackWaitTime			-= Time.deltaTime;
		if ( _fAttackWaitTime <= 0.0f )
		{
			_fAttackWaitTime		= 0.0f;
			// Planets that use stamina, or a pending first run, spend another 2 seconds in Move
			// before Run. Otherwise the enemy team is built straight away.
			if ( _CurrentDataPlanet.m_bUseStamina || _bEnableFirstRun )
			{
				_bEnableFirstRun	= false;
				_SetBattleMove();
			}
			else
			{
				_SetBattleRun();
			}
		}
	}
	//
	//	MOVE FUNCTIONS
	//
	private	void	_UpdateBattleMove()
	{
		// Move is only a timed pause. When it runs out, the next sector's enemies are built.
		_fAttackWaitTime			-= Time.deltaTime;
		if ( _fAttackWaitTime <= 0.0f )
		{
			_fAttackWaitTime		= 0.0f;
			_SetBattleRun();
		}
	}
	private void	_UpdateSkillController()
	{
		// Both slots are checked, so a removed enemy team is skipped without error.
		for ( int team = 0; team < (int)fcE_BATTLE_TEAM.Max; team++ )
		{
			if ( _TeamList[team] != null )
				_TeamList[team].m_SkillControl.Update();
		}
	}
	private	void	_SetBattleMove()
	{
		// Fixed 2-second Move phase, announced to the client.
		_fAttackWaitTime			= 2.0f;
		_SetBattleStatus( fcE_BATTLE_STATUS.Move );
	}
	//
	//	RUN FUNCTIONS
	//
	private	void	_CreateMonsterTeam( fcDataInfoMonsterTeam dataMonsetInfo, ref fcCharacterObjectData[] monsterList, ref fcServerTeam team )
	{
		// Monster slot index equals team position, and monsterList mirrors the team so the client
		// message matches. Keys of 0 or below, or keys with no data, leave the slot empty.
		for ( int index = 0; index < (int)fcE_BATTLE_TEAM_LIST.Max; index++ )
		{
			int iMonsterKey			= dataMonsetInfo.m_MonsterKey[index];

			if ( iMonsterKey > 0 )
			{
				fcDataInfoCharacter	dataCharacter	= null;
				// Group teams take character data from the team's own group lookup, and others
				// from the global character table.
				if ( dataMonsetInfo.m_bUseGroup )
					dataCharacter	= dataMonsetInfo.GetMonsterGroupData( iMonsterKey );
				else
					dataCharacter	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( iMonsterKey, fcE_DATAINFO_TYPE.Character );

				if ( dataCharacter != null )
				{
					fcServerCharacterObject	newMonster	= new fcServerCharacterObject( dataCharacter, 0ul, dataMonsetInfo.m_iLevel );

					team.SetCharacter( (int)index, newMonster );

					monsterList[index]	= newMonster.p_CharacterData;
				}
			}
		}
	}
	/// <summary>
	/// Mirrors the user team: each occupied user slot gets a copy of the same character at the same
	/// position.
	/// </summary>
	private	void	_CreatePVPMonsterTeam( ref fcCharacterObjectData[] monsterList, ref fcServerTeam team )
	{
		for ( int index = 0; index < (int)fcE_BATTLE_TEAM_LIST.Max; index++ )
		{
			if ( _TeamList[0].m_CharacterObjectList[index] == null )
				continue;
			int iMonsterKey			= _TeamList[0].m_CharacterObjectList[index].p_iCharacterKey;
			// Half the user level, truncated. Level 7 gives 3, and level 1 gives 0, which is
			// raised to 1 below.
			int	iLevel				= (int)(_TeamList[0].m_CharacterObjectList[index].p_iLevel * 0.5f);

			if ( iMonsterKey > 0 )
			{
				fcDataInfoCharacter	dataCharacter	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( iMonsterKey, fcE_DATAINFO_TYPE.Character );
				if ( dataCharacter != null )
				{
					fcServerCharacterObject	newMonster	= new fcServerCharacterObject( dataCharacter, 0ul, iLevel == 0 ? 1 : iLevel ); 

					team.SetCharacter( (int)index, newMonster );

					monsterList[index]	= newMonster.p_CharacterData;
				}
			}
		}
	}
	/// <summary>
	/// Random teams place monster k at position monsetPosList[k]. The position list must be at
	/// least as long as the monster list.
	/// </summary>
	private	void	_CreateRandomMonsterTeam( fcDataInfoMonsterTeam dataMonsetInfo, ref fcCharacterObjectData[] monsterList, ref fcServerTeam team )
	{
		List<fcDataInfoCharacter>	monsterList_data	= dataMonsetInfo.GetRandomMonsterList();
		List<int>					monsetPosList		= fcSingleton<fcDataManager>.Instance.GetPositionInfo( monsterList_data.Count );

		for ( int index = 0; index < monsterList_data.Count; index++ )
		{
			fcDataInfoCharacter dataHero	= monsterList_data[index];
			if ( dataHero != null )
			{
				fcServerCharacterObject	newHero	= new fcServerCharacterObject( dataHero, 0ul, dataMonsetInfo.m_iLevel );
				if ( newHero != null )
				{
					team.SetCharacter( monsetPosList[index], newHero );

					monsterList[monsetPosList[index]]	= newHero.p_CharacterData;
				}
			}
		}
	}

	private	void	_SetBattleRun()
	{
		// A fresh team is built each sector with team ID 1, replacing the previous enemy slot
		// further down.
		fcServerTeam							enemyTeam	= new fcServerTeam( 1 );

		fcCharacterObjectData[]					monsterList = new fcCharacterObjectData[(int)fcE_BATTLE_TEAM_LIST.Max];
		if ( _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP )
		{
			_CreatePVPMonsterTeam( ref monsterList, ref enemyTeam );
		}
		else
		{
			// Looked up with the sector value before it is incremented, so the first Run uses
			// sector 0.
			_CurrentDataMonsterInfo					= _CurrentDataPlanet.GetSectorMonsterTeam( _iMission, _iCurrentSector );
			if ( _CurrentDataMonsterInfo.m_bUseCount )
			{
				_CreateRandomMonsterTeam( _CurrentDataMonsterInfo, ref monsterList, ref enemyTeam );
			}
			else
			{
				_CreateMonsterTeam( _CurrentDataMonsterInfo, ref monsterList, ref enemyTeam );
			}
		}

		// In raid mode the world boss fills its position only if the sector left that slot empty.
		// Afterwards, every enemy in the team is flagged as a raid boss.
		if ( _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Raid )
		{
			int		iBossKey			= 0;
			int		iBossPos			= 0;
			_CurrentDataPlanet.GetWorldBossKey( ref iBossKey, ref iBossPos );
			if ( iBossKey > 0 && monsterList[iBossPos] == null)
			{
				fcDataInfoCharacter dataHero	= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>( iBossKey, fcE_DATAINFO_TYPE.Character );
				if ( dataHero != null )
				{
					fcServerCharacterObject	newHero	= new fcServerCharacterObject( dataHero, 0ul, 30 );
					newHero.p_iHP	= 1;
					enemyTeam.SetCharacter( iBossPos, newHero );

					monsterList[iBossPos]	= newHero.p_CharacterData;
				}
			}
			for( int index = 0; index < (int)fcE_BATTLE_TEAM_LIST.Max; index++ )
			{
				if ( enemyTeam.m_CharacterObjectList[index] != null )
				{
					enemyTeam.m_CharacterObjectList[index].p_bServerRaidBoss	= true;
				};
			}
		}

		// Capped at the mission's sector count, which _DeadTeamProcess compares against to choose
		// clear or reward.
		if ( _iCurrentSector < _CurrentDataPlanet.GetMissionSectorCount( _iMission ) )
			_iCurrentSector++;

		// Linked to the room before it becomes visible in _TeamList.
		enemyTeam.SetBattleRoom( this );
		_TeamList[(int)fcE_BATTLE_TEAM.Enemy]	= enemyTeam;

		// Run begins with a 2-second delay before the first action.
		_SetBattleStatus( fcE_BATTLE_STATUS.Run );
		_fAttackWaitTime	= 2.0f;

		fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_SetBattleTeamAck( monsterList, (int)fcE_BATTLE_TEAM.Enemy, _iCurrentSector ) );

		// Drops any counterattack left over from the previous sector.
		_CounterAttacker	= null;

		// Attack values are reset before the order list is started from _TeamList, so every sector
		// begins with fresh gauges.
		_ResetAttackValue();
		_NormalAttackOrderInfo.StartNormalAttackOrderList( _TeamList );
	}
	private void	_ResetAttackValue()
	{
		for ( int index = 0; index < (int)fcE_BATTLE_TEAM.Max; index++ )
		{
			fcServerTeam	team	= _TeamList[index];
			if ( team != null )
				team.ResetAttackValue();
		}
	}
	/// <summary>
	/// Steps run only when the countdown has expired. Each step adds play time back to the
	/// countdown, which paces the battle to the viewer's animations.
	/// </summary>
	protected virtual	void	_UpdateBattleRun()
	{
		if ( _fAttackWaitTime <= 0.0f )
		{
			_fAttackWaitTime							= 0.0f;

			bool	isAlreadyTurnEnd	= false;

			// _ProcessRaidBattleRun returns false in this class, so the chain below runs unless an
			// override returns true.
			if ( false == _ProcessRaidBattleRun() )
			{
				// Short-circuit order gives the priority: a wiped team, then a counterattack, then
				// one reserved skill. A normal attack happens only when none of them acted.
				if (	false == _DeadTeamProcess() &&
						false == _ProcessCounterAttackAction() &&
						false == _ProcessUsePlayerSkill() )
				{
					_UpdateCharacterObjectList();
					isAlreadyTurnEnd = true;
				}
			}
			// Expired abnormal states are removed on every due tick, whichever branch ran.
			foreach ( fcServerTeam team in _TeamList )
			{
				if ( team != null )
					team.UpdateRemoveAbnormalList();
			}

			// After a normal attack the order list is not refreshed again. It is refreshed after
			// any other outcome.
			if ( isAlreadyTurnEnd == false )
			{
				_NormalAttackOrderInfo.UpdateNormalAttackOrderList( _TeamList );
			}
		}
		else
		{
			_fAttackWaitTime							-= Time.deltaTime;
		}

		// Copied every frame, so toggling the client setting switches AI skill use for the user
		// team immediately.
		_TeamList[0].m_bAutoBattle	= fcSingleton<fcUserConfig>.Instance.m_bAutoBattle;			// 클라이언트 자동전투 유지값 셋팅
		// The AI pass runs every frame in Run, not only on due ticks, so skills can be queued
		// while an animation delay is still running.
		_UpdateUseAiSkill();
	}
	protected	virtual	bool	_ProcessRaidBattleRun( bool bOnlyTimeUpdate = false )
	{
		if ( _CurrentDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Raid )
			return false;
		if ( _eBattleStatus != fcE_BATTLE_STATUS.Run )
			return false;

		// Called both from Update (time only) and from _UpdateBattleRun, so raid time grows on
		// each call.
		_fRaidBattleTime									+= Time.deltaTime;

		if ( bOnlyTimeUpdate )
		{
			if ( _fRaidBattleTime >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_fWorldBossPowerUpStartTime )
				_fPowerUpTime								+= Time.deltaTime;
		}
		else
		{
			// Fury fires on a due tick when it has never fired or the power-up timer has wrapped
			// to zero. It re-inits every enemy, adds 3 seconds to the countdown, and plays the
			// animation for the last enemy found.
			if ( _fRaidBattleTime >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_fWorldBossPowerUpStartTime )
			{
				// 홀수회마다 딜레이를 걸어준다.
				if ( _fAttackWaitTime <= 0 )
				{
					if ( _fPowerUpTime <= 0 || !_bPowerUpStart )
					{
						int		iBossID = 0;
						foreach ( fcServerCharacterObject serverCO in _TeamList[1].m_CharacterObjectList )
						{
							if ( serverCO != null )
							{
								serverCO.InitState( true, false, true, _bPowerUpStart );
								iBossID	= serverCO.p_iBattleUid;
							}
						}
						_fAttackWaitTime							= (2.0f + 1.0f);
						_bPowerUpStart								= true;

						// 연출
						fcCharacterObject	co	= fcBattleManager.Instance.FindCharacterByBattleUid( iBossID );
						if ( co != null )
						{
							co.m_AnimationController.Play( "Win", "Idle", 0.3f );

							if ( fcUIManager.m_BattleUI != null )
							{
								fcUIManager.m_BattleUI.p_scRaid.ShowFuryMessage( co.p_iCharacterKey );
							}
						}
					}
				}

				// The timer wraps to zero when it reaches the same start time, so fury repeats on
				// that period after the first time.
				_fPowerUpTime								+= Time.deltaTime;
				if ( _fPowerUpTime >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_fWorldBossPowerUpStartTime )
					_fPowerUpTime							= 0.0f;
			}
		}
		return false;
	}
	//
	private class	fcUsekillInfo
	{
		/// <summary>
		/// Slot index kept alongside its skill, so the random pick can hand the index back to
		/// UsePlayerSkill.
		/// </summary>
		public int m_iIndex;
		public fcDataInfoSkill m_Skill;
		public fcUsekillInfo( int		iIndex,
							  fcDataInfoSkill	skill )
		{
			m_iIndex = iIndex;
			m_Skill = skill;
		}
	}
	//
	private	fcDataInfoSkill		_IsUseAiSkill(fcServerTeam	team, int		iIndex, bool	bUseAi )
	{
		// Returns the skill only if its hero is alive, its cooldown is ready, a check-mode target
		// search finds someone, and, for a summon, the team has a free slot. In every other case
		// it returns null.
		fcDataInfoSkill			skill		= team.m_SkillControl.GetUseSkill( iIndex );
		fcServerCharacterObject	hero		= (fcServerCharacterObject)team.m_SkillControl.GetUseSkillHero( iIndex );

		if ( skill != null && hero != null )
		{
			if ( hero.p_bLive == false )
				return null;

			if ( team.m_SkillControl.IsUseSkillTime( iIndex ) == false )
				return null;

			List<fcServerCharacterObject>   targetList = new List<fcServerCharacterObject>();
			if ( _GetTargetList( hero, skill, ref targetList, true, true ) == false )
				return null;

			if ( skill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Summon && team.GetSummonEnableIndex() == -1 )
				return null;

			return skill;
		}
		return null;
	}
	//
	protected	void	_UpdateUseAiSkill()
	{
		// AI skill selection happens only during Run.
		if ( _eBattleStatus != fcE_BATTLE_STATUS.Run )
			return;

		for ( int team = 0; team < (int)fcE_BATTLE_TEAM.Max; ++team )
		{
			fcServerTeam teamData = _TeamList[team];
			if ( teamData == null )
				continue;

			// The enemy team uses AI when _bEnableUseSkillAI is set. Any team, the user team
			// included, uses AI when its auto-battle flag is on.
			if ( ( team == (int)fcE_BATTLE_TEAM.Enemy && _bEnableUseSkillAI ) ||
				 ( teamData.m_bAutoBattle ) )
			{
				// A team that already has a reserved skill waiting is skipped, so each team queues
				// at most one AI skill at a time.
				if ( teamData.m_SkillControl.p_IsSkillWait == true )
					continue;

				List<fcUsekillInfo> useSkillList = new List<fcUsekillInfo>();
				fcDataInfoSkill		dataSkill = null;
				// Slots 0 to 9 are the regular skill slots checked first.
				for ( int skill = 0; skill < 10; ++skill )
				{
					dataSkill = _IsUseAiSkill( teamData, skill, ( team == (int)fcE_BATTLE_TEAM.Enemy ) ? true : false );
					if ( dataSkill != null )
						useSkillList.Add( new fcUsekillInfo( skill, dataSkill ) );
				}

				// 더 많은 스킬리스트 목록 점검
				if ( teamData.m_SkillControl.m_MoreSkillInfoList.Count > 0 )
				{
					int	nRealIndex = 0;
					for ( int skill = 0; skill < teamData.m_SkillControl.m_MoreSkillInfoList.Count; ++skill )
					{
						// m_MoreSkillInfoList 의 index 값은 무조건 10부터 시작해서 n이 index값으로 올라간다.
						nRealIndex = skill + 10;

						dataSkill = _IsUseAiSkill( teamData, nRealIndex, ( team == (int)fcE_BATTLE_TEAM.Enemy ) ? true : false );
						if ( dataSkill != null )
							useSkillList.Add( new fcUsekillInfo( nRealIndex, dataSkill ) );
					}
				}

				if ( useSkillList.Count > 0 )
				{
					// Uniform random choice among all usable skills.
					int		skillIndex	= UnityEngine.Random.Range( 0, useSkillList.Count );
					// bUseAI is true only for the enemy team, so the user's auto-battle skills
					// take the player path and its client messages.
					UsePlayerSkill( team, useSkillList[skillIndex].m_iIndex, ( team == (int)fcE_BATTLE_TEAM.Enemy ) ? true : false );
				}
			}
		}
	}
	//
	protected	bool	_ProcessCounterAttackAction()
	{
		// Returns false when nothing is pending, so the run loop falls through to skills.
		if ( _CounterAttacker == null || _CounterAttackTarget == null )
			return false;

		// If either side has died, the counterattack is dropped, and false lets the loop try a
		// skill or normal attack in the same tick.
		if ( !_CounterAttacker.p_bLive || !_CounterAttackTarget.p_bLive )
		{
			_CounterAttacker		= null;
			return false;
		}

		// Runs as a normal attack against the stored target only.
		_ProcessNormalAttack( _CounterAttacker, true );
		_CounterAttacker	= null;
		_iActionCount++;
		return true;
	}
	//
	protected bool _ProcessUsePlayerSkill()
	{
		// Disabled processing reports true, so the run loop treats it as an action and does not
		// attack normally.
		if ( false == _bEnableUseSkillProcess )
			return true;

		List<fcUsePlayerSkillInfo>	removeSkillList		= new List<fcUsePlayerSkillInfo>();

		// At most one reservation runs per call, and the method returns right after removing it.
		// Reservations that fail are collected and removed after the loop.
		foreach ( fcUsePlayerSkillInfo info in _ReservedPlayerSkillList )
		{
			fcServerTeam				team			= info.m_Team;
			fcDataInfoSkill				skill			= team.m_SkillControl.GetUseSkill( info.m_iSkillIndex );
			fcServerCharacterObject		hero			= (fcServerCharacterObject)team.m_SkillControl.GetUseSkillHero( info.m_iSkillIndex );
			fcE_USESKILL_NAK_TYPE		useSkillResult	= fcE_USESKILL_NAK_TYPE.NotSkill;
		
			if ( skill != null && hero != null )
			{
				// For AI reservations this also checks for targets. For player reservations only
				// the hero's state is checked here.
				useSkillResult							= _CheckUseEnableSkill( hero, skill, info.m_bUseAI );

				if( useSkillResult == fcE_USESKILL_NAK_TYPE.None )
				{
					// Cooldown not ready: the reservation stays queued, with no NAK, and is tried
					// again on a later tick.
					if ( !team.m_SkillControl.IsUseSkillTime( info.m_iSkillIndex ) )
					{
						continue;
					}

					List<fcServerCharacterObject>	targetList			= new List<fcServerCharacterObject>();
					// Target search in live mode (bCheck false), so the selection here is the one
					// actually used.
					if ( _GetTargetList( hero, skill, ref targetList, info.m_bUseAI, false ) == false )
						useSkillResult	= fcE_USESKILL_NAK_TYPE.NoTarget;
					else 
					{
						//	스펠캐릭터 특별처리 파트
						if ( skill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Summon )
						{
							//	소환
							int	iSummonEnableIndex	= team.GetSummonEnableIndex();
							if ( iSummonEnableIndex != -1 )
							{
								fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.UseSkillAI, hero.p_iBattleUid, skill.m_iKey ) );

								// A summon adds 1 second before the summon and 1 after, 2 seconds
								// in total.
								_fAttackWaitTime											+= 1.0f;
								// The summon takes the hero's level, team and room, and records
								// the hero as its summoner.
								fcServerCharacterObject	summonObject	= new fcServerCharacterObject( skill.m_summonCharacter, 0ul, hero.p_iLevel );
								team.SetCharacter( iSummonEnableIndex, summonObject, false );
								summonObject.m_BattleRoom	= this;
								summonObject.InitState( false );
								summonObject.p_iTeamID		= hero.p_iTeamID;
								summonObject.m_SummonerUid	= hero.p_iBattleUid;
								fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_CreateSummonAck( summonObject.p_CharacterData, summonObject.p_iTeamID, iSummonEnableIndex ) );
								_fAttackWaitTime											+= 1.0f;
							}
						}
						else
						{
							//	스킬 사용 메시지
							if ( team.p_iTeamID == (int)fcE_BATTLE_TEAM.User )
								fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.UseSkill, info.m_iSkillIndex, 0 ) );
							else
								fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.UseSkillAI, hero.p_iBattleUid, skill.m_iKey ) );

							_fAttackWaitTime											+= 1.0f;

							// Fixed targets replace the computed ones, keeping only those found
							// alive by battle uid. The list may end up empty.
							if ( info.m_FixedTargetList != null )
							{
								targetList.Clear();

								foreach( int iTarget in info.m_FixedTargetList )
								{
									fcServerCharacterObject	co	= FindTeamCharacterObject( iTarget );
									if ( co != null && co.p_bLive )
									{
										targetList.Add( co );
									}
								}
							}

							//	크리티컬 체크
							fcDAMAGE_TYPE	damageType	= fcDAMAGE_TYPE.Normal;
							// Critical is rolled only for skills that have a critical play time. A
							// hero with p_iCritical 25 crits on 25 of the 100 values 0 to 99, and
							// m_bFixedAllCritical forces it.
							float			fAttackTime	= skill.m_fSkillUseTime;

							if(skill.m_fCriticalTime > 0)
							{
								// 무적 대상 하나뿐이면 크리티컬 판정 안함
								bool	bCheck	= true;
								if ( targetList.Count == 1 && targetList[0].p_IsInvincible )
									bCheck	= false;

								if ( bCheck )
								{
									if ( UnityEngine.Random.Range( 0, 100 ) < hero.p_iCritical || info.m_bFixedAllCritical )
									{
										// In TimeAttack mode a critical keeps the normal play
										// time.
										if( _CurrentDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack )
											fAttackTime		= skill.m_fCriticalTime;
										damageType	= fcDAMAGE_TYPE.Critical;
									}
								}
							}

							// A fixed damage type overrides the roll, and a fixed critical also
							// takes the critical play time outside TimeAttack.
							if ( info.m_bFixedDamageType )
							{
								damageType	= info.m_eDamageType;
								if ( info.m_eDamageType == fcDAMAGE_TYPE.Critical && _CurrentDataPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack )
									fAttackTime		= skill.m_fCriticalTime;
							}

							int iCounterAttackerID = (-1);

							// The abnormal effects must be applied first, because
							// _SendAttackActionInfo flushes the batch that _ApplyAbnormal fills.
							_ApplyAbnormal( hero, targetList, skill, damageType, iCounterAttackerID, info.m_bFixedDeadDamage );
							_SendAttackActionInfo( hero.p_iBattleUid, targetList, skill.m_iKey, damageType, fAttackTime );
						}
						fcDebug.Log( "UseSkill : " + skill.m_strName, "None" );
					}
					//	이후 처리들
					if ( useSkillResult == fcE_USESKILL_NAK_TYPE.None )
					{
						// On success the cooldown restarts and the team's skill-wait is released,
						// which lets the AI queue again.
						team.m_SkillControl.ResetUseSkillTime( info.m_iSkillIndex );
						team.m_SkillControl.SetSkillWait( false, true );

						_iActionCount++;
						_ReservedPlayerSkillList.Remove( info );
						return true;
					}
					
				}
			}
			//	실패
			team.m_SkillControl.SetSkillWait( false, false );
			if ( team.p_iTeamID == (int)fcE_BATTLE_TEAM.User )
				fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleUsePlayerSkillAck(fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.Nak, info.m_iSkillIndex, (int)useSkillResult ) );

			removeSkillList.Add( info );
		}

		// Removed here rather than inside the loop, because changing a List during foreach throws
		// InvalidOperationException.
		foreach ( fcUsePlayerSkillInfo info in removeSkillList )
		{
			_ReservedPlayerSkillList.Remove( info );
		}
		return false;
	}
	protected virtual	void	_SetBattleReward()
	{
		_fAttackWaitTime	= 0.0f;

		// Reward lasts 2 seconds before the next Move or Run.
		_fAttackWaitTime	= 2.0f;
		_SetBattleStatus( fcE_BATTLE_STATUS.Reward );

		if ( _CurrentDataPlanet.m_bUseStamina )
		{
			fcServerTeam	serverTeam	= FindTeam( _GameDB.m_Team.p_iTeamID, true );
			int				iAddExp		= serverTeam.p_iAddExp;
			// Hero exp is scaled by the planet rate and truncated. For example, 100 at rate 1.5
			// gives 150.
			iAddExp									= (int)( iAddExp * _CurrentDataPlanet.m_fPlusHeroExpRate );
			_GameDB.m_Team.AddExp( iAddExp );
			_ProcessBattleReward( fcE_REWARD_TIME.BattleReward );
		}

		if ( _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack )
		{
			// Each cleared sector in time attack adds clear time back to the clock.
			_fBattleTime		+= fcSingleton<fcDataManager>.Instance.m_OtherData.m_fTimeAttackClearTime;
		}
	}

	protected void _SetBattleGameOver()
	{
		// Status is announced before the consolation exp, which uses bWin false.
		_SetBattleStatus( fcE_BATTLE_STATUS.GameOver );
		_AddPlayerExp( false );
	}
	protected	virtual	void	_AddPlayerExp( bool bWin )
	{
		// Tutorial maps and max-level players get no player exp.
		if ( _CurrentDataPlanet.p_IsTutorialMap )
		{
			return;
		}

		// 용사의 경험치부터 추가.
		// 최대레벨 체크
		if ( fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel >= fcSingleton<fcDataManager>.Instance.GetPlayerMaxLevel() )
		{
			return;
		}

		int	iExp		= fcFormula.AddPlayerExp(
			_CurrentDataPlanet.m_eMissionModeType, _CurrentDataPlanet.m_iSpaceIndex,
			_CurrentDataPlanet.m_iContinentIndex, _iMission, bWin );

		_GameDB.m_PlayerBaseData.m_iExp		+= iExp;
		if ( _GameDB.m_PlayerBaseData.m_iExp >= _GameDB.m_PlayerBaseData.m_iMaxExp )
		{
			// Only one level is taken per call. For example, 90 of 100 plus 30 becomes 20 at the
			// next level, with the max exp reloaded for that level.
			_GameDB.m_PlayerBaseData.m_iExp	-= _GameDB.m_PlayerBaseData.m_iMaxExp;
			_GameDB.m_PlayerBaseData.m_iLevel++;
			_GameDB.m_PlayerBaseData.m_iMaxExp	= fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp( _GameDB.m_PlayerBaseData.m_iLevel );
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_UpdatePlayerLevelAck( _GameDB.m_PlayerBaseData.m_iLevel, _GameDB.m_PlayerBaseData.m_iExp ) );
		}
		else
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_UpdatePlayerExpAck( _GameDB.m_PlayerBaseData.m_iExp ) );
		}
	}
	private	void	_UpdateBattleReward()
	{
		_fAttackWaitTime		-= Time.deltaTime;
		if ( _fAttackWaitTime <= 0.0f )
		{
			_fAttackWaitTime	= 0.0f;
			// Same split as the Wait phase: stamina planets pause in Move, while others start the
			// next sector at once.
			if ( _CurrentDataPlanet.m_bUseStamina )
			{
				_SetBattleMove();
			}
			else
			{
				_SetBattleRun();
			}
		}
	}
	protected	virtual	void	_SetBattleGameClear()
	{
		if( _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal)
		{
			// Progress advances only when this planet index matches the cleared planet count and
			// this mission is the next uncleared one. For example, with 2 missions cleared, only
			// mission 3 counts, and replays change nothing.
			if ( _GameDB.m_BattleClearInfo.p_iClearPlanetCount == _CurrentDataPlanet.m_iContinentIndex &&
					_GameDB.m_BattleClearInfo.p_iClearMission + 1 == _iMission )
			{
				_GameDB.m_BattleClearInfo.p_iClearMission++;
				//	미션 행성 클리어 체크
				if ( _GameDB.m_BattleClearInfo.p_iClearMission >= _CurrentDataPlanet.p_iMissionCount && _CurrentDataPlanet.m_iNextPlanetKey != 0 )
				{
					// Finishing the planet's last mission moves progress to the next planet and
					// restarts the mission count at 0.
					_GameDB.m_BattleClearInfo.p_iClearPlanet	= _CurrentDataPlanet.m_iNextPlanetKey;
					_GameDB.m_BattleClearInfo.p_iClearMission	= 0;

					//	혼돈의 시간인 경우 난이도 등급 처리
					fcDataInfoPlanet	data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>( _CurrentDataPlanet.m_iNextPlanetKey, fcE_DATAINFO_TYPE.Planet );
					// The recorded grade only rises, and never to Count or beyond.
					if ( (int)data.m_eMissionGrade > (int)_GameDB.m_BattleClearInfo.p_eClearPlanetGrade )
					{
						if ( (int)data.m_eMissionGrade < (int)fcE_MISSION_GRADE_TYPE.Count )
						{
							_GameDB.m_BattleClearInfo.p_eClearPlanetGrade	= data.m_eMissionGrade;
						}
					}
				}

				//	서버쪽 정보는 바로 갱신해야 한다.
				fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_GetPlayerBattleRecordAck( _GameDB.m_BattleClearInfo.Copy() ) );
			}
		}
		else if ( _CurrentDataPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon )
		{
			// Dungeon clears simply add one to the dungeon count.
			_GameDB.m_BattleClearInfo.m_iClearDungeon++;
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_GetPlayerBattleRecordAck( _GameDB.m_BattleClearInfo.Copy() ) );
		}

		// Also reached when the time-attack clock runs out. Hero exp here does not depend on
		// stamina use, unlike the per-sector reward.
		_SetBattleStatus( fcE_BATTLE_STATUS.GameClear );

		_ProcessBattleReward( fcE_REWARD_TIME.BattleClear );

		fcServerTeam	serverTeam	= FindTeam( _GameDB.m_Team.p_iTeamID, true );
		int				iAddExp		= serverTeam.p_iAddExp;
		iAddExp									= (int)( iAddExp * _CurrentDataPlanet.m_fPlusHeroExpRate );
		_GameDB.m_Team.AddExp( iAddExp );

		_AddPlayerExp( true );
	}
	protected	virtual	void	_ProcessBattleReward( fcE_REWARD_TIME	rewardTime )
	{
		fcE_REWARD_TYPE				rewardType	= fcE_REWARD_TYPE.None;
		int							iRewardKey	= 0;
		// Without monster info or a reward group, the message still goes out with None and key 0.
		if ( _CurrentDataMonsterInfo != null )
		{
			if ( _CurrentDataMonsterInfo.m_RewardGroup != null )
			{
				_CurrentDataMonsterInfo.m_RewardGroup.GetRewardData( ref rewardType, ref iRewardKey );

				if ( rewardType == fcE_REWARD_TYPE.Item )
					fcSingleton<fcGameServer>.Instance.m_GameDB.CreateAndAddItem( iRewardKey );
			}
		}

		// 보상 사용만 시킨다.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_RewardAck( rewardTime, rewardType, iRewardKey ) );
	}

	protected	virtual	bool	_DeadTeamProcess()
	{
		// Slot 0, the user team, is checked first, so if both teams are wiped the result is game
		// over.
		foreach ( fcServerTeam team  in _TeamList )
		{
			if ( team != null )
			{
				if ( team.CheckAllDead() )
				{
					if ( team.p_iTeamID == (int)fcE_BATTLE_TEAM.User )
					{
						_SetBattleGameOver();
						return true;
					}
					// 이펙트 삭제.
					_TeamList[(int)fcE_BATTLE_TEAM.User].EndBattleRemoveAbormal();

					SendApplyTargetInfo( 0, 0.0f, 0, fcDAMAGE_TYPE.Normal );

					// After the last sector the battle is cleared. Otherwise it goes to Reward,
					// which leads to the next sector.
					if ( _iCurrentSector >= _CurrentDataPlanet.GetMissionSectorCount( _iMission ) )
						_SetBattleGameClear();
					else
						_SetBattleReward();

					// Emptying the enemy slot stops further wipe checks. The next _SetBattleRun
					// fills it again.
					_TeamList[(int)fcE_BATTLE_TEAM.Enemy]	= null;

					return true;
				}
			}
		}
		return false;
	}
	//
	// Check New Current Character
	//
	public	void	_UpdateCharacterObjectList()
	{
		// Repeats gauge updates until some character reaches 100. Exactly one character acts per
		// call, then the method returns.
		while ( true )
		{
			_NormalAttackOrderInfo.UpdateNormalAttackValue( _TeamList, true, true );

			if ( _NormalAttackOrderInfo.m_NormalAttackOrderList.Count > 0 )
			{
				// Sorted first so that, when several characters reach 100 together, the first in
				// the sorted order acts.
				_NormalAttackOrderInfo.SortNormalAttackOrderList();

				foreach ( fcOrderInfo orderInfo in _NormalAttackOrderInfo.m_NormalAttackOrderList )
				{
					if( orderInfo.m_iAttackValue >= 100 )
					{
						// Keeps the excess: a gauge of 130 leaves 30 towards the next turn.
						orderInfo.m_iAttackValue	= orderInfo.m_Hero.UpdateAttackValue( -100 );

						_NormalAttackOrderInfo.SendNormalAttackOrderList();

						// Abnormal states tick before the attack and again after it if the hero
						// survived. Stun, ice and fear still use up the turn without attacking.
						orderInfo.m_Hero.AbnormalUpdate( true );
						if ( orderInfo.m_Hero.p_bLive && false == orderInfo.m_Hero.p_IsStun && false == orderInfo.m_Hero.p_IsIce && false == orderInfo.m_Hero.p_IsFear )
						{
							_AttackAction( orderInfo.m_Hero );
						}
						if ( orderInfo.m_Hero.p_bLive )
							orderInfo.m_Hero.AbnormalUpdate( false );
						_iActionCount++;
						return;
					}
				}
			}
		}
	}
	private	void	_AttackAction( fcServerCharacterObject characterObject )
	{
		_ProcessNormalAttack( characterObject );
	}
	/// <summary>
	/// The wait time is extended once either way. With an attacker, the action message comes first,
	/// then the flush with no extra time, then the play time is added. Without one, the flush adds
	/// the play time itself.
	/// </summary>
	private	void	_SendAttackActionInfo(	int					iAttackerBattleUid,
												List<fcServerCharacterObject>		targetList,
												int					iSkillKey,
												fcDAMAGE_TYPE		eDamageType,
												float				fAttackWaitTime )
	{
		List<int>	bIuidList	= new List<int>();
		foreach ( fcServerCharacterObject co in targetList )
			bIuidList.Add( co.p_iBattleUid );

		if ( iAttackerBattleUid > 0 )
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleAttackActionAck(
				iAttackerBattleUid, bIuidList.ToArray(), iSkillKey, eDamageType, _fAttackWaitTime, _iActionCount ) );

			SendApplyTargetInfo( iAttackerBattleUid, 0.0f, iSkillKey, eDamageType );
			_fAttackWaitTime									+= fAttackWaitTime;
		}
		else
		{
			SendApplyTargetInfo( iAttackerBattleUid, fAttackWaitTime, iSkillKey, eDamageType );
		}
	}

	//	어빌리티를 타겟에게 적용한다.
	private fcServerAbnormalType	_ApplyAbnormal(		fcServerCharacterObject			attacker,
														List<fcServerCharacterObject>	targetList,
														fcDataInfoSkill					dataSkill,
														fcDAMAGE_TYPE					eDamageType,
														int								iCounterAttackerID = (-1),
														bool							bFixedDeadDamage = false )
	{
		fcServerAbnormalType	attackerAbnormalType	= null;
		
		foreach ( fcServerCharacterObject target in targetList )
		{
			//	일반 스킬 처리
			if ( dataSkill.m_bDamageSkill == false )
			{
				fcABNORMAL_APPLY_TYPE	eFailType			= fcABNORMAL_APPLY_TYPE.First;

				// A non-damage skill that does not take hold is still reported, with its fail type
				// and no HP change.
				if ( fcServerAbnormalType.CheckApply( dataSkill, target, ref eFailType ) == false )
				{
					AddApplyTargetInfo( 0, eFailType, eDamageType, target.p_iBattleUid, target.p_iHP, 0 );
					continue;
				}
			}
			else
			{
				// Damage skills are reported as Ignore only when the target is invincible, marked
				// m_bNoAbnormal, and the skill's p_IsIgnoreAbnormal is set.
				if ( target.p_IsInvincible && true == target.p_CharacterData.m_CharacterData.m_bNoAbnormal && true == dataSkill.p_IsIgnoreAbnormal )
				{
					AddApplyTargetInfo( 0, fcABNORMAL_APPLY_TYPE.Ignore, eDamageType, target.p_iBattleUid, target.p_iHP, 0 );
					continue;
				}
			}

			fcDAMAGE_TYPE	damageType										= eDamageType;
			// Evasion turns a normal hit into Miss, except under fixed dead damage.
			if (	dataSkill.m_bDamageSkill		== true &&
					damageType						== fcDAMAGE_TYPE.Normal &&
					bFixedDeadDamage				== false &&
					target.p_IsEvade == true )
			{
				damageType													= fcDAMAGE_TYPE.Miss;
			}

			//	스킬 처리 공통
			fcServerAbnormalType	serverNewAbnormal	= fcServerAbnormalType.CreateAbnoraml( dataSkill, attacker, target, damageType, target.p_iBattleUid == iCounterAttackerID, bFixedDeadDamage );

			// Effects are stored on the target, and the HP change comes from the created effect,
			// not from this method.
			if ( serverNewAbnormal != null )
			{
				target.m_AbnormalList.Add( serverNewAbnormal );

				if ( attacker == target )
					attackerAbnormalType	= serverNewAbnormal;
			}
		}

		return attackerAbnormalType;
	}
	//
	//	일반 공격
	private	void	_ProcessNormalAttack( fcServerCharacterObject characterObject, bool bCounterAttack = false )
	{
		List<fcServerCharacterObject>	newTargetList		= new List<fcServerCharacterObject>();

		fcDAMAGE_TYPE					damageType			= fcDAMAGE_TYPE.Normal;

		// Counterattacks hit only the stored target. A dead or invincible target cancels the whole
		// action, and nothing is sent.
		if ( bCounterAttack == true )
		{
			if ( _CounterAttackTarget == null ||_CounterAttackTarget.p_bLive == false )
				return;

			if(_CounterAttackTarget.p_IsInvincible)
				return;

			int			iDamageValue	= ComputeDamageValue( characterObject, _CounterAttackTarget );

			if( UnityEngine.Random.Range( 0, 100 ) < characterObject.p_iCritical )
			{
				damageType	= fcDAMAGE_TYPE.Critical;
				// The critical multiplier comes from the data table. For example, 100 at 1.5 gives
				// 150, truncated and kept at least 1.
				iDamageValue			= (int)(iDamageValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fCriticalDamage);
			}

			if ( iDamageValue < 1 )
				iDamageValue		= 1;

			_CounterAttackTarget.Damage( iDamageValue );

			AddApplyTargetInfo( 0, fcABNORMAL_APPLY_TYPE.First, damageType, _CounterAttackTarget.p_iBattleUid, _CounterAttackTarget.p_iHP, (-iDamageValue ) );

			newTargetList.Add( _CounterAttackTarget );
		}
		else
		{
			// A null skill means a normal attack: a single enemy is chosen by _GetTargetList's
			// provoke, concentration and position rules.
			if ( _GetTargetList( characterObject, null, ref newTargetList, true, false ) == false )
				return;

			// One critical roll covers all targets, and it is skipped when the lone target is
			// invincible.
			bool	bCheck	= true;
			if ( newTargetList.Count == 1 && newTargetList[0].p_IsInvincible )
				bCheck	= false;

			if ( bCheck )
			{
				if( UnityEngine.Random.Range( 0, 100 ) < characterObject.p_iCritical )
				{
					damageType	= fcDAMAGE_TYPE.Critical;
				}
			}

			foreach ( fcServerCharacterObject target in newTargetList )
			{
				int			iDamageValue	= ComputeDamageValue( characterObject, target );
				fcDAMAGE_TYPE	applyDamageType			= damageType;
				fcABNORMAL_APPLY_TYPE	applyType	= fcABNORMAL_APPLY_TYPE.First;

				// A zero result from ComputeDamageValue means invincible or frozen. No damage is
				// dealt, but the target is still reported with 0.
				if ( iDamageValue > 0 )
				{
					if ( applyDamageType == fcDAMAGE_TYPE.Critical )
					{
						iDamageValue	= (int)(iDamageValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fCriticalDamage);
						if ( iDamageValue < 1 )
							iDamageValue	= 1;
					}
					else if ( applyDamageType == fcDAMAGE_TYPE.Normal &&
								target.p_IsEvade == true )
					{
						// Evasion scales a normal hit by m_fEvadeDamage, shows it as Miss, and
						// still deals at least 1.
						iDamageValue		= (int)(iDamageValue * fcSingleton<fcDataManager>.Instance.m_OtherData.m_fEvadeDamage);
						applyDamageType		= fcDAMAGE_TYPE.Miss;

						if ( iDamageValue < 1 )
							iDamageValue	= 1;
					}
					target.Damage( iDamageValue );
				}

				//	에빌리티 발동 체크
				bool								bTargetCounterAttack	= false;

				AddApplyTargetInfo( 0, applyType, applyDamageType, target.p_iBattleUid, target.p_iHP, (-iDamageValue), bTargetCounterAttack );
			}
		}

		if ( newTargetList.Count > 0 )
		{
			// The play time of the attacker's animation is added to the countdown.
			_SendAttackActionInfo( characterObject.p_iBattleUid, newTargetList, 0, damageType, characterObject.p_fAttackPlayTime );
		}
	}
	//
	public	fcServerTeam	FindTeam( int	iTeam, bool	bEnemy = false )
	{
		// With bEnemy, the user team maps to slot 1 and any other team ID maps to slot 0.
		if ( bEnemy )
		{
			int	iEnemyTeam;
			if ( iTeam == (int)fcE_BATTLE_TEAM.User )
				iEnemyTeam	= 1;
			else
				iEnemyTeam	= 0;
			iTeam			= iEnemyTeam;
		}
		return _TeamList[iTeam];
	}
	public	fcServerCharacterObject		FindTeamCharacterObject( int	iBattleUID )
	{
		// The battle uid is split into team slot and position by fcCharacterObject's helpers. The
		// result is null for an empty team and may be null for an empty slot.
		fcServerTeam	team			= _TeamList[fcCharacterObject.ChangeTeamID( iBattleUID )];
		if ( team != null )
			return team.m_CharacterObjectList[fcCharacterObject.ChangeTeamIndex( iBattleUID )];
		return null;
	}
	//
	private	bool	_GetTargetList( fcServerCharacterObject	attacker, fcDataInfoSkill dataSkill, ref List<fcServerCharacterObject> targetList, bool bUseAI, bool bCheck )
	{
		// The caller's list is always cleared, so false also leaves it empty.
		targetList.Clear();

		fcServerTeam		team			= null;
		bool				bEnemy			= false;
		// Normal attacks and enemy-target skills search the opposing team. When attacker.p_IsChaos
		// is set, the attacker's own team is searched instead, still using the enemy-side rules.
		if ( dataSkill == null || dataSkill.p_bEnemyTarget )
		{
			if ( attacker.p_IsChaos )
				team		= FindTeam( attacker.p_iTeamID, false );
			else
				team		= FindTeam( attacker.p_iTeamID, true );
			bEnemy			= true;
		}
		else if ( !dataSkill.p_bEnemyTarget )
		{
			team			= FindTeam( attacker.p_iTeamID, false );
		}

		if ( team == null )
			return false;

		//	선택된 대상이 나일 경우
		if ( dataSkill != null && dataSkill.m_eTargetType == fcE_USE_TARGET_TYPE.Me )
		{
			if ( attacker != null )
			{
				//	소환일 경우 소환 가능한 슬롯이 있는지 리턴
				if ( dataSkill != null && dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Summon && team.GetLiveHeroCount() >= 5 )
					return false;

				if ( fcServerAbnormalType.CheckSkillTarget( attacker, dataSkill, attacker, bUseAI, bCheck ) )
					targetList.Add( attacker );
			}
		}

		//	모든 대상이 아닐 경우
		else
		{
			bool	bOneTarget		= false;
			if ( dataSkill == null )
				bOneTarget		= true;
			else if ( !dataSkill.p_bAllTarget )
				bOneTarget		= true;

			if ( bOneTarget )
			{
				if ( bEnemy )
				{
					List<fcServerCharacterObject>	provokeTargetList	= new List<fcServerCharacterObject>();
					team.FindProvokeTargetList( attacker, ref provokeTargetList );

					// Without a provoking target, the concentration roll picks the lowest-HP
					// target. For example, p_iConcentration 30 passes on 30 of the 100 values.
					if ( provokeTargetList.Count <= 0 && attacker.p_iConcentration > 0 && UnityEngine.Random.Range( 0, 100 ) < attacker.p_iConcentration )
					{
						List<fcServerCharacterObject> provokeTargetList_temp	= new List<fcServerCharacterObject>();
						team.GetTargetList( attacker, dataSkill, ref provokeTargetList_temp, bUseAI, bCheck );
						
						if ( provokeTargetList_temp.Count > 0 )
						{
							//	체력순 정렬
							provokeTargetList_temp.Sort( ( x, y ) =>
							                      x.p_iHP.CompareTo( y.p_iHP ) );
							provokeTargetList.Add( provokeTargetList_temp[0] );
						}
					}
				
					if ( provokeTargetList.Count <= 0 )
					{
						//	포지션 타겟
						List<fcServerCharacterObject>	frontTargetList					= new List<fcServerCharacterObject>();
						List<fcServerCharacterObject>	backTargetList					= new List<fcServerCharacterObject>();
						team.GetPositionTargetList( attacker, dataSkill, ref frontTargetList, ref backTargetList, bUseAI, bCheck );
					
						// Default positional choice is the back row. Row skills take the row their
						// front flag names. Otherwise the front row is used when the back row is
						// empty, or on 80 of 100 rolls when both rows have targets.
						provokeTargetList = backTargetList;

						if ( dataSkill != null && dataSkill.p_bRowTarget )			// 일렬 타겟이라면 맨앞, 맨뒤 둘중 하나.
						{
							if ( dataSkill.p_bFrontTarget ) 
								provokeTargetList = frontTargetList;
						}
						//뒤에서 타겟을 못 찾았거나 80% 확률로 앞쪽 타겟
						else if ( backTargetList.Count <= 0 || ( backTargetList.Count > 0 && frontTargetList.Count > 0 && (UnityEngine.Random.Range( 0, 100 ) < 80)) )
						{
							provokeTargetList = frontTargetList;
						}
					}
					if ( provokeTargetList.Count > 0 )
					{
						int	index	= UnityEngine.Random.Range( 0, provokeTargetList.Count );
						targetList.Add( provokeTargetList[index] );
					}
				}
				else
				{
					List<fcServerCharacterObject> provokeTargetList	= new List<fcServerCharacterObject>();
					if ( dataSkill != null && dataSkill.p_bRowTarget )	// 일렬 공격이면
					{
						List<fcServerCharacterObject>	frontTargetList					= new List<fcServerCharacterObject>();
						List<fcServerCharacterObject>	backTargetList					= new List<fcServerCharacterObject>();
						team.GetPositionTargetList( attacker, dataSkill, ref frontTargetList, ref backTargetList, bUseAI, bCheck );
						
						if ( dataSkill.p_bFrontTarget )
							provokeTargetList	= frontTargetList;
						else
							provokeTargetList	= backTargetList;
					}
					else
					{
						team.GetTargetList( attacker, dataSkill, ref provokeTargetList, bUseAI, bCheck );
					}

					if ( provokeTargetList.Count > 0 )
					{
						if ( dataSkill != null && dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Heal )
						{
							// Heals go to the lowest HP rate, and the search fails when even that
							// target is at full HP, so a heal is not wasted.
							provokeTargetList.Sort( ( x, y ) =>
								x.p_iHPRate.CompareTo( y.p_iHPRate ) );
						
							if ( provokeTargetList[0].p_iHP == provokeTargetList[0].p_iMaxHP )
							{
								return false;
							}
							else
							{
								targetList.Add( provokeTargetList[0] );
							}
						}
						else if ( dataSkill != null && dataSkill.m_eAbnormalType == fcE_ABNORMAL_TYPE.Provoke )
						{
							// An ally provoke takes the first candidate instead of a random one.
							targetList.Add( provokeTargetList[0] );
						}
						else
						{
							int	iIndex	= UnityEngine.Random.Range( 0, provokeTargetList.Count );
							targetList.Add( provokeTargetList[iIndex] );
						}
					}
				}
			}
			else if ( dataSkill != null && dataSkill.p_bRowTarget )
			{
				List<fcServerCharacterObject>	frontTargetList					= new List<fcServerCharacterObject>();
				List<fcServerCharacterObject>	backTargetList					= new List<fcServerCharacterObject>();
				team.GetPositionTargetList( attacker, dataSkill, ref frontTargetList, ref backTargetList, bUseAI, bCheck );
						
				// Because the parameter is ref, this assignment replaces the caller's list object
				// with the chosen row.
				if ( dataSkill.p_bFrontTarget )
					targetList	= frontTargetList;
				else
					targetList	= backTargetList;
			}
			else
			{
				team.GetTargetList( attacker, dataSkill, ref targetList, bUseAI, bCheck );
			}
		}
		return targetList.Count > 0 ? true : false;
	}
	protected	fcE_USESKILL_NAK_TYPE	_CheckUseEnableSkill( fcServerCharacterObject attacker, fcDataInfoSkill dataSkill, bool bUseAI )
	{
		// The checks run in a fixed order, and the first failing state is the reason reported.
		if ( attacker.p_bLive == false )
			return fcE_USESKILL_NAK_TYPE.DieHero;

		if ( attacker.p_IsSilence )
			return fcE_USESKILL_NAK_TYPE.NotAction_Silence;
		
		if ( attacker.p_IsChaos )
			return fcE_USESKILL_NAK_TYPE.NotAction_Chaos;
		
		if ( attacker.p_IsStun )
			return fcE_USESKILL_NAK_TYPE.NotAction_Stun;

		if ( attacker.p_IsIce )
			return fcE_USESKILL_NAK_TYPE.NotAction_Ice;

		// Only AI use tests for targets here. Player reservations are tested when they execute.
		if ( bUseAI )
		{
			List<fcServerCharacterObject>   targetList = new List<fcServerCharacterObject>();
			if ( _GetTargetList( attacker, dataSkill, ref targetList, bUseAI, true ) == false )
				return fcE_USESKILL_NAK_TYPE.NoTarget;
		}

		return fcE_USESKILL_NAK_TYPE.None;
	}
	public	virtual	fcE_USESKILL_NAK_TYPE	UsePlayerSkill( int teamID, int iIndex, bool bUseAI )
	{
		fcServerTeam				team			= _TeamList[teamID];
		if ( team == null )
			return fcE_USESKILL_NAK_TYPE.NotSkill;

		fcDataInfoSkill				skill			= team.m_SkillControl.GetUseSkill( iIndex );
		if ( skill == null )
			return fcE_USESKILL_NAK_TYPE.NotSkill;

		fcServerCharacterObject		hero			= (fcServerCharacterObject)team.m_SkillControl.GetUseSkillHero( iIndex );

		fcE_USESKILL_NAK_TYPE		retCode	= _CheckUseEnableSkill( hero, skill, bUseAI );
		if ( retCode != fcE_USESKILL_NAK_TYPE.None )
			return retCode;

		//	이전 스킬 예약 검토
		foreach ( fcUsePlayerSkillInfo info in _ReservedPlayerSkillList)
		{
			if ( info.m_Team == team )
			{
				if ( info.m_iSkillIndex == iIndex )
					return fcE_USESKILL_NAK_TYPE.AlreadySkill;
				else
				{
					_ReservedPlayerSkillList.Remove( info );
					break;
				}
			}
		}

		fcUsePlayerSkillInfo	newInfo		= new fcUsePlayerSkillInfo();
		newInfo.m_Team						= team;
		newInfo.m_iSkillIndex				= iIndex;
		newInfo.m_bUseAI					= bUseAI;
		_ReservedPlayerSkillList.Add( newInfo );

		//	예약리스트에 추가
		team.m_SkillControl.SetSkillWait( true, false );
		if ( team.p_iTeamID == (int)fcE_BATTLE_TEAM.User )
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(
				new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.SkillWait, iIndex, 0 ) );
		}
		return fcE_USESKILL_NAK_TYPE.None;
	}
	public void	CancelPlayerSkill( int teamID, int iIndex )
	{
		fcServerTeam	team		= _TeamList[teamID];
		if ( team == null )
			return;

		// Only the user team is blocked by the cancel flag. Enemy reservations can always be
		// cancelled.
		if ( teamID == (int)fcE_BATTLE_TEAM.User && _bEnableCancelSkill == false )
		{
			return;
		}

		foreach ( fcUsePlayerSkillInfo info in _ReservedPlayerSkillList)
		{
			if ( info.m_Team.p_iTeamID == teamID && info.m_iSkillIndex == iIndex )
			{
				// The break after Remove keeps foreach from continuing over the changed list.
				_ReservedPlayerSkillList.Remove( info );

				team.m_SkillControl.SetSkillWait( false, false );
				fcSingleton<fcGameMessageManager>.Instance.AddMessage(
					new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.Nak, iIndex, (int)fcE_USESKILL_NAK_TYPE.Cancel ) );
				break;
			}
		}
	}
	public	void	CancelDeadPlayerSkill( fcServerCharacterObject co )
	{
		foreach ( fcUsePlayerSkillInfo info in _ReservedPlayerSkillList)
		{
			if ( info.m_Team.p_iTeamID == co.p_iTeamID )
			{
				// Drops the first reservation whose skill belongs to the dead character, and sends
				// a DieHero NAK.
				fcCharacterObject	teamCO	= info.m_Team.m_SkillControl.GetUseSkillHero( info.m_iSkillIndex );
				if ( teamCO == co )
				{
					fcSingleton<fcGameMessageManager>.Instance.AddMessage(
						new fcGM_Net_BattleUsePlayerSkillAck( fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE.Nak, info.m_iSkillIndex, (int)fcE_USESKILL_NAK_TYPE.DieHero ) );
					_ReservedPlayerSkillList.Remove( info );
					break;
				}
			}
		}
	}
	public	bool	IsReservedPlayerSkill( int teamID, int iIndex )
	{
		foreach ( fcUsePlayerSkillInfo info in _ReservedPlayerSkillList)
		{
			if ( info.m_Team.p_iTeamID == teamID && info.m_iSkillIndex == iIndex )
				return true;
		}
		return false;
	}
	//
	// Game Over
	//
	public	void	RevivalHero()
	{
		// Revival works only on stamina planets and only after game over.
		if ( !_CurrentDataPlanet.m_bUseStamina )
			return;

		if ( _eBattleStatus != fcE_BATTLE_STATUS.GameOver )
			return;

		// Run resumes without a status message. The client is informed by the revival message at
		// the end instead.
		_SetBattleStatus( fcE_BATTLE_STATUS.Run, false );

		_fBattleTime		= 3.0f;
		foreach ( fcServerCharacterObject serverCO in _TeamList[0].m_CharacterObjectList )
		{
			if ( serverCO != null )
				serverCO.Revival();
		}
		fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_ResponseRevivalHeroesInBattleAck() );
	}

	public	void	AllDieHero( int teamID, bool bSend = false )
	{
		// Every living character in the slot dies. With bSend, each death is recorded with HP 0
		// and the batch is flushed with no attacker.
		foreach ( fcServerCharacterObject co in _TeamList[teamID].m_CharacterObjectList )
		{
			if ( co != null && co.p_bLive )
			{
				co.OnDead();
				if ( bSend )	AddApplyTargetInfo( 0, fcABNORMAL_APPLY_TYPE.Dead, fcDAMAGE_TYPE.Normal, co.p_iBattleUid, 0, 0 );
			}
		}
		if ( bSend )	SendApplyTargetInfo( 0, 0.0f, 0, fcDAMAGE_TYPE.Normal );
	}
}
