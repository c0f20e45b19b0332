/*
 * Shows a pre-battle confirmation panel with the message, the current team's five hero icons and
 * mode-specific buttons, and reports the player's answer through Messenger events. Awake looks up
 * the child widgets once and attaches click handling to each named button, then ShowMessage must
 * run before the panel is used. ShowMessage stores the map, mission and deck type, registers the
 * caller's OK and cancel callbacks under fixed event names, and sets up the deck, battle toggles,
 * mode buttons and wanted timer. Event_Click branches on the clicked button's name. Close hides
 * the panel and removes the registered callbacks, so each ShowMessage pairs with one Close.
 */
using UnityEngine;
using System;

public class fcUIC_BattleStartMessage : MonoBehaviour
{
	/// <summary>
	/// Chooses which team RefreshDeck reads; only Normal allows paging between decks.
	/// </summary>
	public enum DeckType
	{
		 Normal = 0
		,PvP
		,DarkDungeon
		,DarkRaid
	}

	/// <summary>
	/// Per-slot handles: m_goIcon is the fixed anchor from the prefab, m_goInstIcon the texture
	/// created under it on each refresh and destroyed before the next one.
	/// </summary>
	struct DeckInfo
	{
		public GameObject m_goIcon;
		public GameObject m_goInstIcon;
		public UILabel m_scLevel;
	}
	/// <summary>
	/// Messenger event names: ShowMessage registers the callbacks under them, Event_Click
	/// broadcasts on them and Close removes them.
	/// </summary>
	private const string _strHandler = "fcUIC_BattleStartMessage_OK";
	private const string _strHandlerCancel = "fcUIC_BattleStartMessage_Cancel";

	const string _MsgBtnOK				= "MsgBtnOK";
	const string _MsgBtnCancel			= "MsgBtnCancel";
	const string _MsgBtnClose			= "MsgBtnClose";
	const string _MissionInfo			= "MissionInfo";
	const string _strDropInfo			= "DropInfo";
	const string _strBuffSelect			= "BuffInfo";
	const string _strHelpInfo			= "InfoBtn"; // 오픈 표시 컨텐츠에 따라 다른 설명. 최초 확인 시에는 T_Focus 팝업을 띄운다.
	const string _strLastClearButton	= "LastClearButton";

	GameObject _goBtnCancel;
	GameObject _goMissionInfo;
	GameObject _goDropInfo;
	GameObject _goBuffSelect;
	GameObject _goWantedInfo;
	GameObject _goBtnClose;
	GameObject _goHelpInfo;
	GameObject _goBtnLastClearInfo;

	const string _AutoSkill_Button		= "AutoSkill_Button";
	const string _Speed2_Button			= "Speed2_Button";
	const string _Speed4_Button			= "Speed4_Button";
	const string _AutoReplayBattle_Button = "AutoReplay_Button";

	const string _PrevDeck				= "PrevDeck";
	const string _NextDeck				= "NextDeck";

	UIToggle _scAutoSkill_Check;
	UIToggle _scSpeed2_Check;
	UIToggle _scSpeed4_Check;
	UIToggle _scAutoReplayBattle_Check;
	UILabel _scDeckPage;

	/// <summary>
	/// Five slots, matched to children DeckInfo1 to DeckInfo5 in Awake and to team entries 0 to 4
	/// in RefreshDeck.
	/// </summary>
	DeckInfo[] _DeckInfoList = new DeckInfo[5];

	int _iMapKey;
	int _iMission;
	/// <summary>
	/// Stays Normal until ShowMessage reads the planet data; _SetBattleButton and the help branch
	/// of Event_Click both read it.
	/// </summary>
	fcE_MISSION_MODE_TYPE _eMissionModeType = fcE_MISSION_MODE_TYPE.Normal;

	DeckType _eDeckType;

	GameObject _goWantedIcon;
	GameObject _goWantedIconInst;

	UISlider _scProgressWantedHP;

	UISlider _scProgressWantedTime;

	UILabel _scWantedHP;
	UILabel _scWantedTime;

	public fcUIM_Mission_History p_scHistoryPanel { get { return _scHistoryPanel; } }

	// 1차 확인 포커스 계열 컴포넌트
	GameObject _goHelpFocus;

	UILabel _scMessage;

	Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> _pOKHandler;
	Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> _pCancelHandler;

	GameObject _goNextDeck;
	GameObject _goPrevDeck;
	/// <summary>
	/// One above the DeckBG sprite depth, so hero icons draw over the deck background; a DeckBG
	/// depth of 3 gives icons depth 4.
	/// </summary>
	int _iBGDepth;
	/// <summary>
	/// Gates the deck paging branch of Event_Click; RefreshDeck sets it from the deck type and
	/// EnableChangeDeck sets it back to true.
	/// </summary>
	bool _bEnableChangeDeck = true;


	fcUIM_Mission_History _scHistoryPanel = null;	// 마지막 클리어 팝업

	/// <summary>
	/// Lookups run in dependency order: the history panel before SetDragPanel, WantedInfo before
	/// its children, and each progress bar before its "progress" label. The toggles are read from
	/// the same objects that get click handling.
	/// </summary>
	void Awake()
	{
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Message", ref _scMessage );
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Mission_History>(this.gameObject, "Popup_LastClear", ref _scHistoryPanel, true );
		_scHistoryPanel.SetDragPanel();

		GameObject goDeck;
		for( int i = 0; i < 5; ++i )
		{
			_DeckInfoList[i] = new DeckInfo();
			goDeck = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "DeckInfo" + (i+1).ToString() );
			_DeckInfoList[i].m_goIcon = fcSingleton<fcUIManager>.Instance.FindChild( goDeck, "Icon" );
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( goDeck, "Level", ref _DeckInfoList[i].m_scLevel );
			// Cleared so slots show no level text before the first RefreshDeck.
			_DeckInfoList[i].m_scLevel.text = string.Empty;
		}

		GameObject goBtn;
		// The OK button is not kept in a field; its label is set here only, while Cancel's label
		// is reset on every ShowMessage.
		goBtn = fcUIEventButtonClick.AddCompoent( gameObject, _MsgBtnOK, true );

		fcSingleton<fcUIManager>.Instance.SetUILabel( goBtn, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_Yes" ) );

		_goBtnCancel = fcUIEventButtonClick.AddCompoent( gameObject, _MsgBtnCancel, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnCancel, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_No" ) );

		_goBtnClose			= fcUIEventButtonClick.AddCompoent( gameObject, _MsgBtnClose, true );

		fcUIEventButtonClick.AddCompoent( gameObject, _AutoSkill_Button, true );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( gameObject, _AutoSkill_Button, ref _scAutoSkill_Check );

		fcUIEventButtonClick.AddCompoent( gameObject, _Speed2_Button, true );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( gameObject, _Speed2_Button, ref _scSpeed2_Check );

		fcUIEventButtonClick.AddCompoent( gameObject, _Speed4_Button, true );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( gameObject, _Speed4_Button, ref _scSpeed4_Check );

		fcUIEventButtonClick.AddCompoent( gameObject, _AutoReplayBattle_Button, true );
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>( gameObject, _AutoReplayBattle_Button, ref _scAutoReplayBattle_Check );

		_goMissionInfo		= fcUIEventButtonClick.AddCompoent( gameObject, _MissionInfo, true );

		_goDropInfo			= fcUIEventButtonClick.AddCompoent( gameObject, _strDropInfo, true );

		_goBuffSelect		= fcUIEventButtonClick.AddCompoent( gameObject, _strBuffSelect, true );

		_goHelpInfo			= fcUIEventButtonClick.AddCompoent( gameObject, _strHelpInfo, true );
		_goBtnLastClearInfo	= fcUIEventButtonClick.AddCompoent( gameObject, _strLastClearButton, true );

		// The focus effect is attached to the help button and hidden at once; ShowMessage turns it
		// on per mode from the contentOpenFocusInfo flags.
		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goHelpFocus, _goHelpInfo, new Vector3(-2.2f, 1.46f, 0f), new Vector3(0.9f, 0.9f, 0.9f), "", 7, 0);
		fcSingleton<fcUIManager>.Instance.SetActive(_goHelpFocus, false); // 포커스 팝업이 있다면 무조건 꺼서 감춘 후 필요할 때만 활성화한다.

		fcSingleton<fcUIManager>.Instance.SetUILabel( this._goBtnLastClearInfo , "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_NormalDungeon_LastClear") );

		_goPrevDeck = fcUIEventButtonClick.AddCompoent( gameObject, _PrevDeck, true );
		_goNextDeck = fcUIEventButtonClick.AddCompoent( gameObject, _NextDeck, true );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( gameObject, "DeckPage", ref _scDeckPage );

		_goWantedInfo				= fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "WantedInfo" );
		_goWantedIcon				= fcSingleton<fcUIManager>.Instance.FindChild( _goWantedInfo, "EnemyIconPosition" );

		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>( _goWantedInfo, "ProgressBar_HP", ref _scProgressWantedHP );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _scProgressWantedHP.gameObject, "progress", ref _scWantedHP );

		fcSingleton<fcUIManager>.Instance.FindComponent<UISlider>( _goWantedInfo, "ProgressBar_Time", ref _scProgressWantedTime );
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( _scProgressWantedTime.gameObject, "progress", ref _scWantedTime );

		_iBGDepth = fcUIManager.GetSpriteDepth( gameObject, "DeckBG" ) + 1;

		// The last-clear popup starts hidden and opens only from its own button.
		if( _scHistoryPanel )
			_scHistoryPanel.Show( false, 0, 0 );
	}

	void Start()
	{
		// Gives the full-screen background an NGUI collider sized to its widget, when that child
		// exists.
		GameObject goCollider = fcSingleton<fcUIManager>.Instance.FindChild( gameObject, "ScreenFullBG" );
		if(goCollider != null)
		{
			NGUITools.AddWidgetCollider(goCollider);
		}
	}

	/// <summary>
	/// Switches the cancel and info buttons together; OK, close and the deck arrows are not
	/// included. ShowMessage calls it with true on every show.
	/// </summary>
	public void EnableButtons( bool bEnable )
	{
		fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnCancel, bEnable );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goMissionInfo, bEnable );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goDropInfo, bEnable );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goBuffSelect, bEnable );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goWantedInfo, bEnable );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goHelpInfo, bEnable );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnLastClearInfo, bEnable );
	}

	public void EnableCloseButtons( bool bEnable )
	{
		fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnClose, bEnable );
	}

	/// <summary>
	/// Only affects cancel, and ShowMessage's EnableButtons(true) turns it back on, so call this
	/// after ShowMessage.
	/// </summary>
	public void DisableCancelButton()
	{
		fcSingleton<fcUIManager>.Instance.EnableButton( _goBtnCancel, false );
	}

	/// <summary>
	/// Auto-skill, 2x and 4x toggles are always shown; auto replay only in Normal and Event modes.
	/// A toggle is synced from user config only when the player qualifies: remaining 4x count above
	/// 0, or level at or above the threshold. Example: count 0, level 10, 2x threshold 15, so the
	/// 2x toggle keeps whatever value it had.
	/// </summary>
	void _SetBattleButton()
	{
		bool bAutoSkill		= false;
		bool bSpeed2x		= false;
		bool bSpeed4x		= false;
		bool bAutoBattleAgain = false;

		bAutoSkill = true;
		if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 
			|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAutoSkillPlayerLevel )
		{
			_scAutoSkill_Check.value = fcSingleton<fcUserConfig>.Instance.m_bAutoBattle;
		}

		bSpeed2x = true;
		if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 
			|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpeed2XPlayerLevel )
		{
			_scSpeed2_Check.value = fcSingleton<fcUserConfig>.Instance.m_bSpeed2X;
		}

		bSpeed4x = true;
		// 4x has no level path; without remaining uses it is forced off, while the saved config
		// flag is left unchanged.
		if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 )
		{
			_scSpeed4_Check.value = fcSingleton<fcUserConfig>.Instance.m_bSpeed4X;
		}
		else
		{
			_scSpeed4_Check.value = false;						// 유저가 4배속 이용권 없는 경우 4배속 체크는 모두 해제시킨다
		}

		// For any other mode bAutoBattleAgain stays false, so the replay toggle is hidden and its
		// value untouched.
		if( _eMissionModeType == fcE_MISSION_MODE_TYPE.Normal || _eMissionModeType == fcE_MISSION_MODE_TYPE.Event )
		{
			bAutoBattleAgain = true;
			if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 )
			{
				_scAutoReplayBattle_Check.value = fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle;
			}
			else
			{
				_scAutoReplayBattle_Check.value = false;
			}
		}

		fcSingleton<fcUIManager>.Instance.SetActive( _scSpeed2_Check.gameObject, bSpeed2x );
		fcSingleton<fcUIManager>.Instance.SetActive( _scSpeed4_Check.gameObject, bSpeed4x );
		fcSingleton<fcUIManager>.Instance.SetActive( _scAutoSkill_Check.gameObject, bAutoSkill );
		fcSingleton<fcUIManager>.Instance.SetActive( _scAutoReplayBattle_Check.gameObject, bAutoBattleAgain );

		// The button table is taken to be the parent of the 2x toggle; repositionNow asks the
		// UITable to lay out its children again after the visibility changes above.
		GameObject goGrid = _scSpeed2_Check.gameObject.transform.parent.gameObject;
		UITable scButtonGrid = goGrid.GetComponent<UITable>();
		if( scButtonGrid != null )
		{
			scButtonGrid.repositionNow = true;
		}
	}

	/// <summary>
	/// Deck type is stored before RefreshDeck reads it, and the mission mode is read after
	/// RefreshDeck but before _SetBattleButton, which depends on it.
	/// </summary>
	public void ShowMessage( string strMsg, DeckType eDeckType, int iMapkey, int iMission, bool bShowMissionInfo,Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> Ok_Hanlder, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> Cancel_Handler = null)
	{
		_iMapKey = iMapkey;
		_iMission = iMission;
		_eDeckType = eDeckType;
		_scMessage.text = strMsg;

		_pOKHandler = Ok_Hanlder;
		_pCancelHandler = Cancel_Handler;

		if (_pOKHandler != null)
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.AddListener(_strHandler, _pOKHandler);
		}

		if (_pCancelHandler != null)
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.AddListener(_strHandlerCancel, _pCancelHandler);
		}

		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, true);

		RefreshDeck();

		// Planet data for the map key supplies the mission mode that drives every button choice
		// below.
		fcDataInfoPlanet pDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>( iMapkey, fcE_DATAINFO_TYPE.Planet );
		_eMissionModeType = pDataInfo.m_eMissionModeType;

		EnableButtons( true );
		EnableCloseButtons( true );

		_SetBattleButton();

		// Every mode-specific button is hidden first and then turned back on per mode. Example:
		// TimeAttack shows buff select and help, and the focus effect follows
		// isFocusTimeAttackExplain; GuildBossRaid shows help but leaves the focus off.
		fcSingleton<fcUIManager>.Instance.SetActive( _goDropInfo, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goBuffSelect, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goMissionInfo, bShowMissionInfo );
		fcSingleton<fcUIManager>.Instance.SetActive( _goWantedInfo, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goHelpInfo, false );
		// The last-clear button appears only in Normal mode.
		fcSingleton<fcUIManager>.Instance.SetActive(_goBtnLastClearInfo , _eMissionModeType == fcE_MISSION_MODE_TYPE.Normal);
		fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, false ); // 도움말 포커스 이펙트가 있다면 무조건 끈다.

		// Reset to "No" because Wanted mode swaps it to the give-up text.
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnCancel, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_No" ) );

		if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Normal || pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Hell || pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Event )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goDropInfo, true );
		}
		if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goBuffSelect, true);
		}
		if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goWantedInfo, true);
			fcSingleton<fcUIManager>.Instance.SetUILabel( _goBtnCancel, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_Giveup" ) );
		}
		if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack
			|| pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid || pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon || pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP )
		{
			fcSingleton<fcUIManager>.Instance.SetActive( _goHelpInfo, true);
			if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack )
			{
				fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttackExplain );
			}
			else if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP )
			{
				fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArenaExplain );
			}
			else if( pDataInfo.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon )
			{
				fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonNormalExplain );
			}
		}

		// Runs for every mode; SetWantedInfo fills the wanted widgets only when wanted info is
		// available.
		SetWantedInfo();
	}

	public void SetWantedInfo()
	{
		// Stops any earlier repeat, so repeated shows don't stack timers; without available wanted
		// info the timer stays stopped.
		CancelInvoke( "UpdateWantedTimeInMessage" );
		fcWantedInfo pWantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo();
		if( pWantedInfo != null && pWantedInfo.Available() )
		{
			// The previous icon instance is destroyed before a new one is made, so icons don't
			// pile up under the anchor.
			if( _goWantedIconInst != null )
				GameObject.Destroy( _goWantedIconInst );

			_goWantedIconInst = fcSingleton<fcUIManager>.Instance.CreateTexture( _goWantedIcon, pWantedInfo.p_WantedDC.m_strIconName + ".png", true, false, false );
			Vector3 vecPos = _goWantedIconInst.transform.localPosition;
			vecPos.z -= 0.5f;
			UIWidget pWidget = _goWantedIconInst.GetComponent<UIWidget>();
			if( pWidget != null )
			{
				pWidget.depth = 4;
			}
			_goWantedIconInst.transform.localPosition = vecPos;

			// HP ratio as a fraction; 750 of 1000 gives 0.75 and the label "75.00%".
			float fProgress = (float)pWantedInfo.m_iCurWantedHP / (float)pWantedInfo.p_iMaxWantedHP;
			_scProgressWantedHP.value = fProgress;
			_scWantedHP.text =  string.Format( "{0:#0.00}%", fProgress * 100f );

			// Remaining seconds over the configured duration; 1800 left of 3600 gives 0.5. This
			// percentage text is replaced by a time string once UpdateWantedTimeInMessage runs,
			// and the slider keeps this value.
			fProgress = (float)( pWantedInfo.m_dtRemainTime - DateTime.Now ).TotalSeconds / (float)fcSingleton<fcDataManager>.Instance.m_OtherData.m_iWantedContiueTime;
			_scProgressWantedTime.value = fProgress;
			_scWantedTime.text =  string.Format("{0:#0.00}%", fProgress * 100f);

			// Repeats every second, with the first call scheduled at no delay.
			InvokeRepeating( "UpdateWantedTimeInMessage", 0f, 1f );
		}
	}

	/// <summary>
	/// Rewrites only the time label. A span of 1 day, 2 h, 3 min and 4 s passes 1, 2, 3, 4 into the
	/// Full_Remain_Time template; with no wanted info the label is left as it was.
	/// </summary>
	void UpdateWantedTimeInMessage()
	{
		fcWantedInfo pWantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo();
		if( pWantedInfo != null )
		{
			TimeSpan pTimeSpan = pWantedInfo.m_dtRemainTime - DateTime.Now;
			_scWantedTime.text = fcSingleton<fcGameText>.Instance.GetTimeString( fcSingleton<fcGameText>.Instance.GetText( "Full_Remain_Time" ), pTimeSpan.Days, pTimeSpan.Hours, pTimeSpan.Minutes, pTimeSpan.Seconds );
		}
	}

	/// <summary>
	/// Chooses the team from _eDeckType, then sets up paging and redraws all five slots.
	/// </summary>
	public void RefreshDeck()
	{
		fcTeam pTeam = null;
		switch( _eDeckType )
		{
		case DeckType.Normal:		pTeam = fcSingleton<fcPlayerInfo>.Instance.m_Team;				break;
		case DeckType.PvP:			pTeam = fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam;			break;
		case DeckType.DarkDungeon:	pTeam = fcSingleton<fcPlayerInfo>.Instance.m_DarkDungeonAttackTeam;	break;
		case DeckType.DarkRaid:		pTeam = fcSingleton<fcPlayerInfo>.Instance.m_DarkRaidTeam;			break;
		default: break;
		}

		_bEnableChangeDeck = DeckType.Normal == _eDeckType;

		fcSingleton<fcUIManager>.Instance.SetActive( _goNextDeck, _bEnableChangeDeck );
		fcSingleton<fcUIManager>.Instance.SetActive( _goPrevDeck, _bEnableChangeDeck );
		fcSingleton<fcUIManager>.Instance.SetActive( _scDeckPage.gameObject, _bEnableChangeDeck );

		if( _bEnableChangeDeck )
		{
			// The page label is 1-based: index 0 of 3 decks shows "1/3".
			_scDeckPage.text = (fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex+1).ToString() + "/" + fcSingleton<fcPlayerInfo>.Instance.p_DeckCount.ToString();
		}

		// An empty character list returns before the slot loop, so icons from an earlier refresh
		// stay in place.
		if( pTeam.m_CharacterObjectList.Length == 0 )
		{
			return;
		}

		// Indexes 0 to 4 directly, so a non-empty character list must hold at least five entries;
		// null entries clear their slot's level text.
		for( int i = 0; i < 5; ++i )
		{
			if( _DeckInfoList[i].m_goInstIcon != null )
			{
				GameObject.Destroy( _DeckInfoList[i].m_goInstIcon );
			}

			if( pTeam.m_CharacterObjectList[i] != null )
			{
				_DeckInfoList[i].m_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture( _DeckInfoList[i].m_goIcon, pTeam.m_CharacterObjectList[i].p_StrIconTexture + ".png", true, false, false );
				_DeckInfoList[i].m_scLevel.text = "Lv" + pTeam.m_CharacterObjectList[i].p_iLevel.ToString();

				// Each new icon takes the depth above the deck background.
				_DeckInfoList[i].m_goInstIcon.GetComponent<UITexture>().depth = _iBGDepth;
			}
			else
			{
				_DeckInfoList[i].m_scLevel.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Hides the panel, resets tutorial camera depth, hides the history popup, closes the
	/// collection preview if it is visible, then removes the callbacks. Nulling them makes a second
	/// Close skip the removal.
	/// </summary>
	public void Close()
	{
		fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false );
		fcSingleton<fcUIManager>.Instance.SetDefaultTutorialCameraDepth();

		if(_scHistoryPanel)
			_scHistoryPanel.Show(false, 0, 0);

		if( fcUIManager.m_Collection != null && fcUIManager.m_Collection.p_scPreview != null && fcUIManager.m_Collection.p_scPreview.gameObject.activeInHierarchy )
		{
			fcUIManager.m_Collection.p_scPreview.Close();
		}

		if (_pOKHandler != null)
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_strHandler, _pOKHandler);
			_pOKHandler = null;
		}

		if (_pCancelHandler != null)
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_strHandlerCancel, _pCancelHandler);
			_pCancelHandler = null;
		}
	}

	/// <summary>
	/// Acts as a press of OK, with the same level check and Close.
	/// </summary>
	public void Run()
	{
		Event_Click( _MsgBtnOK );
	}

	void Event_Click(string strName)
	{
		// Clicks are ignored unless Application.loadedLevel equals 2.
		if( Application.loadedLevel != 2 ) return;

		if(strName == _MsgBtnOK)
		{
			// The broadcast must come before Close, which removes the listener it reaches.
			if (_pOKHandler != null)
			{
				Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast(_strHandler, fcE_MESSAGEBOX_CONFIRM_TYPE.OK);
			}

			Close();
		}
		else if(strName == _MsgBtnCancel)
		{
			// Outside Wanted mode (wanted info hidden) cancel works like Close through recursion.
			// In Wanted mode it opens a confirm box wired to ComfirmWantedCancel, then broadcasts
			// cancel and closes this panel, so the box's answer arrives after the panel is gone.
			if( _goWantedInfo.activeInHierarchy == false )
			{
				Event_Click( _MsgBtnClose );
			}
			else
			{
				string strContent = fcSingleton<fcGameText>.Instance.GetText("Msg_WantedCancel");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strContent, fcE_MESSAGEBOX_TYPE.OKCANCEL,
													new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this.ComfirmWantedCancel));
				if (_pCancelHandler != null)
				{
					Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast(_strHandlerCancel, fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL);
				}
				Close();
			}
		}
		else if(strName == _MsgBtnClose)
		{
			if (_pCancelHandler != null)
			{
				Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.Broadcast(_strHandlerCancel, fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL);
			}
			Close();
		}
		else if(strName == _AutoSkill_Button)
		{
			// Copies the toggle's current value into user config.
			fcSingleton<fcUserConfig>.Instance.m_bAutoBattle = _scAutoSkill_Check.value;
		}
		else if(strName == _Speed2_Button)
		{
			fcSingleton<fcUserConfig>.Instance.m_bSpeed2X = _scSpeed2_Check.value;
			// Turning 2x off also clears 4x, and turning 4x on below forces 2x on, so saved config
			// never holds 4x without 2x.
			if( _scSpeed2_Check.value == false )
			{
				_scSpeed4_Check.value = false;
				fcSingleton<fcUserConfig>.Instance.m_bSpeed4X = false;
			}
		}
		else if(strName == _Speed4_Button)
		{
			// 4x needs remaining uses; otherwise the toggle is cleared and a box opens. With the
			// guest-login flag at 1 it only has OK; otherwise it is OK/Cancel and answered by
			// ConfirmBuySpeed4X.
			if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 )
			{
				fcSingleton<fcUserConfig>.Instance.m_bSpeed4X = _scSpeed4_Check.value;
				if( _scSpeed4_Check.value )
				{
					_scSpeed2_Check.value = true;
					fcSingleton<fcUserConfig>.Instance.m_bSpeed2X = true;
				}
			}
			else
			{
				_scSpeed4_Check.value = false;
				if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_NotUsedSpeed4XGuest"), fcE_MESSAGEBOX_TYPE.OK);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_NotUsedSpeed4XPayment"), fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(ConfirmBuySpeed4X));
				}
			}
		}
		else if(strName == _AutoReplayBattle_Button)
		{
			// Auto replay is gated by the same remaining 4x count and shows the same boxes.
			if(fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 )
			{
				fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle = _scAutoReplayBattle_Check.value;
			}
			else
			{
				_scAutoReplayBattle_Check.value = false;
				if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_NotUsedSpeed4XGuest"), fcE_MESSAGEBOX_TYPE.OK);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_NotUsedSpeed4XPayment"), fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(ConfirmBuySpeed4X));
				}
			}
		}
		else if(strName == _MissionInfo)
		{
			// The info panels hide this object without Close, so the callbacks stay registered and
			// the stored map and mission persist.
			fcUIManager.m_MissionUI.p_MissionInfoPanel.ShowInfo(true, _iMapKey, _iMission);

			fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false );
		}
		else if(strName == _strDropInfo)
		{
			fcUIManager.m_MissionUI.p_MissionDropInfoPanel.ShowInfo(true, _iMapKey, _iMission);

			fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false );
		}
		else if(strName == _strBuffSelect)
		{
			fcUIManager.m_MissionUI.p_SelectTimeAttackBuff.ShowInfo(true);

			fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, false );
		}
		else if(strName == _strHelpInfo)
		{
			// Nothing happens while a tooltip is open. TimeAttack, PVP and Dungeon also clear
			// their first-time focus flag, so later ShowMessage calls keep the focus hidden.
			if( fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow() == false )
			{
				if( _eMissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid )
				{
					string strContent = fcSingleton<fcGameText>.Instance.GetText( "BattleStart_GuildBossRaid_DESC" );
					fcSingleton<fcUIManager>.Instance.ShowToolTipWindow( strContent, fcSingleton<fcGameText>.Instance.GetText( "BattleStart_GuildBossRaid_DESC_TITLE" ) );
				}
				else if( _eMissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid )
				{
					string strContent = fcSingleton<fcGameText>.Instance.GetText( "UI_Label_DarkRaid_Info_Content" );
					fcSingleton<fcUIManager>.Instance.ShowToolTipWindow( strContent, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_DarkRaid_Info_Title" ) );
				}
				else if( _eMissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack)
				{
					fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttackExplain = false;
					fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, false );

					string strContent = fcSingleton<fcGameText>.Instance.GetText( "BattleStart_TimeAttack_DESC" );
					fcSingleton<fcUIManager>.Instance.ShowToolTipWindow( strContent, fcSingleton<fcGameText>.Instance.GetText( "BattleStart_TimeAttack_DESC_TITLE" ) );
				}
				else if( _eMissionModeType == fcE_MISSION_MODE_TYPE.PVP )
				{
					fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArenaExplain = false;
					fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, false );

					string strContent = fcSingleton<fcGameText>.Instance.GetText( "BattleStart_PVP_DESC" );
					fcSingleton<fcUIManager>.Instance.ShowToolTipWindow( strContent, fcSingleton<fcGameText>.Instance.GetText( "BattleStart_PVP_DESC_TITLE" ) );
				}
				else if( _eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon )
				{
					fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonNormalExplain = false;
					fcSingleton<fcUIManager>.Instance.SetActive( _goHelpFocus, false );

					string strContent = fcSingleton<fcGameText>.Instance.GetText( "BattleStart_Dungeon_DESC" );
					fcSingleton<fcUIManager>.Instance.ShowToolTipWindow( strContent, fcSingleton<fcGameText>.Instance.GetText( "BattleStart_Dungeon_DESC_TITLE" ) );
				}
			}
		}
		else if( strName == _strLastClearButton )
		{
			_scHistoryPanel.Show( true, _iMapKey, _iMission );
		}
		else
		{
			// Any other name is treated as deck paging, and only runs while paging is enabled.
			// Both arrows are disabled until EnableChangeDeck runs.
			if( _bEnableChangeDeck == false )
				return;

			fcSingleton<fcUIManager>.Instance.EnableButton( _goNextDeck, false );
			fcSingleton<fcUIManager>.Instance.EnableButton( _goPrevDeck, false );

			int iChangeDeckIndex = fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex;
			if( strName == _PrevDeck )
			{
				// Wraps around: with 3 decks, Prev from index 0 gives -1 and then 2.
				if( --iChangeDeckIndex < 0 )
					iChangeDeckIndex = fcSingleton<fcPlayerInfo>.Instance.p_DeckCount-1;

				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ChangeHeroDeckReq( iChangeDeckIndex, false );
			}
			else if( strName == _NextDeck )
			{
				// Next from index 2 of 3 gives 3, which is above 2 and so wraps to 0.
				if( ++iChangeDeckIndex > fcSingleton<fcPlayerInfo>.Instance.p_DeckCount-1 )
					iChangeDeckIndex = 0;

				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.ChangeHeroDeckReq( iChangeDeckIndex, false );
			}

			// The page label is not updated here; it changes only on a later RefreshDeck.
			Invoke( "EnableChangeDeck", 1f);
		}
	}

	/// <summary>
	/// OK sends the cancel request with the wanted difficulty and continent, then closes; any other
	/// answer reruns the start buttons with the wanted entry.
	/// </summary>
	void ComfirmWantedCancel(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcWantedInfo pWantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo();
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Wanted.CancelWantedReq(pWantedInfo.m_iDifficult, pWantedInfo.m_iContinent);

			Close();
		}
		else
		{
			fcUIManager.m_MissionUI.p_StartButtons.Run( fcUIM_StartMissionButtons.m_WantedInfo, 0 );
		}
	}

	void EnableChangeDeck()
	{
		// If another EnableChangeDeck is still scheduled, this one returns, so only the last
		// scheduled call turns the arrows back on.
		if( IsInvoking( "EnableChangeDeck" ) == true )
			return;

		_bEnableChangeDeck = true;
		fcSingleton<fcUIManager>.Instance.EnableButton( _goNextDeck, true );
		fcSingleton<fcUIManager>.Instance.EnableButton( _goPrevDeck, true );
	}

	/// <summary>
	/// OK calls ChangeScene(1, 5); CANCEL reruns the start buttons with the last selected object
	/// name and stage key; other answers do nothing.
	/// </summary>
	void ConfirmBuySpeed4X(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene( 1, 5 );
		}
		else if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
		{
			fcUIManager.m_MissionUI.p_StartButtons.Run( fcUIManager.m_MissionUI.p_StartButtons.p_LastSelectObjectName, fcUIManager.m_MissionUI.p_StartButtons.p_LastSelectStageKey );
		}
	}
}
