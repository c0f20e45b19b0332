/*
 * Turns incoming battle packet types into game messages, and builds and sends the outgoing battle
 * requests. Most request methods first check fcTutorialManager.IsSinglePlayTutorial. When it is
 * true they act on fcTutorialBattleManager or post a local message instead of sending. Otherwise
 * they fill an IxlaBex packet and pass its bytes to fcNetManager.Send. Leaving a battle goes from
 * Packet_FinishBattleReq through confirmation callbacks to _Send_FinishBattleReq. The _GiveUp
 * field carries the give-up flag from the request to the _BattleGiveUp callback.
 */
using UnityEngine;
using IxlaBex;

public class fcPacketHandler_Battle : fcPacketHandler
{
	public fcPacketHandler_Battle() : base()
	{
	}

	/// <summary>
	/// Unlisted packet types fall through the switch and return null. Finish battle, hero revival,
	/// dungeon first-clear name, and the dungeon and normal clear history acks are created with
	/// m_bCloseBox set to true; every other ack gets false.
	/// </summary>
	public override fcGameMessage FindPaketMessage( IxlaBex.PacketType eType )
	{
		fcGameMessage pkMessage = null;
		bool				bCloseMBox = false;

		switch( eType )
		{
		case PacketType.Packet_StartBattleAck:				pkMessage = new fcGM_Net_StartBattleAck();				break;
		case PacketType.Packet_BattleStatusAck:				pkMessage = new fcGM_Net_BattleStatusAck();				break;
		case PacketType.Packet_SetBattleTeamAck:			pkMessage = new fcGM_Net_SetBattleTeamAck();			break;
		case PacketType.Packet_FinishBattleAck:				pkMessage = new fcGM_Net_FinishBattleAck();				bCloseMBox = true;	break;
		case PacketType.Packet_BattleAttackActionAck:		pkMessage = new fcGM_Net_BattleAttackActionAck();		break;
		case PacketType.Packet_SetHeroBattleStatusAck:		pkMessage = new fcGM_Net_SetHeroBattleStatusAck();		break;
		case PacketType.Packet_BattleTimeScaleAck:			pkMessage = new fcGM_Net_BattleTimeScaleAck();			break;
		case PacketType.Packet_RealPVPInfoAck:				pkMessage = new fcGM_Net_RealPVPInfoAck();				break;
		case PacketType.Packet_TeamHeroHPAck:				pkMessage = new fcGM_Net_TeamHeroHPAck();				break;
		case PacketType.Packet_HeroAbnormalInfoAck:			pkMessage = new fcGM_Net_HeroAbnormalInfoAck();			break;
		case PacketType.Packet_TimeAttackModeInfoAck:		pkMessage = new fcGM_Net_TimeAttackModeInfoAck();		break;
		case PacketType.Packet_CreateSummonAck:				pkMessage = new fcGM_Net_CreateSummonAck();				break;
		case PacketType.Packet_SearchPvpEnemyAck:			pkMessage = new fcGM_Net_SearchPvpEnemyAck();			break;
		case PacketType.Packet_RequestPVPAck:				pkMessage = new fcGM_Net_RequestPVPAck();				break;
		case PacketType.Packet_SetNormalAttackOrderListAck:	pkMessage = new fcGM_Net_SetNormalAttackOrderListAck(); break;
		case PacketType.Packet_ResponseRevivalHeroesInBattleAck: pkMessage = new fcGM_Net_ResponseRevivalHeroesInBattleAck();	bCloseMBox = true; break;
		case PacketType.Packet_DungeonFirstClearNameAck:	pkMessage = new fcGM_Net_DungeonFirstClearNameAck();	bCloseMBox = true; break;
		case PacketType.Packet_DungeonClearHistoryAck:      pkMessage = new fcGM_Net_DungeonClearHistoryAck();      bCloseMBox = true; break;
		case PacketType.Packet_NormalClearHistoryAck:       pkMessage = new fcGM_Net_NormalClearHistoryAck();       bCloseMBox = true; break;
		}

		// The null check matters because an unknown type leaves pkMessage unset.
		if( pkMessage != null )
			pkMessage.m_bCloseBox = bCloseMBox;

		return pkMessage;
	}

	/// <summary>
	/// Checks run in a fixed order and stop at the first failure. Planet, mission and dungeon
	/// errors always go to the chat as notices, whatever bShowMessageBox is. Deck and grade errors
	/// show a message box, but only when bShowMessageBox is true.
	/// </summary>
	public bool CheckStartBattle( int iPlanet, int iMission, bool bShowMessageBox = true )
	{
		fcDataInfoPlanet pkDataInfoPlanet = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>( iPlanet, fcE_DATAINFO_TYPE.Planet ) as fcDataInfoPlanet;
		if( pkDataInfoPlanet == null )
		{
			fcUIManager.m_ChatUI.AddChat( fcE_CHATTING_TYPE.NOTICE, "Error Planet", string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal );
			return false;
		}

		// Wanted-mode planets skip the range check. With p_iMissionCount 10, any other mode
		// rejects mission 0 or 11 and accepts 1 through 10.
		if( pkDataInfoPlanet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Wanted )
			if( iMission < 1 || iMission > pkDataInfoPlanet.p_iMissionCount )
			{
				fcUIManager.m_ChatUI.AddChat( fcE_CHATTING_TYPE.NOTICE, "Error mission", string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal );
				return false;
			}

		if( pkDataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon )
		{
			// For a dungeon, a clear count of 10 on a 10-mission planet is rejected, while 9
			// passes.
			if( fcPlayerInfo.Instance.m_BattleClearInfo.m_iClearDungeon >= pkDataInfoPlanet.p_iMissionCount )
			{
				fcUIManager.m_ChatUI.AddChat( fcE_CHATTING_TYPE.NOTICE, "Dungeon clear", string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal );
				return false;
			}
		}

		if( fcPlayerInfo.Instance.m_Team.CheckDeck() == false )
		{
			if( bShowMessageBox )
				fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "NO_HERO_IN_DECK" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		// The minimum hero grade is checked only for Normal and Event modes.
		if( pkDataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal || pkDataInfoPlanet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event )
		{
			if( fcPlayerInfo.Instance.m_Team.CheckGradeHero( pkDataInfoPlanet.m_eStartGrade ) == false )
			{
				if( bShowMessageBox )
				{
					string strText = fcGameText.Instance.GetText( "ENTER_MISSION_ERROR_GRADE" );
                    // Swaps the {Grade} placeholder in the localized text for the planet's start
                    // grade.
                    strText = strText.Replace("{Grade}", fcGAME_TYPE.GetGradeString(pkDataInfoPlanet.m_eStartGrade, true));
					fcUIManager.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OK );
				}
				return false;
			}
		}

		return true;
	}

	public void Packet_StartBattleReq(	int		iPlanet,					int		iMission,
		                                  int		iConsume,					int		Grade,					int		ContinentIndex,
		                                  bool	bShowMessageBox = true,		int		iTimeAttackSelectBuffKey = 0
	                                  )
	{
		// If validation fails, nothing is sent; any feedback comes from CheckStartBattle.
		if( CheckStartBattle( iPlanet, iMission, bShowMessageBox ) == false )
			return;
			
		fcDebug.Log("_NET_SEND_ : fcGM_Net_StartBattle_Req _iPlanet(" + iPlanet.ToString() + ") _iMission(" + iMission.ToString() + ")");
		StartBattleReq		packet = new StartBattleReq();
		// The casts keep only the low bits. The mission is range-checked to p_iMissionCount before
		// this, except on Wanted planets.
		packet.planet		= (ushort)iPlanet;
		packet.mission		= (byte)iMission;
		packet.consume		= iConsume;
		packet.select_buff_key = (ushort)iTimeAttackSelectBuffKey;
		
		packet.continent_grade = (ushort)Grade;
		packet.continent = (ushort)ContinentIndex;
		// Passes true for the same Send flag that _Send_FinishBattleReq names bShow.
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_ActiveBattleReq()
	{
		// 튜토리얼
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			// In the tutorial the local battle room starts at once, and no packet is sent.
			fcTutorialBattleManager.Instance.p_BattleRoom.ActiveBattle();
			return;
		}

		fcDebug.Log("_NET_SEND_ : Packet_ActiveBattleReq");
		IxlaBex.ActiveBattleReq		packet = new IxlaBex.ActiveBattleReq();
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_BattleAttackActionEndReq()
	{
		// 튜토리얼
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			// In the tutorial there is nothing to report, so the method just returns.
			return;
		}
		
		fcDebug.Log("_NET_SEND_ : Packet_BattleAttackActionEndReq");
		BattleAttackActionEndReq		packet = new BattleAttackActionEndReq();
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_BattleTimeScaleReq( fcE_BATTLE_SPEED_TYPE eSpeedType )
	{
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			// In the tutorial a locally built ack is queued, so the speed change runs through the
			// same message handling as a server reply.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_BattleTimeScaleAck( eSpeedType ) );
			return;
		}
		
		fcDebug.Log("_NET_SEND_ : Packet_BattleTimeScaleReq stop - " + eSpeedType.ToString() );
		BattleTimeScaleReq		packet = new BattleTimeScaleReq();
		// The speed enum goes out as its byte value.
		packet.scale_type		= (byte)eSpeedType;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	/// <summary>
	/// Written by every Packet_FinishBattleReq call and read only by _BattleGiveUp. The give-up
	/// choice survives until the player confirms the message box.
	/// </summary>
	private bool _GiveUp = false;

	public void Packet_FinishBattleReq( bool bGiveUp = false, fcE_BATTLE_FINISH_TYPE eFinishType = fcE_BATTLE_FINISH_TYPE.Normal )
	{
		_GiveUp = bGiveUp;

		fcBattleManagerBase pkBattleManager;
		
		// 튜토리얼에 따른 구분
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			pkBattleManager = fcTutorialBattleManager.Instance;
		}
		else
		{
			pkBattleManager = fcBattleManager.Instance;
		}

		// 튜토리얼 조건에 따른 구분
		if( pkBattleManager.IsTutorialExit() == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "TUTORIAL_EXIT" ), fcE_MESSAGEBOX_TYPE.OK );
			return;
		}

		// 미션클리어 전까지 퇴장 여부 묻기
		fcE_BATTLE_STATUS		eStatus				= pkBattleManager.p_eBattleStatus;
		fcE_MISSION_MODE_TYPE	eMissionMode		= pkBattleManager.p_MissionModeType;
		bool					bIsFinishBattleRun	= pkBattleManager.p_IsFinishBattleRun;
		bool					bReserveBattleExit	= pkBattleManager.m_bReserveBattleExit;

		// The order of branches matters. A battle still running without a finish in progress asks
		// BATTLE_GIVEUP. The PVP branch is reached only when the battle is running and
		// p_IsFinishBattleRun is already true. A reserved exit, GameClear or GameOver sends
		// straight away. Every other state asks for exit confirmation.
		if( eStatus == fcE_BATTLE_STATUS.Run && bIsFinishBattleRun == false )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "BATTLE_GIVEUP" ), fcE_MESSAGEBOX_TYPE.OKCANCEL, _BattleGiveUp );
		}
		else if( eMissionMode == fcE_MISSION_MODE_TYPE.PVP && eStatus == fcE_BATTLE_STATUS.Run )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "GIVEUP_PVP" ), fcE_MESSAGEBOX_TYPE.OKCANCEL, _GiveUpPVP );
		}
		else if( bReserveBattleExit )
		{
			// Only the direct-send branches forward eFinishType. The confirmation callbacks fall
			// back to Normal.
			_Send_FinishBattleReq( !fcBattleManager.Instance.p_IsPvpMap, bGiveUp, eFinishType );
		}
		else if( eStatus == fcE_BATTLE_STATUS.GameClear || eStatus == fcE_BATTLE_STATUS.GameOver )
		{
			_Send_FinishBattleReq( !fcBattleManager.Instance.p_IsPvpMap, bGiveUp, eFinishType );
		}
		else
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "BATTLE_GIVEUP" ), fcE_MESSAGEBOX_TYPE.OKCANCEL, _BattleExit );
		}
	}

	/// <summary>
	/// Runs when the PVP give-up box closes. On OK it restores normal game speed and sends without
	/// the bShow flag and without giving up. Cancel does nothing.
	/// </summary>
	private void _GiveUpPVP( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			Time.timeScale = 1.0f;
			_Send_FinishBattleReq( false, false );
		}
	}

	/// <summary>
	/// On OK it sends with the give-up flag saved by the last Packet_FinishBattleReq call.
	/// </summary>
	private void _BattleGiveUp( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			Time.timeScale = 1.0f;
			_Send_FinishBattleReq( false, _GiveUp );
		}
	}

	/// <summary>
	/// On OK it marks the exit as reserved, closes the battle menu and asks for the Init battle
	/// speed. The next Packet_FinishBattleReq then takes the reserved-exit branch.
	/// </summary>
	private void _ReserveBattleExit( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			fcBattleManager.Instance.m_bReserveBattleExit = true;
			fcUIManager.m_BattleUI.p_scMenu.Close();
			fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq( fcE_BATTLE_SPEED_TYPE.Init );
		}
	}

	/// <summary>
	/// On OK it clears the reservation, restores the time scale, closes the menu and resets the
	/// speed to Init.
	/// </summary>
	private void _ReserveBattleExitCancel( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			Time.timeScale = 1.0f;
			fcBattleManager.Instance.m_bReserveBattleExit = false;
			fcUIManager.m_BattleUI.p_scMenu.Close();
			fcNetManager.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq( fcE_BATTLE_SPEED_TYPE.Init );
		}
	}
	
	private void _BattleExit( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			// The dark-dungeon flag is set before the request is sent.
			if( fcBattleManager.Instance.p_IsDarkDungeonMap )
			{
				fcPlayerInfo.Instance.m_bDarkDungeonMenuExit = true;
			}
			_Send_FinishBattleReq( !fcBattleManager.Instance.p_IsPvpMap );
		}
	}
	
	/// <summary>
	/// In the tutorial it returns to the main scene without any packet. Otherwise the packet is
	/// sent only while p_eBattleFinishType is still Normal, and the new finish type is recorded
	/// first. A later call after a non-Normal type was recorded goes to the main loading scene
	/// instead.
	/// </summary>
	private void _Send_FinishBattleReq( bool bShow = true, bool bGiveup = false, fcE_BATTLE_FINISH_TYPE eFinishType = fcE_BATTLE_FINISH_TYPE.Normal )
	{
		// 튜토리얼에 따른 구분
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			fcTutorialBattleManager.Instance.GoToMainScene();
		}
		else if( fcBattleManager.Instance.p_eBattleFinishType == fcE_BATTLE_FINISH_TYPE.Normal )
		{
			fcBattleManager.Instance.p_eBattleFinishType = eFinishType;
			
			fcDebug.Log("_NET_SEND_ : Packet_FinishBattleReq");
			IxlaBex.FinishBattleReq		packet = new IxlaBex.FinishBattleReq();
			packet.bGiveup = bGiveup;
			fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), bShow );
		}
		else
		{
			fcGameManager.Instance.GoToMainLoadingScene();
		}
	}

	public void Packet_RealPVPCancelReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_RealPVPCancelReq");
		RealPVPCancelReq		packet = new RealPVPCancelReq();
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_AutoBattleReq( bool bAuto )
	{
		// The preference is saved before the tutorial check, so it is stored even when nothing is
		// sent.
		fcSingleton<fcUserConfig>.Instance.m_bAutoBattle = bAuto;

		// 튜토리얼
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			return;
		}

		fcDebug.Log("_NET_SEND_ : Packet_AutoBattleReq");
		AutoBattleReq		packet = new AutoBattleReq();
		// The bool goes out as 1 for true and 0 for false.
		packet.auto_battle		= (byte)( bAuto ? 1 : 0 );
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_StartPVPReq( int iPlanet )
	{
		// PVP validation always uses mission 1.
		if( CheckStartBattle( iPlanet, 1, true ) == false )
			return;
		
		// 튜토리얼
		if( fcTutorialManager.Instance.IsSinglePlayTutorial() == true )
		{
			fcTutorialBattleManager.Instance.StartTutorialBattleStage( iPlanet, 1 );
			return;
		}
		
		fcDebug.Log("_NET_SEND_ : Packet_StartPVPReq _iPlanet(" + iPlanet.ToString() + ")");
		StartPVPReq		packet = new StartPVPReq();
		// Unlike StartBattleReq, the planet is cast to byte here.
		packet.planet		 = (byte)iPlanet;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_RequestPVPReq( string strToName )
	{
		// Does nothing unless the scene index Unity reports as loaded is 2.
		if(Application.loadedLevel != 2)
		{
			return;
		}

		fcDebug.Log("_NET_SEND_ : Packet_RequestPVPReq");
		RequestPVPReq		packet = new RequestPVPReq();
		// Pads to 13 characters with NUL. PadRight only lengthens a string, so a longer name keeps
		// its own length.
		packet.to_name			= strToName.PadRight( 13, '\0' ).ToCharArray();		// byte[13];
		packet.from_name		= fcSingleton<fcPlayerInfo>.Instance.m_strNickName.PadRight( 13, '\0' ).ToCharArray();		// byte[13];
		packet.publisher_no		= fcSingleton<fcUserConfig>.Instance.GetPublisherNo();
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_RequestPVPCancelReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_RequestPVPCancelReq");
		RequestPVPCancelReq		packet = new RequestPVPCancelReq();
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_RequestRevivalHeroesInBattleReq( int iUseValue )
	{
		fcDebug.Log("_NET_SEND_ : Packet_RequestRevivalHeroesInBattleReq");
		RequestRevivalHeroesInBattleReq		packet = new RequestRevivalHeroesInBattleReq();
		packet.consume		= iUseValue;
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte(), true );
	}

	public void Packet_DrawArenaReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_DrawArenaReq");
		DrawArenaReq		packet = new DrawArenaReq();
		fcSingleton<fcNetManager>.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_DungeonFirstClearNameReq()
	{
		fcDebug.Log( "_NET_SEND_ : Packet_DungeonFirstClearNameReq" );
		DungeonFirstClearNameReq packet = new DungeonFirstClearNameReq();

		// Asks about the next floor: with 4 dungeon floors cleared, floor 5 is sent.
		packet.floor = (short)( fcPlayerInfo.Instance.m_BattleClearInfo.m_iClearDungeon + 1 );
		fcNetManager.Instance.Send( packet.PacketToByte() );
	}

	public void Packet_DungeonClearHistoryReq()
	{
		fcDebug.Log( "_NET_SEND_ : Packet_DungeonClearHistoryReq" );
		DungeonClearHistoryReq packet = new DungeonClearHistoryReq();
		// Uses the same next-floor rule as the first-clear request.
		packet.floor = (short)(fcPlayerInfo.Instance.m_BattleClearInfo.m_iClearDungeon + 1);
		fcNetManager.Instance.Send( packet.PacketToByte() );
	}

    public void Packet_NormalClearHistoryInfoReq(int grade, int planet, int mission )
    {
        fcDebug.Log( "_NET_SEND_ : Packet_DungeonClearHistoryReq" );
        NormalClearHistoryReq packet = new NormalClearHistoryReq();
        // Grade, planet and mission are narrowed to short.
        packet.grade = ( short )grade;
        packet.planet = (short)planet;
        packet.mission = (short)mission;
        fcNetManager.Instance.Send( packet.PacketToByte() );
    }
}
