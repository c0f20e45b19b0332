/*
 * Drives the PVP reward panel. Awake wires the hero and reward buttons, caches five deck slots,
 * and fills twelve grade and reward label pairs from arena price data. SetData writes the player's
 * previous-season grade, ranking, percentile, score and win rate, then refreshes the season state
 * and the reward button. UpdateTimer moves the season bar and remaining-time label, and uses two
 * flags to call UpdateSeason once whenever the clock crosses into or out of the season window.
 * SendPacket limits rank-info requests to one per 60 seconds unless forced.
 */
using UnityEngine;
using System;

public class fcUIM_PVP_Reward : MonoBehaviour 
{
	/// <summary>
	/// These strings are the child object names looked up in Awake and also the names compared in
	/// Event_Click, so both uses must match the prefab.
	/// </summary>
	const string _HeroBtn		= "HeroBtn";
	const string _RewardBtn		= "RewardBtn";


	private UILabel		_scRemainTime;
	private UILabel		_scPrevGrade;
	private UILabel		_scPrevRanking;
	/// <summary>
	/// Starts at the default DateTime, so the first SendPacket call already passes the 60-second
	/// check.
	/// </summary>
	private DateTime	_dtUpdateReward;
	private UISlider	_scTimebar;

	private bool		_bUpdateSeason;
	/// <summary>
	/// _bChange1 is set while outside the season window and _bChange2 while inside it. When
	/// UpdateTimer finds the flag for the other side set, it clears that flag and raises
	/// _bUpdateSeason. Both flags start false, so the first UpdateTimer call never triggers
	/// UpdateSeason; SetData calls it directly instead.
	/// </summary>
	private bool		_bChange1;
	private bool		_bChange2;

	public bool			m_bEnablePVP;

	/// <summary>
	/// Twelve entries, matched by index to the first twelve rows of m_DataArenaRaidPrice.
	/// </summary>
	private UILabel[]	_scRankList 	= new UILabel[12];
	private UILabel[]	_scRewardList 	= new UILabel[12];

	private struct DeckInfo
	{
		public GameObject		m_goIcon;
		public GameObject		m_goInstIcon;
		public UILabel			m_scLevel;
	}
	/// <summary>
	/// Slots come from children DeckInfo1 to DeckInfo5, and index i pairs with
	/// m_CharacterObjectList[i].
	/// </summary>
	private DeckInfo[]	_DeckInfoList = new DeckInfo[5];

	GameObject			_goRewardBtn;

	/// <summary>
	/// Instanced deck icons are drawn one depth above the DeckBG sprite.
	/// </summary>
	int					_iDeckBGDepth;

	void Awake()
	{
		GameObject goObj;

		goObj = fcUIEventButtonClick.AddCompoent( gameObject, _HeroBtn, true, null );
		fcSingleton<fcUIManager>.Instance.SetUILabel( goObj, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Main_Hero" ) );

		_goRewardBtn = fcUIEventButtonClick.AddCompoent( gameObject, _RewardBtn, true, null );

		goObj = fcSingleton<fcUIManager>.Instance.SetUILabel( _goRewardBtn, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Raid_GetReward" ) );
		if( goObj != null )
			goObj.transform.localScale = fcGAME_TYPE.GetFontSize( fcE_UI_FONT_SIZE.UI_ARENA_BUTTON, goObj.transform.localScale );

		for( int i = 0; i < 5; i++ )
		{
			_DeckInfoList[i] = new DeckInfo();

			goObj = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "DeckInfo" + (i+1).ToString() );

			_DeckInfoList[i].m_goIcon = fcSingleton<fcUIManager>.Instance.FindChild( goObj, "Icon" );
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goObj, "Level", ref _DeckInfoList[i].m_scLevel );
			// Cleared so that empty slots show no level until SetPVPDeck fills them.
			_DeckInfoList[i].m_scLevel.text = string.Empty;
		}

		_iDeckBGDepth = fcUIManager.GetSpriteDepth( gameObject, "DeckBG" );

		goObj = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "RewardLabel" );
		if( goObj != null )
		{
			string strName = string.Empty;
			for( int i = 0; i < 12; i++ )
			{
				int j = i + 1;

				strName = "Grade" + j.ToString();
				fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goObj, strName, ref _scRankList[i] );

				strName = "Reward" + j.ToString();
				fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goObj, strName, ref _scRewardList[i] );
			}
		}

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "UpdateTime",				fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_UpdateTime" ) );

		fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "PrevSeasonInfoLabel",	fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_PrevRankingInfo" ) );

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "PrevGrade",		ref _scPrevGrade );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "PrevRanking",	ref _scPrevRanking );

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "RemainTime",		ref _scRemainTime );
		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>(  gameObject, "SeasonTimer",	ref _scTimebar );

		for( int i = 0; i < 12; i++ )
		{
			// Each row supplies its grade name and the reward amount held in m_Param1.
			_scRankList[i].text 	= fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataArenaRaidPrice[i].m_strName;
			_scRewardList[i].text 	= fcSingleton<fcDataManager>.Instance.m_OtherData.m_DataArenaRaidPrice[i].m_Param1.ToString();
		}
	}

	public void SendPacket( bool bSend = false )
	{
		// A request goes out if more than 60 seconds have passed since the last sent one, or if
		// bSend forces it.
		if( (DateTime.Now - _dtUpdateReward).TotalSeconds > 60
		||  bSend )
		{
			// Only sends while the PVP part of the main-scene mission UI is showing.
			// Otherwise nothing is sent and the timestamp is not reset, so the next call tries
			// again.
			if( Application.loadedLevel == (int)fcE_SCENE.Main &&
				fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcE_UI_TYPE.SelectMission &&
				fcUIManager.m_MissionUI.m_iPart == (int)fcE_SELECT_MISSION_PART.PVP )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.GetDeckPvpRankInfoReq();
				_dtUpdateReward = DateTime.Now;
			}
		}
	}

	int computeRankRating( int iMyRank, int iUserCount )
	{
		if( iUserCount < 1 )
			return 0;

		// Rank as a percentile of all users, rounded up and capped at 100. For example, rank 3 of
		// 200 gives 1.5, which becomes 2; rank 1 of 1000 gives 0.1, which becomes 1. A user count
		// below 1 returns 0.
		float fResult	= (float)iMyRank / iUserCount * 100;
		int iResult		= (int)fResult;
		if( fResult - iResult > 0 )
			iResult++;

		if( iResult > 100 )
			iResult = 100;

		return iResult;
	}

	int computeWinRating( int iWinCount, int iLostCount )
	{
		int iTotal	= iWinCount + iLostCount;
		if( iTotal < 1 )
			return 0;

		// Truncated rather than rounded: 2 wins and 1 loss give 66.67, shown as 66. With no games
		// played the result is 0.
		return (int)((float)iWinCount / iTotal * 100);
	}

	public void SetData()
	{
		SetPVPDeck();

		// Both labels are reset first so values from an earlier call do not linger. Ranking keeps
		// the "no previous ranking" text unless both the ranking and the user count are positive.
		_scPrevGrade.text	= string.Empty;
		_scPrevRanking.text = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_NoPrevRanking" );

		string sText = string.Empty;
		if( fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade != fcE_PVP_GRADE.None )
		{
			sText = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_PrevGrade" );
			sText = sText.Replace( "{n}", fcGAME_TYPE.GetPVPGradeEmoticon( fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade ) );
			_scPrevGrade.text = sText;
		}

		sText = string.Empty;
		int iUserCount	= fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPUserCount;
		int iRanking 	= fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPRanking;
		if( iRanking > 0 && iUserCount > 0 )
		{
			sText = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_PrevRanking" );
			_scPrevRanking.text = sText.Replace( "{n}", iRanking.ToString() );

			int iPercent = computeRankRating( iRanking, iUserCount );
			sText = fcSingleton<fcGameText>.Instance.GetText( "RaidTopRankingPercent" );
			// Lines are appended in a fixed order: rank, top percentile, score, wins, win rate.
			_scPrevRanking.text += "\n" + sText.Replace( "{Value}", iPercent.ToString() );


			sText = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_PrevScore" );
			_scPrevRanking.text += "\n" + sText.Replace( "{n}", fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPScore.ToString() );

			_scPrevRanking.text += "\n" + fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_Win" ) + ": " + fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPWin.ToString();
			int iWinRating = computeWinRating( fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPWin, fcSingleton<fcPlayerInfo>.Instance.m_iPrevPVPLost );
			_scPrevRanking.text += "\n" + fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_WinRate" ) + ": " + iWinRating.ToString() + "%";
		}

		UpdateSeason();
		UpdateRewardButton();
	}

	public void UpdateRewardButton()
	{
		fcSingleton<fcUIManager>.Instance.EnableButton( _goRewardBtn, fcBattleManager.Instance.m_bPVPRewardCanReceive );
	}

	public void UpdateSeason()
	{
		// The comparisons are strict, so a time exactly at the start or end counts as outside the
		// season.
		if( DateTime.Now > fcBattleManager.Instance.m_dtPVPStartTime &&
			DateTime.Now < fcBattleManager.Instance.m_dtPVPEndTime )
		{
			fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "UpdateTime", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_UpdateTime" ) );

			m_bEnablePVP = true;
		}
		else
		{
			// Outside the season the bar is emptied and the label switches to the next-start-time
			// text.
			_scTimebar.sliderValue = 0.0f;

			fcSingleton<fcUIManager>.Instance.SetUILabel( gameObject, "UpdateTime", fcSingleton<fcGameText>.Instance.GetText( "UI_Label_PVP_NextStartTime" ) );

			m_bEnablePVP = false;
		}
	}

	public void SetPVPDeck()
	{
		// An empty team returns early and leaves any icons already shown.
		if( fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.m_CharacterObjectList.Length == 0 )
			return;
		
		for( int i = 0; i < 5; i++ )
		{
			// The previous instanced icon is destroyed first so repeated calls do not stack icons
			// in the same slot.
			if( _DeckInfoList[i].m_goInstIcon != null )
				UnityEngine.Object.Destroy( _DeckInfoList[i].m_goInstIcon );

			if( fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.m_CharacterObjectList[i] != null )
			{
				_DeckInfoList[i].m_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture( _DeckInfoList[i].m_goIcon, fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.m_CharacterObjectList[i].p_StrIconTexture + ".png", true, false, false );
				// Placed just above the background depth cached in Awake so the portrait draws
				// over DeckBG.
				_DeckInfoList[i].m_goInstIcon.GetComponent<UITexture>().depth	= _iDeckBGDepth + 1;

				_DeckInfoList[i].m_scLevel.text	= "Lv" + fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.m_CharacterObjectList[i].p_iLevel.ToString();
			}
		}
	}

	public void Show( bool bShow )
	{
		fcSingleton<fcUIManager>.Instance.SetActive( gameObject, bShow );
	}

	void Event_Click( string strName )
	{
		if( strName == _HeroBtn )
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( (int)fcE_UI_TYPE.Hero, (int)fcE_HERO_PART.List );

			// After switching to the hero list, the hero deck panel is told to show the PVP deck
			// rather than its default one.
			fcUIManager.m_HeroUI.p_scDeckPanel.SetPVPDeck();
		}
		else if( strName == _RewardBtn )
		{
			// Without a PVP grade the player only sees a message box and no reward request is
			// sent.
			if( fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade == fcE_PVP_GRADE.None )
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "ArenaNotReward" ), fcE_MESSAGEBOX_TYPE.OK, null, 0.0f, false, false );
				return;
			}

			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Arena.Packet_ArenaRewardReq();
		}
	}

	public void UpdateTimer()
	{
		if( DateTime.Now > fcBattleManager.Instance.m_dtPVPStartTime &&
			DateTime.Now < fcBattleManager.Instance.m_dtPVPEndTime )
		{
			TimeSpan remainTime = fcBattleManager.Instance.m_dtPVPEndTime - DateTime.Now;
			TimeSpan seasonTime = fcBattleManager.Instance.m_dtPVPEndTime - fcBattleManager.Instance.m_dtPVPStartTime;
			// The bar shows the remaining fraction of the season. In a 7-day season with 1.75 days
			// left it reads 0.25, and it drains toward 0 as the end nears.
			_scTimebar.sliderValue = (float)(remainTime.TotalSeconds / seasonTime.TotalSeconds );
			_scRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString( fcSingleton<fcGameText>.Instance.GetText( "Full_Remain_Time" ), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds, false );

			// Being inside the window arms _bChange2; if the last call was outside (_bChange1),
			// this crossing schedules a single UpdateSeason call.
			_bChange2 = true;
			if( _bChange1 )
			{
				_bChange1	 = false;
				_bUpdateSeason = true;
			}

			if( _bUpdateSeason )
			{
				_bUpdateSeason = false;
				UpdateSeason();
			}
		}
		else
		{
			// Outside the window the label counts down to m_dtPVPStartTime instead, and the bar is
			// left as UpdateSeason set it.
			TimeSpan remainTime = fcBattleManager.Instance.m_dtPVPStartTime - DateTime.Now;
			_scRemainTime.text = fcSingleton<fcGameText>.Instance.GetTimeString( fcSingleton<fcGameText>.Instance.GetText( "Full_Remain_Time" ), remainTime.Days, remainTime.Hours, remainTime.Minutes, remainTime.Seconds, false );

			// Mirror of the in-season branch: leaving the window after being inside it triggers
			// one UpdateSeason call.
			_bChange1 = true;
			if( _bChange2 )
			{
				_bChange2		= false;
				_bUpdateSeason 	= true;
			}

			if( _bUpdateSeason )
			{
				_bUpdateSeason = false;
				UpdateSeason();
			}
		}
	}
}
