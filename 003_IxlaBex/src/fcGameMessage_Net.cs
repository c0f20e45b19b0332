/*
 * Turns server battle packets and local timed events into game messages that change battle state,
 * UI, sound, time scale and team rosters. Each network message decodes its packet in SetData into
 * private fields, and Update later applies those fields to the shared singletons (battle managers,
 * player info, UI, stage, sound, user config). Several handlers choose the tutorial battle manager
 * over the main one when a single-play tutorial is running, and some queue follow-up messages such
 * as a screen saver reset, a battle effect or a server connect. Most Update bodies end early when
 * the battle UI is absent.
 */
using UnityEngine;
using System;

/// <summary>
/// Applies a new battle status from the server: it records the status on the active battle manager,
/// then runs status-specific work on the stage, the teams, the sound and the result screen.
/// </summary>
public class fcGM_Net_BattleStatusAck : fcGameMessage
{
	/// <summary>
	/// Stays NONE until SetData decodes a packet or the status constructor supplies a value, so a
	/// locally built message can drive the same Update path.
	/// </summary>
	fcE_BATTLE_STATUS _eBattleStatus = fcE_BATTLE_STATUS.NONE;

	public fcGM_Net_BattleStatusAck(){}

	public fcGM_Net_BattleStatusAck( fcE_BATTLE_STATUS eBattleStatus ){ _eBattleStatus = eBattleStatus; }
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.BattleStatusAck packet = new IxlaBex.BattleStatusAck();
		packet.ByteToPacket( pData );
		fcDebug.Log("_NET_RECV_ : fcGM_Net_BattleStatusAck status("+((fcE_BATTLE_STATUS)packet.status)+")", "None");


		_eBattleStatus = (fcE_BATTLE_STATUS)packet.status;
	}

	override public bool Update()
	{
		// Status goes to the tutorial manager during a single-play tutorial and to the main battle
		// manager otherwise, so the rest of Update reads and writes whichever battle is live.
		fcBattleManagerBase battleManager;
		
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			battleManager = fcTutorialBattleManager.Instance;
		}
		else
		{
			battleManager = fcBattleManager.Instance;
		}
		
		// Set before the battle UI null check, so the status is recorded even when there is no UI
		// to update.
		battleManager.p_eBattleStatus = _eBattleStatus;
		
		if( fcUIManager.m_BattleUI == null ) return false;
		
		// Closing the menu, the vibration and the screen saver reset run for both end states
		// before the switch handles each one separately.
		if( _eBattleStatus == fcE_BATTLE_STATUS.GameClear ||
			_eBattleStatus == fcE_BATTLE_STATUS.GameOver )
		{
			fcUIManager.m_BattleUI.p_scMenu.Close();
			
			// This reads m_bDarkDungeonMenuExit before the GameOver case clears it, so a dark
			// dungeon battle left through the menu ends without vibrating.
			if( fcUserConfig.Instance.m_bBattleEndAlaram == true && fcPlayerInfo.Instance.m_bDarkDungeonMenuExit == false )
			{
				Handheld.Vibrate();
			}
			
			if( fcUserConfig.Instance.m_bScreenSaver == true )
			{
				// Queues a message with a delay of 10.0 that restores the device sleep timeout;
				// the user's screen saver option is checked again when that message runs.
				fcGameMessageManager.Instance.AddMessage( new fcGM_EnableScreenSaver(10.0f) );
			}
		}

		if( _eBattleStatus != fcE_BATTLE_STATUS.Wait &&
			battleManager.p_eBattleStatus == fcE_BATTLE_STATUS.Wait )
		{
			fcUIManager.Instance.CloseMessageBox();
		}
		
		switch( _eBattleStatus )
		{
		// Moving between waves hides the player team, removes team slot 1, hides the gauges and
		// advances the stage; a battle exit reserved earlier is sent to the server here as a
		// normal finish.
		case fcE_BATTLE_STATUS.Move :
			{
				if( fcStageManager.Instance.p_bMoveStageFromXML == true )
				{
					fcPlayerInfo.Instance.m_BattlePlayerTeam.SetMoveAnimation();
				}
				
				fcPlayerInfo.Instance.m_BattlePlayerTeam.ShowObject(false, true);
				
				// Slot 1 is cleared to null after its characters are destroyed, so later code sees
				// an empty enemy slot rather than a destroyed team.
				if( battleManager.m_TeamList[1] != null )
				{ 	
					battleManager.m_TeamList[1].DestroyCharacter(false);
					battleManager.m_TeamList[1] = null;
				}

				fcUIManager.m_BattleUI.ShowCharacterGaugeInfo(false, false);

				fcUIManager.m_BattleUI.p_scNormalStage.NextBattle();

				if( fcStageManager.Instance.p_bMoveStageFromXML == true )
				{
					fcStageManager.Instance.p_bMove = true;
				}
				
				if( fcUIManager.Instance.p_bVerticalMode == false )
				{
					fcStageManager.Instance.SetStageObjectAlphaFade(false);
				}
				
				if( battleManager.m_bReserveBattleExit == true)
				{
					fcNetManager.Instance.m_PacketHandler_Battle.Packet_FinishBattleReq(false, fcE_BATTLE_FINISH_TYPE.Normal);
				}
				
			}
			break;
		// In RealPVP a waiting box is shown for the other player; in other modes the result screen
		// runs with the first flag of GetResultType set and a final argument of 2.0.
		case fcE_BATTLE_STATUS.Wait :
			{
				if( battleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.RealPVP )
				{
					fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("WAIT_PVP_PLAYER"), fcE_MESSAGEBOX_TYPE.NONE);
				}
				else
				{
					fcUIManager.m_BattleUI.p_scResult.Run( fcUIManager.m_BattleUI.GetResultType(true, false, false), fcE_REWARD_TYPE.None, 0, 2.0f );	
				}
			}
			break;
		case fcE_BATTLE_STATUS.Run :
			{
				fcUIManager.Instance.CloseMessageBox();
				
				// Picks the team opposite the player: a player on team 0 checks slot 1, and a
				// player on any other team id checks slot 0.
				int iCheckTeamID = (fcPlayerInfo.Instance.m_iTeamID == 0 ? 1 : 0);
				if( battleManager.m_TeamList[iCheckTeamID] != null )
				{ 	
					battleManager.m_TeamList[iCheckTeamID].DestroyCharacter(false);
					battleManager.m_TeamList[iCheckTeamID] = null;
				}
				
				fcPlayerInfo.Instance.m_BattlePlayerTeam.ShowObject(true, true);
				
				// Stops stage movement started in the Move case, so the stage holds still while
				// the battle runs.
				fcStageManager.Instance.p_bMove = false;
				
				fcUIManager.m_BattleUI.ShowCharacterGaugeInfo(true, false);
				
				if( fcUIManager.Instance.p_bVerticalMode == false )
				{
					fcStageManager.Instance.SetStageObjectAlphaFade(true);
				}
			}	
			break;
		case fcE_BATTLE_STATUS.Reward :
			{
				// Reward plays "Win" then "Idle", clears pre-battle hero status entry 0 and scores
				// a cleared level for time attack.
				fcPlayerInfo.Instance.m_BattlePlayerTeam.SetAnimation("Win", "Idle", false);
				
				battleManager.RemovePreBattleHeroStatusInfo(0);
				
				battleManager.ComputeAttackModeScore(fcE_TIMEATTACK_SCORE_TYPE.ClearLevel, 0);
			}
			break;
		case fcE_BATTLE_STATUS.GameOver :
			{
				// Sound volume is set to 0.2 before the game over sound plays; the GameClear case
				// does the same before "Win".
				fcSoundManager.Instance.SetVolumeSound( 0.2f );
				fcSoundManager.Instance.PlaySound("GameOver");
				
				fcE_RESULT_TYPE eResultType = fcUIManager.m_BattleUI.GetResultType(false, true, true);

				fcE_MISSION_MODE_TYPE eMissionModeType = fcE_MISSION_MODE_TYPE.Normal;

				battleManager.RemovePreBattleHeroStatusInfo(0);
				
				eMissionModeType = battleManager.p_MissionModeType;

				// Wanted mode shows its own result and reward type. Dark dungeon shows the result
				// only when the player did not leave through the menu, and then always clears that
				// flag for the next battle.
				if( eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted )
				{
					fcUIManager.m_BattleUI.p_scResult.Run( fcE_RESULT_TYPE.Wanted_GameOver, fcE_REWARD_TYPE.Wanted, 0 );
				}
				else if( eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon )
				{
					if( fcPlayerInfo.Instance.m_bDarkDungeonMenuExit == false )
					{
						fcUIManager.m_BattleUI.p_scResult.Run( eResultType, fcE_REWARD_TYPE.None, 0 );
					}
					
					fcPlayerInfo.Instance.m_bDarkDungeonMenuExit = false;
				}
				else
				{
					fcUIManager.m_BattleUI.p_scResult.Run( eResultType, fcE_REWARD_TYPE.None, 0 );					
				}
			}
			break;
		case fcE_BATTLE_STATUS.GameClear :
			{
				// Like Run, GameClear shows the team and gauges and stops stage movement, then
				// adds the win sound and the survival score.
				fcPlayerInfo.Instance.m_BattlePlayerTeam.ShowObject(true, true);				
				fcStageManager.Instance.p_bMove = false;
				
				fcUIManager.m_BattleUI.ShowCharacterGaugeInfo(true, false);

				battleManager.RemovePreBattleHeroStatusInfo(0);
				
				if( fcUIManager.Instance.p_bVerticalMode == false )
				{
					fcStageManager.Instance.SetStageObjectAlphaFade(true);
				}
				
				fcSoundManager.Instance.SetVolumeSound( 0.2f );
				fcSoundManager.Instance.PlaySound("Win");

				battleManager.ComputeAttackModeScore(fcE_TIMEATTACK_SCORE_TYPE.Survival, 0);

				// Only Wanted mode opens the result screen here; other modes show no result screen
				// from this case.
				if( battleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted )
				{
					fcUIManager.m_BattleUI.p_scResult.Run( fcE_RESULT_TYPE.Wanted_Victory, fcE_REWARD_TYPE.Wanted, 0 );
				}
			}
			break;
		}
		return false;
	}
}

/// <summary>
/// Restores the device's own sleep timeout once a battle has finished, so the screen can dim again.
/// </summary>
public class fcGM_EnableScreenSaver : fcGameMessage 
{
	public fcGM_EnableScreenSaver( float fDeltaTime )
	{
		_fDelayTime = fDeltaTime;
		// The delay is stored in the base message fields with _bUseGlobalTime set to true.
		_bUseGlobalTime = true;
	}
	override public bool Update()
	{
		// The loaded scene index and the user's screen saver option are both checked again when
		// the message runs, because they may have changed during the delay.
		if( Application.loadedLevel == 4 )
		{
			if( fcUserConfig.Instance.m_bScreenSaver == true )
			{
				// Both the main and the tutorial battle managers are checked, since either may
				// hold the finished status.
				if( fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear ||
				    fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.GameOver ||
				    fcTutorialBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.GameClear ||
				    fcTutorialBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.GameOver )
				{
					// SystemSetting lets the operating system's sleep setting decide when the
					// screen turns off.
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
				}
			}
		}

		return false;
	}
}

/// <summary>
/// Handles the server's answer to a finish-battle request: on success it leaves for the main scene,
/// restarts the same mission or starts the next one, depending on the finish type stored on the
/// battle manager.
/// </summary>
public class fcGM_Net_FinishBattleAck : fcGameMessage
{
	int _iResult = 0;

	public fcGM_Net_FinishBattleAck() {}
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.FinishBattleAck packet = new IxlaBex.FinishBattleAck();
		packet.ByteToPacket( pData );
		_iResult = packet.result;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_FinishBattleAck _iResult("+_iResult+")", "None");
	}
	
	override public bool Update()
	{
		
		if( fcUIManager.m_BattleUI == null )
			return false;
		
		// Cleared whenever the battle UI exists, even when the result is not 0.
		fcBattleManager.Instance.m_bMustGotoMainSceneAfterBattle = false;
		
		// Only a result of 0 leads to any scene change or new battle request; other results stop
		// after the flag is cleared.
		if( _iResult == 0 )
		{
			fcBattleManagerBase battleManager;
			
			if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
			{
				battleManager = fcTutorialBattleManager.Instance;
			}
			else
			{
				battleManager = fcBattleManager.Instance;
			}
			
			if( battleManager.p_eBattleFinishType == fcE_BATTLE_FINISH_TYPE.Normal )
			{
                fcUserConfig.Instance.SaveBattleOption();

                // 전투 배경을 검정 색으로 돌아오게 하여 화면이 커지면서 나타나는 흰색 화면이 검게 표시되게 한다.
                if (fcUIManager.Instance.m_H_BattleCamera != null)
                {
                    Camera uiCam = fcUIManager.Instance.m_H_BattleCamera.GetComponentInChildren<Camera>();
                    if (uiCam != null)
                    {
                        uiCam.backgroundColor = Color.black;    
                    }
                }

                if (fcUIManager.Instance.m_H_BattleCameraEx != null)
                {
                    Camera uiCam = fcUIManager.Instance.m_H_BattleCameraEx.GetComponentInChildren<Camera>();
                    if (uiCam != null)
                    {
                        uiCam.backgroundColor = Color.black;
                    }
                }

				fcGameManager.Instance.GoToMainLoadingScene();
			}
			else if( battleManager.p_eBattleFinishType == fcE_BATTLE_FINISH_TYPE.Restart )
			{
				// A restart in Wanted mode sends the current wanted info's continent in place of
				// the mission count; without wanted info the mission count is sent.
				int iMissionCountToSend = battleManager.p_iMissionCount;
				if( battleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted )
				{
					fcWantedInfo wantedInfo = battleManager.GetCurrentWantedInfo();
					if( wantedInfo != null )
					{
						iMissionCountToSend = wantedInfo.m_iContinent;
					}
				}
				
				// The time attack buff key chosen by the player is sent once with the restart and
				// then reset, so a later restart does not reuse it.
				fcNetManager.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(battleManager.p_iPlanetKey, iMissionCountToSend, battleManager.p_iEnterMissionUseValue, battleManager.m_GuildRaidPlanetGrade, battleManager.m_GuildRaidPlanetIndex, false, fcPlayerInfo.Instance.m_iTimeAttackSelectBuffKey);

				fcPlayerInfo.Instance.m_iTimeAttackSelectBuffKey = ushort.MaxValue; // ToInt32(-1)과 동일
			}
			else if( battleManager.p_eBattleFinishType == fcE_BATTLE_FINISH_TYPE.Next )
			{
				// Next battle: Normal and Dungeon add one to the mission count, Hell switches to
				// the next planet key and keeps the count, and other modes resend the same planet
				// and count.
				int iSendPlanetKey = battleManager.p_iPlanetKey;
				int iSendMissionCount = battleManager.p_iMissionCount;
				int iTmp = iSendMissionCount;

				if( battleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal )
				{
					iSendMissionCount++;
				}
				else if( battleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell )
				{
					iSendPlanetKey = battleManager.p_iNextPlanetKey;
				}
				else if( battleManager.p_MissionModeType == fcE_MISSION_MODE_TYPE.Dungeon )
				{
					iSendMissionCount++;
				}

				// The advanced count sits on the manager only while the request is built and is
				// restored afterward; for example, in Normal mode a count of 3 sends 4 and the
				// manager holds 3 again after the call.
				battleManager.p_iMissionCount = iSendMissionCount;

				fcNetManager.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(iSendPlanetKey, iSendMissionCount, battleManager.p_iEnterMissionUseValue, battleManager.m_GuildRaidPlanetGrade, battleManager.m_GuildRaidPlanetIndex, false, 0);

				battleManager.p_iMissionCount = iTmp;
			}
		}
		return false;
	}
}

/// <summary>
/// Applies a battle speed chosen by the server to Unity's Time.timeScale and keeps the user's 2x
/// and 4x speed flags in step with it.
/// </summary>
public class fcGM_Net_BattleTimeScaleAck : fcGameMessage 
{
	fcE_BATTLE_SPEED_TYPE _eBattleSpeed = fcE_BATTLE_SPEED_TYPE.Init;
	
	public fcGM_Net_BattleTimeScaleAck() {}
	
	public fcGM_Net_BattleTimeScaleAck( fcE_BATTLE_SPEED_TYPE eBattleSpeed ) { _eBattleSpeed = eBattleSpeed; }
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.BattleTimeScaleAck packet = new IxlaBex.BattleTimeScaleAck();
		packet.ByteToPacket( pData );
		_eBattleSpeed = (fcE_BATTLE_SPEED_TYPE)packet.speed_type;
		fcDebug.Log("_NET_RECV_ : fcGM_Net_BattleTimeScaleAck type("+_eBattleSpeed+")", "None");
	}
	
	override public bool Update()
	{
		// Only scene indices 4 and 8 are affected; in any other scene the message does nothing.
		if( Application.loadedLevel == 4 || Application.loadedLevel == 8 )
		{
			
			// Reset to 1.0 first, so a speed value with no case leaves the battle at normal speed.
			Time.timeScale = 1.0f;
			
			switch( _eBattleSpeed )
			{
			case fcE_BATTLE_SPEED_TYPE.Stop :
				Time.timeScale = 0.0f;
				break;
			// Init does not keep 1.0 when the user saved a faster speed: it asks the server for
			// 4x, or else 2x, and returns before the speed-up UI refresh, which runs when the
			// reply arrives.
			case fcE_BATTLE_SPEED_TYPE.Init:
				Time.timeScale = 1.0f;
				if( fcUserConfig.Instance.m_bSpeed4X == true )
				{
					fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Speed4);
					return false;
				}
				else if( fcUserConfig.Instance.m_bSpeed2X == true )
				{
					fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Speed2);	
					return false;
				}
				break;
			case fcE_BATTLE_SPEED_TYPE.Speed1:
				Time.timeScale = 1.0f;
				fcUserConfig.Instance.m_bSpeed2X = false;
				fcUserConfig.Instance.m_bSpeed4X = false;
				break;
			case fcE_BATTLE_SPEED_TYPE.Speed2:
				Time.timeScale = 2.0f;
				fcUserConfig.Instance.m_bSpeed2X = true;
				fcUserConfig.Instance.m_bSpeed4X = false;
				break;
			// The 4x speed sets both flags, so Init asks for 4x before checking 2x.
			case fcE_BATTLE_SPEED_TYPE.Speed4:
				Time.timeScale = 4.0f;
				fcUserConfig.Instance.m_bSpeed2X = true;
				fcUserConfig.Instance.m_bSpeed4X = true;
				break;
			// Speed8, Slow10 and PVPSpeed2 change only the time scale and leave the saved speed
			// flags unchanged.
			case fcE_BATTLE_SPEED_TYPE.Speed8:
				Time.timeScale = 8.0f;
				break;
			case fcE_BATTLE_SPEED_TYPE.Slow10:
				Time.timeScale = 0.1f;
				break;
			case fcE_BATTLE_SPEED_TYPE.PVPSpeed2:
				Time.timeScale = 2.0f;
				break;
			}
			
			if( fcUIManager.m_BattleUI != null )
			{
				fcUIManager.m_BattleUI.UpdateCheckSpeedUp();	
			}
		}
		
		return false;
	}
}

/// <summary>
/// Passes the RealPVP opponent's level, nickname and five hero keys from the server to the battle
/// manager.
/// </summary>
public class fcGM_Net_RealPVPInfoAck : fcGameMessage
{
	int _level = 1;
	string _strNickName = string.Empty;
	/// <summary>
	/// Always five hero entries; SetData copies indices 0 to 4 from the packet.
	/// </summary>
	int[] _hero_key = new int[5];
	
	public fcGM_Net_RealPVPInfoAck() {}
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.RealPVPInfoAck packet = new IxlaBex.RealPVPInfoAck();
		packet.ByteToPacket( pData );
		
		_level = packet.level;
		_strNickName = fcNetManager.ConvertString(packet.name);
		for(int i=0; i<5; i++)
		{
			_hero_key[i] = packet.hero_key[i];
		}

		fcDebug.Log("_NET_RECV_ : fcGM_Net_RealPVPInfoAck", "None");
	}
	
	override public bool Update()
	{
		fcBattleManager.Instance.SetPVPInfo(_level, _strNickName, _hero_key);
		return false;
	}
}

/// <summary>
/// Syncs the HP of the five heroes in one team with the server and shows a hero that has reached
/// zero HP in its death pose at once.
/// </summary>
public class fcGM_Net_TeamHeroHPAck : fcGameMessage
{
	int _team_id = 1;
	int[] _hero_hp = new int[5];

	public fcGM_Net_TeamHeroHPAck() {}

	override public void SetData( byte[] pData )
	{
		IxlaBex.TeamHeroHPAck packet = new IxlaBex.TeamHeroHPAck();
		packet.ByteToPacket( pData );
		
		_team_id = packet.team_id;
		
		for(int i=0; i<5; i++)
		{
			_hero_hp[i] = packet.hp[i];
		}

		fcDebug.Log("_NET_RECV_ : fcGM_Net_TeamHeroHPAck", "None");
	}

	override public bool Update()
	{
		// An unknown team id leaves every hero unchanged.
		fcTeam team = fcBattleManager.Instance.FindTeam(_team_id);
		if(team == null)
			return false;

		for(int i=0; i<5; i++)
		{
			fcCharacterObject co = team.m_CharacterObjectList[i];
			if(co == null)
				continue;

			// Heroes whose HP already matches are skipped, so their gauges and animations are not
			// touched.
			if(co.p_iHP == _hero_hp[i])
				continue;

			co.p_iHP = _hero_hp[i];
			fcUIManager.m_BattleUI.UpdateHpGauge(co);

			// Only heroes at zero or negative HP go on to the death animation; for example HP 120
			// to 0 updates the gauge and then plays "Death".
			if(co.p_iHP > 0)
				continue;

			if( co.m_AnimationController == null )
				continue;

			AnimationState deathStaet = co.m_AnimationController.FindAnimation("Death");
			if( deathStaet == null )
				continue;
			
			co.m_AnimationController.Play("Death", string.Empty, 0.0f);
			
			// Moving the time to the clip length puts the death animation on its last frame
			// instead of playing it from the start.
			deathStaet.time = deathStaet.length;
		}

		return false;
	}
}

/// <summary>
/// Applies abnormal status effects sent by the server to characters by battle id, optionally
/// clearing all current effects on both teams first.
/// </summary>
public class fcGM_Net_HeroAbnormalInfoAck : fcGameMessage
{
	int _iCount = 0;
	bool _bStart = false;
	/// <summary>
	/// Holds up to five entries; _iCount tells Update how many of them are valid.
	/// </summary>
	IxlaBex.SetAbnormalInfo[] _abn_info = new IxlaBex.SetAbnormalInfo[5];
	
	public fcGM_Net_HeroAbnormalInfoAck() {}
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.HeroAbnormalInfoAck packet = new IxlaBex.HeroAbnormalInfoAck();
		packet.ByteToPacket( pData );
		
		for(int i=0; i<packet.count; i++)
		{
			_abn_info[i] = packet.abn_info[i];
		}
		
		_iCount = packet.count;
		// Any nonzero info_start marks the start of a new set of effects, which makes Update clear
		// the old ones first.
		_bStart = packet.info_start == 0 ? false : true;

		fcDebug.Log("_NET_RECV_ : fcGM_Net_HeroAbnormalInfoAck", "None");
	}
	
	override public bool Update()
	{
		if(_bStart)
		{
			// Clears the abnormal lists on team slots 0 and 1 and character indices 0 to 4,
			// skipping empty slots.
			for(int i=0; i<2; i++)
			{
				fcTeam team = fcBattleManager.Instance.m_TeamList[i];
				if(team == null)
					continue;
				
				for(int j=0; j<5; j++)
				{
					fcCharacterObject co = team.m_CharacterObjectList[j];
					if(co == null)
						continue;
					
					co.p_AbnormalList.Clear(true);
				}
			}
		}
		
		for(int i=0; i<_iCount; i++)
		{
			fcCharacterObject co = fcBattleManager.Instance.FindCharacterByBattleUid(_abn_info[i].battle_id);
			fcDataInfoSkill dataInfoSkill = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(_abn_info[i].abn_key, fcE_DATAINFO_TYPE.Skill);
			
			// An entry is skipped when its character or skill data cannot be found, so one bad
			// entry does not stop the rest.
			if( co != null && dataInfoSkill != null )
			{
				fcAbnormalType abnormal = fcAbnormalType.CreateAbnoraml( dataInfoSkill, co );
				if( abnormal != null )
				{
					// Each effect is applied before it is added to the character's list, and the
					// UI is refreshed per character.
					abnormal.Apply(true, true, true);
					co.p_AbnormalList.m_AbnormalList.Add( abnormal );
					fcUIManager.m_BattleUI.UpdateAbnormal(co);
				}
			}
		}

		return false;
	}
}

/// <summary>
/// Copies time attack progress from the server into the battle manager and the player's clear info,
/// then refreshes the score display.
/// </summary>
public class fcGM_Net_TimeAttackModeInfoAck : fcGameMessage
{
	float _timeattack_battle_time = 0;
	int _timeattack_clear_level = 1;
	int _timeattack_score = 0;
	int _timeattack_kill_count = 0;

	bool _only_time_info = false;

	public fcGM_Net_TimeAttackModeInfoAck() {}

	override public void SetData( byte[] pData )
	{
		IxlaBex.TimeAttackModeInfoAck packet = new IxlaBex.TimeAttackModeInfoAck();
		packet.ByteToPacket( pData );

		_timeattack_battle_time = packet.timeattack_battle_time;
		_timeattack_clear_level = packet.timeattack_clear_level;
		_timeattack_score = packet.timeattack_score;
		_timeattack_kill_count = packet.timeattack_kill_count;
		_only_time_info = packet.only_time_info == 0 ? false : true;

		fcDebug.Log("_NET_RECV_ : fcGM_Net_TimeAttackModeInfoAck", "None");
	}

	override public bool Update()
	{
		fcBattleManager.Instance.m_fTimeAttackModeTime = _timeattack_battle_time;
		// The battle time is always applied; the clear level, score and kill count are applied
		// only when the packet is not marked as time-only.
		if(_only_time_info == false)
		{
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackClearLevel	= _timeattack_clear_level;
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackScore 		= _timeattack_score;
			fcPlayerInfo.Instance.m_BattleClearInfo.m_iTimeAttackKillCount 	= _timeattack_kill_count;
			
			fcUIManager.m_BattleUI.p_scTimeAttack.UpdateScore();
		}

		return false;
	}
}

/// <summary>
/// Plays an effect on the character with a given battle id, looked up in the tutorial or main
/// battle manager; it does nothing if no character matches.
/// </summary>
public class fcGM_CreateBattleEffect : fcGameMessage
{
	int _battleUid;
	fcE_BATTLE_EFFECT _effectType = fcE_BATTLE_EFFECT.Appear;

	public fcGM_CreateBattleEffect(int battleUid, fcE_BATTLE_EFFECT effectType)
	{
		_battleUid = battleUid;
		_effectType = effectType;
	}
	
	override public bool Update()
	{
		fcCharacterObject co = null;

		if(fcTutorialManager.Instance.IsSinglePlayTutorial())
			co = fcTutorialBattleManager.Instance.FindCharacterByBattleUid(_battleUid);
		else
			co = fcBattleManager.Instance.FindCharacterByBattleUid(_battleUid);
		
		if(co != null)
			co.CreateBattleEffect(_effectType, fcE_CHARACTER_EFFECT_POSITION.BasePosition);
		
		return false;
	}
}

/// <summary>
/// Shows a counterattack cry for a character after a delay and then queues the matching battle
/// effect.
/// </summary>
public class fcGM_ShowCounterAttack : fcGameMessage
{
	fcCharacterObject _co;

	public fcGM_ShowCounterAttack(fcCharacterObject co, float fDelayTime)
	{
		_co = co;
		_fDelayTime = fDelayTime;
	}
	
	override public bool Update()
	{
		if(_co != null && fcUIManager.m_BattleUI != null)
		{
			// Random.Range with int bounds excludes the upper bound, so the text key is one of
			// CounterAttack1 to CounterAttack3.
			fcUIManager.m_BattleUI.SetAttackCry(_co, fcGameText.Instance.GetText("CounterAttack"+UnityEngine.Random.Range(1, 4)));
			// The effect goes through a new message that looks the character up again by battle
			// id, instead of using the stored reference directly.
			fcGameMessageManager.Instance.AddMessage( new fcGM_CreateBattleEffect(_co.p_iBattleUid, fcE_BATTLE_EFFECT.CounterAttack) );
		}
		
		return false;
	}
}

/// <summary>
/// Sends the attack-action-end request to the server, with its delay handed to the base message.
/// </summary>
public class fcGM_SendBattleAttackAtackEnd : fcGameMessage
{
	public fcGM_SendBattleAttackAtackEnd(float fDelayTime)
	{
		_fDelayTime = fDelayTime;
	}
	
	override public bool Update()
	{
		fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleAttackActionEndReq();
		
		return false;
	}
}

/// <summary>
/// Adds a summoned monster from the server to a team slot and creates its game object with an
/// appear effect.
/// </summary>
public class fcGM_Net_CreateSummonAck : fcGameMessage
{
	fcCharacterObjectData _SummonMonster = new fcCharacterObjectData();
	int _iTeamID;
	int _iIndex;

	public fcGM_Net_CreateSummonAck() {}
	
	public fcGM_Net_CreateSummonAck( fcCharacterObjectData summonMonster, int iTeamID, int iIndex )
	{
		_SummonMonster = summonMonster;
		_iTeamID = iTeamID;
		_iIndex = iIndex;
	}
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.CreateSummonAck packet = new IxlaBex.CreateSummonAck();
		packet.ByteToPacket( pData );
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CreateSummonAck teamid("+packet.team_id+")", "None");

		_SummonMonster.SetData(packet.hero_data);
		// The hero state is reset to None after loading the packet data, so the summon starts with
		// no carried-over state.
		_SummonMonster.m_eHeroState = fcE_HERO_STATE.None;
		_iTeamID = packet.team_id;
		_iIndex = packet.index;
	}
	
	override public bool Update()
	{
		if( fcUIManager.m_BattleUI == null ) 
		{
			fcDebug.LogError("fcUIManager.m_BattleUI is null (fcGM_Net_CreateSummonAck)", "None");
			return false;
		}
		
		// 현재 플레이어의 공격 차례면 중지.
		if( fcPlayerInfo.Instance.m_iTeamID == _iTeamID )
			return false;

		// The character is built from the stored data, placed in the team at the given index, and
		// only then is its game object created from that slot.
		fcCharacterObject co = new fcCharacterObject( _SummonMonster );
		if( co != null )
		{
			fcBattleManager.Instance.m_TeamList[_iTeamID].SetCharacter(_iIndex, co);
		}
		
		fcBattleManager.Instance.CreateTeamGameObjectIndex(_iTeamID, _iIndex, false);
		
		if(co != null)
			co.CreateBattleEffect(fcE_BATTLE_EFFECT.Appear, fcE_CHARACTER_EFFECT_POSITION.BasePosition);	

		return false;
	}
}

/// <summary>
/// Reports a failed PVP opponent search; only result 3 shows a message box and every other result
/// does nothing.
/// </summary>
public class fcGM_Net_SearchPvpEnemyAck : fcGameMessage
{
	int _iResult = 0;
	
	public fcGM_Net_SearchPvpEnemyAck() {}
	
	override public void SetData( byte[] pData )
	{
		IxlaBex.SearchPvpEnemyAck packet = new IxlaBex.SearchPvpEnemyAck();
		packet.ByteToPacket( pData );
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RaidInfoAck", "None");
		
		_iResult = packet.result;
	}
	
	override public bool Update()
	{
		if( _iResult == 3 )		// 받을 상대가 없을때 처리
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("NotExistPVPEnermy"), fcE_MESSAGEBOX_TYPE.OK);
		}
		
		return false;
	}
}

/// <summary>
/// Stores the friend PVP publisher number and starts a connection to the PVP load balancer.
/// </summary>
public class fcGM_Net_RequestPVPAck : fcGameMessage
{
	long _publisher_no;

	public fcGM_Net_RequestPVPAck() {}

	override public void SetData( byte[] pData )
	{
		IxlaBex.RequestPVPAck packet = new IxlaBex.RequestPVPAck();
		packet.ByteToPacket( pData );
		_publisher_no = packet.publisher_no;
		fcDebug.Log("_NET_RECV_ : RequestPVPAck ", "None");
	}

	override public bool Update()
	{
		fcSingleton<fcNetManager>.Instance.m_FriendPVPPublisher_no = _publisher_no;
		fcSingleton<fcNetManager>.Instance.m_eConnectServerType = fcE_CONNECT_SERVER_TYPE.LoadBalancer_PVP;
		// The connect message is queued with zero delay and uses the server address and port
		// already stored in player info.
		fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_ConnectServer(fcPlayerInfo.Instance.m_strServerIP, fcPlayerInfo.Instance.m_iServerPort, 0.0f) );
		return false;
	}
}

/// <summary>
/// Passes the server's normal attack order, as a list of battle ids, to the turn display.
/// </summary>
public class fcGM_Net_SetNormalAttackOrderListAck : fcGameMessage
{
	int[] _battleIdList;

	public fcGM_Net_SetNormalAttackOrderListAck() {}

	public fcGM_Net_SetNormalAttackOrderListAck( int[] orderList ) 
	{ _battleIdList = orderList; }

	override public void SetData( byte[] pData )
	{
		IxlaBex.SetNormalAttackOrderListAck packet = new IxlaBex.SetNormalAttackOrderListAck();
		packet.ByteToPacket( pData );

		// The array is sized from packet.count, so a count of 0 gives an empty list that is still
		// passed to the turn display.
		_battleIdList = new int[(int)packet.count];

		for (int i = 0; i < packet.count; i++)
		{
			_battleIdList[i] = packet.battle_id[i];
		}

		fcDebug.Log("_NET_RECV_ : SetNormalAttackOrderListAck ", "None");
	}

	override public bool Update()
	{
		// 대전 중이 아니면 리턴.
		if( fcUIManager.m_BattleUI == null )
		{
			fcDebug.LogError("fcUIManager.m_BattleUI is null (SetHeroBattleStatusAck)", "None");
			return false;
		}

		// 전달 받은 정보가 문제가 있으면 리턴
		if( _battleIdList == null ) return false;

		fcUIManager.m_BattleUI.p_scTurn.UpdateTurn( _battleIdList );

		return false;
	}
}

/// <summary>
/// Revives the player's team in the middle of a battle after the server confirms the revival,
/// updating carats, dark dungeon retries and vitality, and resetting skill timers.
/// </summary>
public class fcGM_Net_ResponseRevivalHeroesInBattleAck : fcGameMessage
{
	byte dark_dungeon_retry_cnt;
	int result_carat_paid;
	int result_carat_reward;
	fcE_MISSION_MODE_TYPE mission_mode_type;
	
	byte[] dark_dungeon_hero_vitality = new byte[5];

	public fcGM_Net_ResponseRevivalHeroesInBattleAck() {}

	override public void SetData( byte[] pData )
	{
		IxlaBex.ResponseRevivalHeroesInBattleAck packet = new IxlaBex.ResponseRevivalHeroesInBattleAck();
		packet.ByteToPacket( pData );
		
		dark_dungeon_retry_cnt = packet.dark_dungeon_retry_cnt;

		result_carat_paid = packet.result_carat_paid;
		result_carat_reward = packet.result_carat_reward;

		mission_mode_type = (fcE_MISSION_MODE_TYPE)packet.mission_mode_type;
		
		// Cloned so the message keeps its own vitality values separate from the packet object's
		// array.
		dark_dungeon_hero_vitality = (byte[])packet.dark_dungeon_hero_vitality.Clone();
	}

	override public bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ResponseRevivalHeroesInBattleAck ", "None");

		// The battle goes back to Run and the carat totals and info UI are updated before the
		// battle UI check, so these take effect even without a battle UI.
		fcBattleManager.Instance.p_eBattleStatus = fcE_BATTLE_STATUS.Run;

		fcBattleManager.Instance.m_iDarkDungeonRetryCount = dark_dungeon_retry_cnt;

		fcPlayerInfo.Instance.m_BaseData.m_iCarat_Purchase	= result_carat_paid;
		fcPlayerInfo.Instance.m_BaseData.m_iCarat_Reward	= result_carat_reward;
		fcUIManager.m_InfoUI.SetCarat();

		if( fcUIManager.m_BattleUI == null ) return false;
		
		for( int i=0; i < 5; ++i )
		{
			// Only team slot 0 is revived, for character indices 0 to 4.
			fcCharacterObject co = fcBattleManager.Instance.m_TeamList[0].GetCharacter( i );
			if( co == null ) continue;
			
			// Dark dungeon heroes also lose their dead flag and take their vitality from the
			// packet by index, before the general revival runs.
			if(mission_mode_type == fcE_MISSION_MODE_TYPE.DarkDungeon)
			{
				co.p_bDarkDungeonDead = false;
				co.p_iDarkDungeonVitality = dark_dungeon_hero_vitality[i];
			}
			
			co.Revival();
			
			co.CreateAbnormalEffect(fcE_ABNORMAL_TYPE.Revival, true);
			
			fcUIManager.m_BattleUI.UpdateHpGauge( co );
			fcUIManager.m_BattleUI.UpdateAbnormal( co );
		}
		
		// Skill timers 0 to 9 on team slot 0 are reset, so skills start fresh after the revival.
		for( int i=0; i<10; ++i )
			fcBattleManager.Instance.m_TeamList[0].m_SkillControl.InitSkillTime( i );

		// The result screen opened when the battle ended is closed, returning to the running
		// battle.
		fcUIManager.m_BattleUI.p_scResult.Close();
		return false;
	}
}
