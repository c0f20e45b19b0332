/*
 * Runs the battle HUD: skill buttons, one HP/level gauge per team slot, option toggles,
 * mode-specific panels, a sliding system message and the PVP draw flow. _Awake runs once and
 * registers this object as fcUIManager.m_BattleUI, which other methods here reach back through. It
 * finds ten skill buttons, builds ten gauges from one prefab and wires the toggle buttons. Each
 * _ChangeScene hides every mode panel and shows the one for fcBattleManager's mission mode. It
 * then sets which option buttons are visible and sends the saved speed and auto settings to the
 * server. During the fight, other code calls the public methods to fill and update gauges and
 * skill buttons, and button clicks arrive by object name in Event_Click.
 */
using UnityEngine;
using System;
public class fcUIB_Battle : fcUIScene
{
	// Skill button states, the values of fcGM_Net_BattleUsePlayerSkillAck.fcE_ACK_TYPE that SetState reads (Nak, SkillWait, UseSkill)
	public enum fcE_BATTLE_SKILL_BUTTON_STATE { ClickState = 0, Wait, Running }
	/// <summary>
	/// Indexed by team slot 0..4; _Awake allocates five of each and fills them from the
	/// instantiated gauge prefabs.
	/// </summary>
	fcUIB_Battle_InGameGaugeInfo[] _scPlayerTeamGaugeInfo;
	fcUIB_Battle_InGameGaugeInfo[] _scEnemyTeamGaugeInfo;

	fcUIB_Battle_Skill_Desc _scSkillDesc;
	/// <summary>
	/// Slots 0..4 hold first-line skills and 5..9 hold second-line skills; SetSkillButton fills
	/// each group from its top slot downward.
	/// </summary>
	fcUIB_Battle_SkillButton_New[] _scSkillButtonNew = new fcUIB_Battle_SkillButton_New[10];

	/// <summary>
	/// Two widgets used in turn; _iRunningSkillIndex switches between 0 and 1 after each
	/// non-waiting RunningSkill call.
	/// </summary>
	fcUIB_Battle_RunningSkill[] _scRunningSkill = new fcUIB_Battle_RunningSkill[2];
	int _iRunningSkillIndex = 0;
	
	fcUIB_Battle_Result _scResult;
	fcUIB_Battle_AttackCry _scAttackCry;
	
	fcUIB_Battle_NormalStage _scNormalStage;
	fcUIB_Battle_1000 _sc1000;
	fcUIB_Battle_PVP _scPVP;
	
	fcUIB_Battle_TimeAttack _scTimeAttack;
	fcUIB_Battle_Raid _scRaid;
	fcUIB_Battle_AttackTurn _scTurn;
	fcUIB_Battle_Wanted _scWanted;
	fcUIB_Battle_DarkDungeon _scDarkDungeon;
	
	/// <summary>
	/// These constants are child object names; Event_Click compares the clicked object's name
	/// against them, so a scene object's name and its constant must match.
	/// </summary>
	const string _BackHomeButton = "BackMain";
	GameObject _goBackHome;
	fcUIB_Battle_Menu _scMenu;
			
	const string _AutoSkill_Button = "AutoSkill_Button";
	const string _Speed2_Button = "Speed2_Button";
	const string _Speed4_Button = "Speed4_Button";
	const string _PVPDraw_Button = "Draw_Button";
	const string _CameraToggle_Button = "ToggleButton_Cameraview";
	const string _AutoReplayBattle_Button = "AutoReplay_Button";

	UIToggle _scAutoSkill_Check;
	UIToggle _scSpeed2_Check;
	UIToggle _scSpeed4_Check;
	UIToggle _scCameraToggle_Check;
	UIToggle _scAutoReplayBattle_Check;
	GameObject _goPVPDrawBtn;
	UILabel _scDraw;
	
	GameObject _goSystemMessage;
	UILabel _scSystemMessage;
	UISprite _scSystemMessageBG;
	/// <summary>
	/// True from the moment SetSystemMessage starts the slide-in tween until HideMessage runs;
	/// while true, a new message only replaces the text and does not restart the tween or the hide
	/// timer.
	/// </summary>
	bool _bShow = false;
	
	/// <summary>
	/// Countdown counters that SetSkillButton pre-decrements, so the first first-line button lands
	/// in slot 4 and the first second-line button in slot 9; ResetSkillButton puts them back to 5
	/// and 10.
	/// </summary>
	int _skillUIIndex = 5;
	int _skillSubUIIndex = 10;
	
	UISprite _scAbnormalsprite;

	fcEffectObject _scEffect;

	/// <summary>
	/// Set only when the player confirms a draw in PVPDrawCancel and cleared on every _ChangeScene;
	/// GetResultType reads it to return PVP_Draw.
	/// </summary>
	bool _bPVPDrawReq = false;

	public fcUIB_Battle_SkillButton_New[] p_scSkillButtonNew
	{
		get { return _scSkillButtonNew; }
	}
	public fcUIB_Battle_InGameGaugeInfo[] p_scPlayerTeamGaugeInfo
	{
		get { return _scPlayerTeamGaugeInfo; }
	}
	public fcUIB_Battle_InGameGaugeInfo[] p_scEnemyTeamGaugeInfo
	{
		get { return _scEnemyTeamGaugeInfo; }
	}
	
	public fcUIB_Battle_RunningSkill[] p_scRunningSkill
	{
		get { return _scRunningSkill; }
	}
	/// <summary>
	/// The widget RunningSkill will use next, chosen by the alternating index.
	/// </summary>
	public fcUIB_Battle_RunningSkill p_scCurrentRunningSkill
	{
		get { return _scRunningSkill[_iRunningSkillIndex]; }
	}
	public fcUIB_Battle_Result p_scResult
	{
		get { return _scResult; }
	}
	public fcUIB_Battle_AttackCry p_scAttackCry
	{
		get { return _scAttackCry; }
	}
	public fcUIB_Battle_NormalStage p_scNormalStage
	{
		get { return _scNormalStage; }
	}
	public fcUIB_Battle_1000 p_sc1000
	{
		get { return _sc1000; }
	}
	public fcUIB_Battle_PVP p_scPVP
	{
		get { return _scPVP; }
	}
	public fcUIB_Battle_TimeAttack p_scTimeAttack
	{
		get { return _scTimeAttack; }
	}
	public fcUIB_Battle_Raid p_scRaid
	{
		get { return _scRaid; }
	}
	public fcUIB_Battle_AttackTurn p_scTurn
	{
		get { return _scTurn; }
	}
	
	public fcUIB_Battle_Wanted p_scWanted
	{
		get { return _scWanted; }
	}
	public fcUIB_Battle_DarkDungeon p_scDarkDungeon
	{
		get { return _scDarkDungeon; }
	}
	
	public GameObject p_goBackHome
	{
		get { return _goBackHome; }
	}
	public fcUIB_Battle_Menu p_scMenu
	{
		get { return _scMenu; }
	}
	
	public UISprite p_scAbnormalsprite
	{
		get { return _scAbnormalsprite; }
	}
	
	fcUIB_Battle_Scenario _scScenario;
	public fcUIB_Battle_Scenario p_scScenario
	{
		get { return _scScenario; }
	}
	
	fcUIB_Battle_StageClear _scStageClear;
	public fcUIB_Battle_StageClear p_scStageClear
	{
		get { return _scStageClear; }
	}

	protected override void _Awake()
	{		
		// Registered first so every later call that goes through fcUIManager.m_BattleUI reaches
		// this instance.
		fcUIManager.m_BattleUI = this;
		for(int i = 0; i < 10 ; i++)
		{
			// Object names run from Skill_Button_New_1 to Skill_Button_New_10 and map to array
			// slots 0..9.
			string szKey = "Skill_Button_New_" + (i+1).ToString();
			GameObject go = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, szKey);
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_SkillButton_New>(go, "Skill_Main", ref _scSkillButtonNew[i], false);
			// The parent object is what later code activates and tests with activeInHierarchy, so
			// a button counts as in use only while this object is active.
			_scSkillButtonNew[i].m_goParentObject = go;
		}
		
		_scPlayerTeamGaugeInfo = new fcUIB_Battle_InGameGaugeInfo[5];
		_scEnemyTeamGaugeInfo = new fcUIB_Battle_InGameGaugeInfo[5];
		// The returned object is kept so _SetBattleButton can show or hide the back-home button.
		_goBackHome = fcUIEventButtonClick.AddCompoent(gameObject, _BackHomeButton, true);
		
		fcUIEventButtonClick.AddCompoent(gameObject, _AutoSkill_Button, true);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _AutoSkill_Button, ref _scAutoSkill_Check, false);
		
		fcUIEventButtonClick.AddCompoent(gameObject, _Speed2_Button, true);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _Speed2_Button, ref _scSpeed2_Check, false);
		
		fcUIEventButtonClick.AddCompoent(gameObject, _Speed4_Button, true);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _Speed4_Button, ref _scSpeed4_Check, false);

		fcUIEventButtonClick.AddCompoent(gameObject, _AutoReplayBattle_Button, true);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _AutoReplayBattle_Button, ref _scAutoReplayBattle_Check, false);
		
		_goPVPDrawBtn = fcUIEventButtonClick.AddCompoent(gameObject, _PVPDraw_Button, true);
		// Hidden at start; DrawCheckTime reveals it during a PVP battle once the battle time
		// passes the threshold.
		fcSingleton<fcUIManager>.Instance.SetActive(_goPVPDrawBtn, false);		
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goPVPDrawBtn, "Desc", ref _scDraw, false);
		_scDraw.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_PVP_Draw");
		
		fcUIEventButtonClick.AddCompoent(gameObject, _CameraToggle_Button, true);
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _CameraToggle_Button, ref _scCameraToggle_Check, false);
		// The toggle being checked means the normal camera view; its starting state mirrors the
		// saved view type.
		_scCameraToggle_Check.value = ( fcSingleton<fcUserConfig>.Instance.m_eCameraViewType == fcE_CAMERA_VIEW_TYPE.fcECVT_NORMAL );
		// Shown only when the alternate battle camera exists, because Event_Click switches between
		// m_H_BattleCamera and m_H_BattleCameraEx.
		fcSingleton<fcUIManager>.Instance.SetActive(_scCameraToggle_Check.gameObject, (fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx != null));
		
		GameObject goParent = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "UIB_Battle");
		GameObject goPrefabInGameGaugeInfo = fcSingleton<fcResourceManager>.Instance.LoadPrefab("InGameGaugeInfo");
		Vector3 scale = new Vector3(1.0f, 1.0f, 1.0f);
		// Ten gauges come from one prefab: i 0..4 go to player slots 0..4, and i 5..9 go to enemy
		// slot i % 5; for example, i = 7 lands in enemy slot 2.
		for(int i = 0; i < 10; i++)
		{
			GameObject goInGameGaugeInfo = (GameObject)GameObject.Instantiate(goPrefabInGameGaugeInfo);
			goInGameGaugeInfo.name = goPrefabInGameGaugeInfo.name;
			goInGameGaugeInfo.transform.parent = goParent.transform;
			goInGameGaugeInfo.transform.localScale = scale;
			// Puts each instance on the same layer as this UI object.
			fcSingleton<fcUIManager>.Instance.SetLayer(goInGameGaugeInfo, gameObject.layer);
			
			if(i < 5)
			{
				_scPlayerTeamGaugeInfo[i] = goInGameGaugeInfo.GetComponent<fcUIB_Battle_InGameGaugeInfo>();
				if(_scPlayerTeamGaugeInfo[i] == null)
				{
					fcDebug.LogError("fcUIB_Battle_InGameGaugeInfo not exist!");
					// A missing component logs an error and returns, so none of the lookups below
					// this loop run.
					return;
				}
			}
			else
			{
				int iTeamIndex = i % 5;
				_scEnemyTeamGaugeInfo[iTeamIndex] = goInGameGaugeInfo.GetComponent<fcUIB_Battle_InGameGaugeInfo>();
				if(_scEnemyTeamGaugeInfo[iTeamIndex] == null)
				{
					fcDebug.LogError("fcUIB_Battle_InGameGaugeInfo not exist!");
					return;
				}
			}
		}
				
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_Skill_Desc>(gameObject, "fcUIB_Battle_SkillDesc", ref _scSkillDesc, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_Result>(gameObject, "fcUIB_Battle_Result", ref _scResult, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_AttackCry>(gameObject, "fcUIB_Battle_AttackCry", ref _scAttackCry, false);

		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_NormalStage>(gameObject, "UIB_Battle_Normal", ref _scNormalStage, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_1000>(gameObject, "UIB_Battle_1000", ref _sc1000, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_PVP>(gameObject, "UIB_Battle_PVP", ref _scPVP, false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_TimeAttack>(gameObject, "UIB_Battle_TimeAttack", ref _scTimeAttack, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_Raid>(gameObject, "UIB_Battle_Raid", ref _scRaid, false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_Menu>(gameObject, "fcUIB_Battle_Menu", ref _scMenu, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_AttackTurn>(gameObject, "fcUIB_Battle_AttackTurn", ref _scTurn, false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_RunningSkill>("fcUIB_Battle_RunningSkill1", ref _scRunningSkill[0], false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_RunningSkill>("fcUIB_Battle_RunningSkill2", ref _scRunningSkill[1], false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_Wanted>("UIB_Battle_Wanted", ref _scWanted, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_Scenario>("fcUIB_Battle_Scenario", ref _scScenario, false);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_DarkDungeon>(gameObject, "UIB_Battle_DarkDungeon", ref _scDarkDungeon, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_StageClear>(gameObject, "UI_StageClear", ref _scStageClear, true);
		
		// System Message
		
		_goSystemMessage = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BattleSystemMessage");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goSystemMessage, "Message", ref _scSystemMessage, false);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goSystemMessage, "BG", ref _scSystemMessageBG, false);
		// The message starts empty; SetSystemMessage fills it on first use.
		_scSystemMessage.text = string.Empty;
		
		
		// The condition-icon atlas feeds a single shared sprite exposed through
		// p_scAbnormalsprite; if the prefab or its UIAtlas is missing, the sprite stays null.
		GameObject altasObj = fcSingleton<fcResourceManager>.Instance.LoadPrefab("ConditionIconAtlas");
		if(altasObj == null)
		{
			fcDebug.LogError("Failed Abnormal altas loaded!");
			return;
		}
		
		UIAtlas altas = altasObj.GetComponent<UIAtlas>();
		if(altas == null)
		{
			fcDebug.LogError("Failed Abnormal altas loaded!(Atlas)");
			return;
		}
		
		
		// The sprite is created only if none exists yet, so the atlas is assigned just once.
		if(_scAbnormalsprite == null)
		{
			GameObject obj = new GameObject();
			_scAbnormalsprite = obj.AddComponent<UISprite>();
			_scAbnormalsprite.atlas = altas;
			
		}
		
		
	}
	
	/// <summary>
	/// Works out each option button's visibility from defaults that later rules override, so the
	/// order of the checks matters. The tutorial-completion check comes last and hides every option
	/// button except back-home. For example, in real PVP with tutorials 2 and 6 done and a
	/// non-tutorial map, only auto-skill and back-home stay visible.
	/// </summary>
	void _SetBattleButton()
	{
		bool bShowBackHome = true ;
		bool bShowSpeed2 = false;
		bool bShowSpeed4 = false;
		bool bShowAutoSkill = false;
		bool bShowAutoReplay = false;
		
		if( fcBattleManager.Instance.p_IsTutorialMap == false )
		{
			bShowAutoSkill = true;
			bShowSpeed2 = true;
		}
		
		// 싱글 플레이 튜토리얼 중에는 홈버튼 숨김.
		if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == true )
		{
			bShowBackHome = false;
		}
		
		// 4배속
		bShowSpeed4 = true;
		
		// 싱글 플레이 튜토리얼 중에는 자동 반복전투 숨김
		if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == false )
		{
			// 일반전 스테이지에서 표시
			if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal
				|| fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event)
			{
				bShowAutoReplay = true;
			}			
		}
		
		// 리얼 PVP 인 경우 배속, 자동 반복전투 숨김
		if( fcBattleManager.Instance.p_bRealPVP == true )
		{
			bShowSpeed2 = false;
			bShowSpeed4 = false;
			bShowAutoReplay = false;
		}

		// 6챕터 이상 튜토리얼 완료 확인
		if( !fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(6) ||
			!fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(2) )
		{
			bShowSpeed2 = false;
			bShowSpeed4 = false;
			bShowAutoSkill = false;
			bShowAutoReplay = false;
		}

		fcSingleton<fcUIManager>.Instance.SetActive(_scSpeed2_Check.gameObject, bShowSpeed2);
		fcSingleton<fcUIManager>.Instance.SetActive(_scSpeed4_Check.gameObject, bShowSpeed4);
		fcSingleton<fcUIManager>.Instance.SetActive(_scAutoSkill_Check.gameObject, bShowAutoSkill);
		fcSingleton<fcUIManager>.Instance.SetActive(_scAutoReplayBattle_Check.gameObject, bShowAutoReplay);
		fcSingleton<fcUIManager>.Instance.SetActive(_goBackHome, bShowBackHome);
	}
	
	
	/// <summary>
	/// Resets the HUD for the current mission mode: everything is hidden first, then exactly one
	/// mode panel is enabled by the if/else chain. After that, skill buttons and battle options are
	/// re-initialized.
	/// </summary>
	protected override void _ChangeScene(int iPart)
	{
		_bPVPDrawReq = false;
		
		// Gauges stay hidden until SetChacterInfo or the Update methods show them for live
		// characters.
		for(int i = 0; i < 5; i++)
		{
			_scPlayerTeamGaugeInfo[i].SetShow(false);
			_scEnemyTeamGaugeInfo[i].SetShow(false);
		}
		
		fcSingleton<fcUIManager>.Instance.SetActive(_scNormalStage.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_sc1000.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scPVP.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scTimeAttack.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scRaid.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scWanted.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scDarkDungeon.gameObject, false);
		
		_SetBattleButton();

		
		// The branches are tested in this order, so a mode matched earlier never reaches the
		// p_IsPvpMap test. The raid branch only calls Init without activating _scRaid, and the
		// Wanted branch only activates its panel.
		if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal 
			|| fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scNormalStage.gameObject, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_scAttackCry.gameObject, false);
			
			fcE_MISSION_STAGE_TYPE eStageType = fcBattleManager.Instance.p_eStageType;
			
			// For example, stage name "A" with mission count 3 gives "A - 3"; in Hell mode the
			// count is replaced by the Mission_Name_Hell text.
			string szStageName = fcBattleManager.Instance.p_StageName + " - ";
			if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal )
			{
				szStageName = szStageName + fcBattleManager.Instance.p_iMissionCount.ToString();
			}
			else if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Hell )
			{
				szStageName = szStageName + fcSingleton<fcGameText>.Instance.GetText("Mission_Name_Hell");
			}
			
			_scNormalStage.SetData( fcBattleManager.Instance.m_iCurrnetSector , 
									fcBattleManager.Instance.p_iSectorCount, 
									eStageType, 
									szStageName);
		}
		else if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.TimeAttack )
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scTimeAttack.gameObject, true);
			_scTimeAttack.Init();
		}
		else if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Dungeon)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_sc1000.gameObject, true);
			_sc1000.Init();
		}
		else if(fcBattleManager.Instance.p_IsPvpMap)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scPVP.gameObject, true);

			if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.PVP )
			{
				// Cancelling first keeps repeated scene changes from stacking timers; the check
				// then runs immediately and every second after.
				CancelInvoke("DrawCheckTime");
				InvokeRepeating("DrawCheckTime", 0.0f, 1.0f);
			}
			
			_scPVP.Init();
		}
		else if(fcBattleManager.Instance.p_MissionModeTypeIsRaid)
		{
			_scRaid.Init();
		}
		else if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scWanted.gameObject, true);
		}
		else if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scDarkDungeon.gameObject, true);
			_scDarkDungeon.Init();
		}		
		
		// Hidden after the branch regardless of mode; _scAttackCry is turned off here even when
		// the Normal branch already did so.
		fcSingleton<fcUIManager>.Instance.SetActive(_scAttackCry.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scMenu.gameObject, false);	
		
		// Deactivates all ten skill buttons; the slot counters are reset by ResetSkillButton, not
		// here.
		InitSkill();
		
		// Fisrt Battle Option Init
		InitBattleOption();
		
		// Update CheckBox
		UpdateCheckAutoSkill();
		UpdateCheckSpeedUp();		
		UpdateCheckAutoReplayBattle();
	}
	
	
	/// <summary>
	/// Checks the saved auto and speed settings against what the player may use, and sends the
	/// allowed ones to the server. Auto battle needs a remaining Speed4X count above 0 or the
	/// auto-skill level; otherwise the saved flag is cleared. With a Speed4X count, 4x is preferred
	/// over 2x. For example, a count of 2 with both flags set sends Speed4 only. In the second
	/// branch the count is already 0, so only the level threshold decides there. With neither, both
	/// speed flags are cleared.
	/// </summary>
	public void InitBattleOption()
	{
		// 자동 체크 세팅.
		// 보유 x2배속 카드가 있는 경우
		if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0
			|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAutoSkillPlayerLevel )
		{
			if( fcSingleton<fcUserConfig>.Instance.m_bAutoBattle == true )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoBattleReq(true);
			}
		}
		// 미 보유의 경우 false 세팅 & 레벨 미달 인 경우 false 세팅
		else
		{
			fcSingleton<fcUserConfig>.Instance.m_bAutoBattle = false;
		}
		
		if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0  )
		{
			if( fcSingleton<fcUserConfig>.Instance.m_bSpeed4X == true )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Speed4);
			}
			else if( fcSingleton<fcUserConfig>.Instance.m_bSpeed2X == true )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Speed2);	
			}
		}
		else if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 
				|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpeed2XPlayerLevel )
		{
			if( fcSingleton<fcUserConfig>.Instance.m_bSpeed2X == true )
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Speed2);
			}
		}
		else
		{
			fcSingleton<fcUserConfig>.Instance.m_bSpeed4X = false;
			fcSingleton<fcUserConfig>.Instance.m_bSpeed2X = false;
		}
	}
	
	
	/// <summary>
	/// The null checks cover toggles that were not found in _Awake.
	/// </summary>
	public void UpdateCheckAutoSkill()
	{
		if( null != _scAutoSkill_Check )
		{
			_scAutoSkill_Check.value = fcSingleton<fcUserConfig>.Instance.m_bAutoBattle;
		}
	}
	
	public void UpdateCheckSpeedUp()
	{
		if( null != _scSpeed2_Check )
		{
			_scSpeed2_Check.value = fcSingleton<fcUserConfig>.Instance.m_bSpeed2X;
		}
		
		if( null != _scSpeed4_Check )
		{
			_scSpeed4_Check.value = fcSingleton<fcUserConfig>.Instance.m_bSpeed4X;
		}
	}
	
	public void UpdateCheckAutoReplayBattle()
	{
		if( null != _scAutoReplayBattle_Check )
		{
			_scAutoReplayBattle_Check.value = fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle;
		}
	}
	
	/// <summary>
	/// Tears down battle UI state: closes the menu through the static reference, destroys every
	/// child of the temp UI panel, resets skill buttons, hides the turn display and closes the
	/// result panel. It is called from both _CloseScene and Disable.
	/// </summary>
	public void CloseBattleScene()
	{
		fcUIManager.m_BattleUI.p_scMenu.Close();
		
		foreach(Transform child in fcSingleton<fcUIManager>.Instance.GetTempUIPanel().transform)
		{
			GameObject.Destroy(child.gameObject);
		}
		
		ResetSkillButton();
		
		if( null != p_scTurn ) p_scTurn.SetShow(false);
		if( null != p_scResult ) p_scResult.Close();
		// Runs after the destroy calls above so assets that are no longer referenced can be
		// unloaded.
		Resources.UnloadUnusedAssets();
	}

	protected override void _CloseScene()
	{		
		CloseBattleScene();		
	}
	
	/// <summary>
	/// Restores the slot counters so the next battle's SetSkillButton calls start again at slots 4
	/// and 9; only buttons whose parent is active are reset.
	/// </summary>
	public void ResetSkillButton()
	{
		// Skill UI index 초기화
		_skillUIIndex = 5;
		_skillSubUIIndex = 10;
		for(int i = 0; i < 10; i++)
		{
			if(_scSkillButtonNew[i].m_goParentObject.activeInHierarchy)
				_scSkillButtonNew[i].Reset();
		}
	}

	/// <summary>
	///  bFirst : 1 Line index set
	/// </summary>
	public void SetSkillButton(fcCharacterObject co, fcDataInfoSkill dataSkill, int iIndex, bool bFirst = true)
	{
		int index = 0;
		if(bFirst == true)
		{
			if(co == null)	//co가 null인데 첫번째 스킬 설정은 불가하다.
				return;	
			// Pre-decrement: with the counter at 5, this call uses slot 4 and leaves the counter
			// at 4.
			index = -- _skillUIIndex;			
		}
		else
		{
			int skillIndex = 5;
			if(GetSkillButtonUI(iIndex - skillIndex) == null)
				return;
			index = -- _skillSubUIIndex;	
			
			if(co == null)
				return;	
		}
			
		fcSingleton<fcUIManager>.Instance.SetActive(_scSkillButtonNew[index].m_goParentObject, true);
		_scSkillButtonNew[index].m_iSkillIndex = iIndex;
		_scSkillButtonNew[index].SetData(co, dataSkill);
		// Stores the slot on the button so the button knows its own position.
		_scSkillButtonNew[index].m_iUIIndex = index;
	}
	
	/// <summary>
	/// Returns the first active button showing this skill index; inactive buttons are skipped, so
	/// indices left over on them never match.
	/// </summary>
	public GameObject GetSkillButtonUI(int iUseSkillIndex)
	{
		for(int i=0; i<10; ++i)
		{
			if(_scSkillButtonNew[i].m_goParentObject.activeInHierarchy && _scSkillButtonNew[i].m_iSkillIndex == iUseSkillIndex)
				return _scSkillButtonNew[i].gameObject;
		}
		
		return null;
	}
	
	public int GetSkillUIIndex(int iUseSkillIndex)
	{
		for(int i=0; i<10; ++i)
		{
			if(_scSkillButtonNew[i].m_goParentObject.activeInHierarchy && _scSkillButtonNew[i].m_iSkillIndex == iUseSkillIndex)
				return i;
		}
		// -1 means no active button shows that skill.
		return -1;
	}
			
	/// <summary>
	/// State 0 is ClickState in fcE_BATTLE_SKILL_BUTTON_STATE. If the current running-skill widget
	/// is showing this skill, it is first switched to waiting with an empty icon. Every active
	/// matching button is then updated, not just the first.
	/// </summary>
	public void SetSkillButtonState(int iIndex, int iState)
	{
		// ai 스킬 중계 중 현재 가 사용할 스킬은 unavailable 시키면 안된다.
		if(iState == 0 && _scRunningSkill[_iRunningSkillIndex] != null && _scRunningSkill[_iRunningSkillIndex].m_iSkillIndex == iIndex)
			_scRunningSkill[_iRunningSkillIndex].WaitRunSkill("");
		for(int i=0; i<10; ++i)
		{
			if(_scSkillButtonNew[i].m_goParentObject.activeInHierarchy && _scSkillButtonNew[i].m_iSkillIndex == iIndex)
				_scSkillButtonNew[i].SetState(iState);
		}
	}
	
	public void ShowSkillButtonTouchEffect(int iUseSkillIndex)
	{
		for(int i=0; i<10; ++i)
		{
			if(_scSkillButtonNew[i].m_goParentObject.activeInHierarchy && _scSkillButtonNew[i].m_iSkillIndex == iUseSkillIndex)
			{
				_scSkillButtonNew[i].ShowTouchEffect();
				break;
			}
		}
	}
	
	/// <summary>
	/// objectlist must hold at least five entries, one per slot. The team id is compared with the
	/// player's team id to pick which gauge row gets the data. In Wanted mode with an available
	/// wanted entry, each non-null enemy is also sent to the Wanted panel and its own gauge hidden.
	/// Each such enemy overwrites the panel's data, so the last non-null one wins.
	/// </summary>
	public void SetChacterInfo(fcCharacterObject[] objectlist, int iTeam)
	{
		for(int i = 0; i < 5; i++)
		{
			if(iTeam == fcSingleton<fcPlayerInfo>.Instance.m_iTeamID)
			{
				_scPlayerTeamGaugeInfo[i].SetData(objectlist[i], true);
			}
			else
			{
				_scEnemyTeamGaugeInfo[i].SetData(objectlist[i], false);
				
				if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted) // 지명수배
				{
					fcWantedInfo wantedInfo = fcBattleManager.Instance.GetCurrentWantedInfo();
					if(wantedInfo.Available() && objectlist[i] != null)
					{
						p_scWanted.SetData(objectlist[i]);
						_scEnemyTeamGaugeInfo[i].SetShow(false);
					}
				}				
			}
		}		
	}
	
	/// <summary>
	/// Same side choice as SetChacterInfo, for one slot; iIndex must be in 0..4.
	/// </summary>
	public void SetChacterInfoIndex(fcCharacterObject co, int iTeam, int iIndex)
	{
		if(iTeam == fcSingleton<fcPlayerInfo>.Instance.m_iTeamID)
		{
			_scPlayerTeamGaugeInfo[iIndex].SetData(co, true);
		}
		else
		{
			_scEnemyTeamGaugeInfo[iIndex].SetData(co, false);			
		}
	}
	
	/// <summary>
	/// bEnemyOnly leaves player gauges as they are; the turn display follows bShow in both cases.
	/// </summary>
	public void ShowCharacterGaugeInfo(bool bShow, bool bEnemyOnly = false)
	{
		for(int i = 0; i < 5; i++)
		{
			if( bEnemyOnly==false )
				_scPlayerTeamGaugeInfo[i].SetShow(bShow);
				
			_scEnemyTeamGaugeInfo[i].SetShow(bShow);
		}
		_scTurn.SetShow(bShow);
	}
			
	/// <summary>
	/// The character picks its gauge by p_bPlayerTeam and p_iTeamIndex. A live character's gauge is
	/// shown if hidden and then refreshed; a dead character's gauge is hidden. For the player team,
	/// HP is also refreshed on the first-line skill buttons in slots 0..4.
	/// </summary>
	public void UpdateHpGauge(fcCharacterObject characterObject)
	{
		fcUIB_Battle_InGameGaugeInfo gaugeInfo = null;
		
		if(characterObject.p_bPlayerTeam)
		{
			gaugeInfo = _scPlayerTeamGaugeInfo[characterObject.p_iTeamIndex];
			for(int i=0; i<5; ++i)//응급처치
				_scSkillButtonNew[i].SetHP();
		}
		else
		{
			gaugeInfo = _scEnemyTeamGaugeInfo[characterObject.p_iTeamIndex];
			if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Wanted) // 지명수배
			{
				fcWantedInfo wantedInfo = fcBattleManager.Instance.GetCurrentWantedInfo();
				if(wantedInfo.Available())
				{
					p_scWanted.UpdateHP();
				}
			}		
		}
		
		// 네임드 보스인 경우 정보 변경. :: 현재는 다크 레이드에만 사용
		if(null != fcUIManager.m_BattleUI)
		{
			if(fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid && fcBattleManager.Instance.m_iDarkRaidBattleID == characterObject.p_iBattleUid)
			{
				// The cast to float comes before the division, so it is not an integer division;
				// for example, HP 25000 against a max of 100000 gives 0.25.
				fcUIManager.m_BattleUI.p_scRaid.SetData((float)characterObject.p_iHP / fcBattleManager.Instance.m_ulDarkRaidBossMaxHP);
			}
		}
		
		if(characterObject.p_bLive)
		{
			if(!gaugeInfo.p_bShow)
				gaugeInfo.SetShow(true);
			
			gaugeInfo.UpdateHP();			
		}
		else
			gaugeInfo.SetShow(false);
	}
	
	/// <summary>
	/// Same side and slot choice as UpdateHpGauge, but this method tests activeInHierarchy instead
	/// of p_bShow before showing the gauge.
	/// </summary>
	public void UpdateLevel(fcCharacterObject characterObject)
	{
		fcUIB_Battle_InGameGaugeInfo gaugeInfo = null;
		
		if(characterObject.p_bPlayerTeam)
			gaugeInfo = _scPlayerTeamGaugeInfo[characterObject.p_iTeamIndex];
		else
			gaugeInfo = _scEnemyTeamGaugeInfo[characterObject.p_iTeamIndex];
				
		if(characterObject.p_bLive)
		{
			if(!gaugeInfo.gameObject.activeInHierarchy)
				gaugeInfo.SetShow(true);
			
			gaugeInfo.UpdateLevel();		
		}
		else
			gaugeInfo.SetShow(false);
	}
	
	/// <summary>
	/// A zero amount shows nothing; otherwise each call instantiates one new damage prefab. The
	/// prefab is spawned at (10000, 10000), then parented under this object and handed the
	/// character, amount and type.
	/// </summary>
	public void DisplayDamage(fcCharacterObject characterObject, int iDamage, fcDAMAGE_TYPE eDamageType)
	{
		if(iDamage == 0)
			return;
		
		GameObject goPrefabDisplay = fcSingleton<fcResourceManager>.Instance.LoadPrefab("DamageDisplay");
		
		GameObject goDisplay = (GameObject)GameObject.Instantiate(goPrefabDisplay, new Vector3(10000f, 10000f, 0f), Quaternion.identity);
		goDisplay.name = goPrefabDisplay.name;
		goDisplay.transform.parent = gameObject.transform;
		goDisplay.transform.localScale = new Vector3(1f, 1f, 1f);
		
		fcUIB_Battle_DamageDisplay fcDisplay = goDisplay.GetComponent<fcUIB_Battle_DamageDisplay>();
		fcDisplay.SetDamage(characterObject, iDamage, eDamageType);
	}
		
	/// <summary>
	/// Searches only the first-line slots 0..4 and updates the first button bound to this
	/// character.
	/// </summary>
	public void UpdateHeroExp(fcCharacterObject characterObject)
	{
		for(int i = 0; i < 5; ++i)
		{
			if(_scSkillButtonNew[i] != null && _scSkillButtonNew[i].p_co == characterObject)
			{
				_scSkillButtonNew[i].UpdateExp();
				break;
			}	
		}
	}
	
	/// <summary>
	/// The character's gauge is always updated. The raid panel is also updated when the character
	/// is the boss for the current mode: Raid, GuildBossRaid or DarkRaid, each compared against its
	/// own boss key.
	/// </summary>
	public void UpdateAbnormal(fcCharacterObject characterObject)
	{
		fcUIB_Battle_InGameGaugeInfo gaugeInfo = null;
		
		if(characterObject.p_bPlayerTeam)
			gaugeInfo = _scPlayerTeamGaugeInfo[characterObject.p_iTeamIndex];
		else
			gaugeInfo = _scEnemyTeamGaugeInfo[characterObject.p_iTeamIndex];

		gaugeInfo.UpdateAbnormal();
							
		if((fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Raid && fcBattleManager.Instance.p_iRaidBossKey == characterObject.p_iCharacterKey)
			|| (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.GuildBossRaid && fcBattleManager.Instance.m_GuildRaidBossKey == characterObject.p_iCharacterKey)
			|| (fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.DarkRaid && fcBattleManager.Instance.m_usDarkRaidBossKey == characterObject.p_iCharacterKey))
		{
			_scRaid.UpdateAbnormal(characterObject);
		}
				
	}
	
	public void SetSkillDesc(string strName, string strDesc, bool bShow)
	{
		_scSkillDesc.SetText(strName, strDesc, bShow);	
	}
	
	/// <summary>
	/// Writes the skill index into the current slot first. Without bWait, the slot runs its icon
	/// and the index advances. With bWait, the slot only waits, and the index stays so a later Run
	/// reuses the same widget.
	/// </summary>
	public void RunningSkill(string strSkillIcon, int iSkillIndex, bool bWait = false)
	{
		_scRunningSkill[_iRunningSkillIndex].m_iSkillIndex = iSkillIndex;
		
		if(_scRunningSkill[_iRunningSkillIndex] == null)
			fcSingleton<fcUIManager>.Instance.FindComponent<fcUIB_Battle_RunningSkill>("fcUIB_Battle_RunningSkill", ref _scRunningSkill[_iRunningSkillIndex], false);
		
		if(!bWait){
			_scRunningSkill[_iRunningSkillIndex].Run(strSkillIcon);
			// Post-increment comparison: from 0 the index becomes 1; from 1 the test passes and
			// the index wraps back to 0.
			if(_iRunningSkillIndex++ == 1){
				_iRunningSkillIndex = 0;
			}
		}
		else			
			_scRunningSkill[_iRunningSkillIndex].WaitRunSkill(strSkillIcon);
	}
	
	/// <summary>
	/// Reports the skill index on the slot the next Run will use; right after a Run, that is the
	/// other widget.
	/// </summary>
	public int GetRunningSkillIndex()
	{
		return _scRunningSkill[_iRunningSkillIndex].m_iSkillIndex;
	}
	
	/// <summary>
	/// Adds localPosition for this object and every ancestor into vPos, recursing until the root.
	/// Rotation and scale are ignored, so the sum matches the true world position only when all
	/// ancestors are unrotated and unscaled. The caller must initialize vPos, because the method
	/// only adds to it.
	/// </summary>
	public void GetWorldPosition(GameObject go, ref Vector3 vPos)
	{
		vPos = vPos + go.transform.localPosition;
		if ( go.transform.parent == null )
			return;
		
		GetWorldPosition(go.transform.parent.gameObject, ref vPos);
	}
	
	public void SetAttackCry(fcCharacterObject co, string strCry)
	{
		// The cry is anchored to the character's gauge; a character with no gauge yields a null
		// transform.
		Transform infoPos = GetGaugeInfoPos(co);
		
		p_scAttackCry.SetData(strCry, infoPos);
	}
	
	/// <summary>
	/// For each slot i, the player gauge is checked before the enemy gauge, and the first match
	/// ends the search.
	/// </summary>
	Transform GetGaugeInfoPos(fcCharacterObject co)
	{
		Transform parent = null;
		for(int i = 0; i < 5; i++)
		{
			if(_scPlayerTeamGaugeInfo[i].p_co == co)
			{
				parent = _scPlayerTeamGaugeInfo[i].gameObject.transform;
				break;
			}
			
			if(_scEnemyTeamGaugeInfo[i].p_co == co)
			{
				parent = _scEnemyTeamGaugeInfo[i].gameObject.transform;
				break;
			}
		}
		
		return parent;
	}
		
	public void ClickCharacter(GameObject go)
	{
	}
	
	/// <summary>
	/// Maps the current mission mode to a result screen type. During the single-play tutorial, the
	/// mode comes from the tutorial battle manager. With bStart, each mode maps to its start type;
	/// modes not listed keep Mission_Start. Otherwise bReward and bGameOver choose between end
	/// variants: a Normal mode with no game over gives Mission_Victory without a reward and
	/// Mission_Win with one.
	/// </summary>
	public fcE_RESULT_TYPE GetResultType(bool bStart, bool bReward = false, bool bGameOver = false)
	{
		fcE_RESULT_TYPE eResultType = fcE_RESULT_TYPE.Mission_Start;
		
		if( bStart == true )
		{
			fcE_MISSION_MODE_TYPE eModeType = fcE_MISSION_MODE_TYPE.Normal;
			
			// 싱글 플레이 튜토리얼 중인 경우
			if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == true )
			{
				eModeType = fcTutorialBattleManager.Instance.p_MissionModeType;
			}
			else
			{
				eModeType = fcBattleManager.Instance.p_MissionModeType;
			}
			
			switch( eModeType )
			{
				case fcE_MISSION_MODE_TYPE.Normal:	// 일방전 시작
				case fcE_MISSION_MODE_TYPE.Hell:	// 일방전 시작
				case fcE_MISSION_MODE_TYPE.Event:
				case fcE_MISSION_MODE_TYPE.Wanted: 
					eResultType = fcE_RESULT_TYPE.Mission_Start;
					break;
				case fcE_MISSION_MODE_TYPE.PVP:	// PVP 시작
				case fcE_MISSION_MODE_TYPE.RealPVP:
					eResultType = fcE_RESULT_TYPE.PVP_Start;
					break;
				case fcE_MISSION_MODE_TYPE.Raid:	// Raid 시작
					eResultType = fcE_RESULT_TYPE.Raid_Start;
					break;
				case fcE_MISSION_MODE_TYPE.Dungeon:	// Dungeon 시작
					eResultType = fcE_RESULT_TYPE.Dungeon_Start;
					break;
				case fcE_MISSION_MODE_TYPE.TimeAttack:	// TimeAttack 시자락
					eResultType = fcE_RESULT_TYPE.TimeAttack_Start;
					break;
				case fcE_MISSION_MODE_TYPE.GuildBossRaid:	// 길드 보스(길드레이드) 시작
					eResultType = fcE_RESULT_TYPE.GuildRaid_Start;
					break;
				case fcE_MISSION_MODE_TYPE.DarkDungeon: 		// dark dungeon 시작
					eResultType = fcE_RESULT_TYPE.DarkDungeon_Start;
					break;
				case fcE_MISSION_MODE_TYPE.DarkRaid: 		// dark raid 시작
					eResultType = fcE_RESULT_TYPE.DarkRaid_Start;
					break;
			}
		}
		else
		{
			fcE_MISSION_MODE_TYPE eModeType = fcE_MISSION_MODE_TYPE.Normal;

			// 싱글 플레이 튜토리얼 중인 경우
			if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == true )
			{
				eModeType = fcTutorialBattleManager.Instance.p_MissionModeType;
			}
			else
			{
				eModeType = fcBattleManager.Instance.p_MissionModeType;
			}

			switch( eModeType )
			{
				case fcE_MISSION_MODE_TYPE.Normal:	// 일반전 종료 or 클리어
				case fcE_MISSION_MODE_TYPE.Hell:	// 일반전 종료 or 클리어
				case fcE_MISSION_MODE_TYPE.Event:
				case fcE_MISSION_MODE_TYPE.Wanted:
					if( bGameOver == false )
					{
						eResultType = bReward==false? fcE_RESULT_TYPE.Mission_Victory : fcE_RESULT_TYPE.Mission_Win;
					}
					else
					{
						eResultType = fcE_RESULT_TYPE.Mission_GameOver;
					}
					break;
				// Checked in order: the tutorial comes first, then a season end whose end time has
				// already passed, then a confirmed draw, and finally win or lose by bReward.
				case fcE_MISSION_MODE_TYPE.PVP:	// PVP 종료 or 승패 보상 화면
					// 튜토리얼 진행 중이면
					if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() )
					{
						eResultType = bReward == false ? fcE_RESULT_TYPE.PVP_Win : fcE_RESULT_TYPE.PVP_Lose;
					}
					else if( fcBattleManager.Instance.m_dtPVPEndTime < DateTime.Now )
						eResultType = bReward == false ? fcE_RESULT_TYPE.PVP_SeasonEnd_Win : fcE_RESULT_TYPE.PVP_SeasonEnd_Lose;
					else if( _bPVPDrawReq == true )
						eResultType = fcE_RESULT_TYPE.PVP_Draw;
					else
						eResultType = bReward==false? fcE_RESULT_TYPE.PVP_Win : fcE_RESULT_TYPE.PVP_Lose;
					break;
				case fcE_MISSION_MODE_TYPE.RealPVP:	// PVP 종료 or 승패 보상 화면
					if( _bPVPDrawReq == true )
						eResultType = fcE_RESULT_TYPE.PVP_Draw;
					else
						eResultType = bReward==false? fcE_RESULT_TYPE.PVP_Win : fcE_RESULT_TYPE.PVP_Lose;
					break;
				case fcE_MISSION_MODE_TYPE.Raid:	// Raid 종료 or 보상 화면
					eResultType = fcE_RESULT_TYPE.Raid_End;
					break;
				case fcE_MISSION_MODE_TYPE.Dungeon:	// Dungeon 종료 or 보상 화면
					eResultType = bReward==false? fcE_RESULT_TYPE.Dungeon_Success : fcE_RESULT_TYPE.Dungeon_Failed;
					break;
				case fcE_MISSION_MODE_TYPE.TimeAttack:	// TimeAttack종료
					eResultType = fcE_RESULT_TYPE.TimeAttack_End;
					break;
				case fcE_MISSION_MODE_TYPE.GuildBossRaid: 
					// A game over in GuildBossRaid always gives GuildRaid_End, whatever bReward
					// is.
					if( bGameOver == false )
					{
						eResultType = bReward==false? fcE_RESULT_TYPE.GuildRaid_Victory : fcE_RESULT_TYPE.GuildRaid_End;
					}
					else
					{
						eResultType = fcE_RESULT_TYPE.GuildRaid_End;
					}
					break;
				case fcE_MISSION_MODE_TYPE.DarkDungeon:	// dark dungeon 클리어
					if( !bReward )
					{
						eResultType = fcE_RESULT_TYPE.DarkDungeon_Success;
					}
					else
					{
						// With bReward, the player's dark-dungeon season-end flag decides between
						// SeasonEnd and Failed.
						if( fcSingleton<fcPlayerInfo>.Instance.p_bDarkDungeonSeasonEnd )
							eResultType = fcE_RESULT_TYPE.DarkDungeon_SeasonEnd;
						else
							eResultType = fcE_RESULT_TYPE.DarkDungeon_Failed;
					}
					break;
				case fcE_MISSION_MODE_TYPE.DarkRaid:// dark raid 클리어 or 보상 화면
					eResultType = fcE_RESULT_TYPE.DarkRaid_End;
					break;
			}		
		}
		
		return eResultType;
	}
	
	//-------------------------------------------------------------------------
	// 스킬 버튼 활성/비활성
	public void InitSkill()
	{
		// Deactivates the parent objects of all ten buttons, so none of them matches a skill
		// search until SetSkillButton activates it again.
		for(int i = 0; i < 10; i++)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scSkillButtonNew[i].m_goParentObject, false);
		}
	}
		
	/// <summary>
	/// Fills the {PlayerLevel} placeholder with the required level: the auto-skill level when
	/// bAutoSkill is true, otherwise the 2x-speed level.
	/// </summary>
	void _ShowBattleOptionDesc(bool bAutoSkill)
	{
		string szMsg = string.Empty;
		
		if( bAutoSkill == true )
		{
			szMsg = fcSingleton<fcGameText>.Instance.GetText("USE_PLAYER_BATTLE_OPTION_AUTO");
			szMsg = szMsg.Replace("{PlayerLevel}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAutoSkillPlayerLevel.ToString());
		}
		else
		{
			szMsg = fcSingleton<fcGameText>.Instance.GetText("USE_PLAYER_BATTLE_OPTION_SPEED2X");
			szMsg = szMsg.Replace("{PlayerLevel}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpeed2XPlayerLevel.ToString());
		}
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(szMsg, fcE_MESSAGEBOX_TYPE.OK);
	}
	
	/// <summary>
	/// Dispatches a click by comparing the clicked object's name with the button constants. For
	/// back-home, the menu opens unless the battle status is GameClear or GameOver.
	/// </summary>
	void Event_Click(string strName)
	{
		if(strName == _BackHomeButton)
		{
			fcE_BATTLE_STATUS eStatus = fcE_BATTLE_STATUS.NONE;

			if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == true)
			{
				eStatus = fcTutorialBattleManager.Instance.p_eBattleStatus;
			}
			else
			{
				eStatus = fcBattleManager.Instance.p_eBattleStatus;
			}
			
			// 전투가 끝나면 뒤로가기 없앰
			if( eStatus != fcE_BATTLE_STATUS.GameClear && eStatus != fcE_BATTLE_STATUS.GameOver )
			{
				_scMenu.Run();
			}
		}
		else if( strName == _AutoSkill_Button  )
		{
			// 보유 x2배속 카드가 있는 경우
			if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0
				|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAutoSkillPlayerLevel )
			{
				// Auto battle flips the saved flag rather than reading the toggle, then sends the
				// new value; an ineligible player gets the toggle unchecked and the level message.
				fcSingleton<fcUserConfig>.Instance.m_bAutoBattle = !fcSingleton<fcUserConfig>.Instance.m_bAutoBattle;
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_AutoBattleReq(fcSingleton<fcUserConfig>.Instance.m_bAutoBattle);
			}
			// 미 보유의 경우 자동 체크 안함
			else
			{
				_scAutoSkill_Check.value = false;
				_ShowBattleOptionDesc(true);
			}
		}
		else if( strName == _Speed2_Button )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0
				|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpeed2XPlayerLevel )
			{
				// Speed2 checked with Speed4 checked and a remaining Speed4X count gives Speed4.
				// Speed2 checked alone gives Speed2. Speed2 unchecked gives Speed1, even if the
				// Speed4 toggle is checked.
				fcE_BATTLE_SPEED_TYPE eType = fcE_BATTLE_SPEED_TYPE.Speed1;
				
				if( _scSpeed2_Check.value == true )
				{
					// 4배속 우선
					if( _scSpeed4_Check.value == true && fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0)
					{
						eType = fcE_BATTLE_SPEED_TYPE.Speed4;
					}
					else if( _scSpeed2_Check.value == true )
					{
						eType = fcE_BATTLE_SPEED_TYPE.Speed2;
					}
				}
				
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(eType);
			}
			else
			{
				_scSpeed2_Check.value = false;
				_ShowBattleOptionDesc(false);
			}
		}
		else if( strName == _Speed4_Button )
		{
			if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 )
			{
				// Speed4 needs a remaining Speed4X count. When Speed4 is unchecked, the request
				// falls back to Speed2 if that toggle is checked, and otherwise to Speed1.
				fcE_BATTLE_SPEED_TYPE eType = fcE_BATTLE_SPEED_TYPE.Speed1;
				
				if( _scSpeed4_Check.value == true )
				{
					eType = fcE_BATTLE_SPEED_TYPE.Speed4;
				}
				else if( _scSpeed2_Check.value == true )
				{
					if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0
						|| fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpeed2XPlayerLevel )
					{
						eType = fcE_BATTLE_SPEED_TYPE.Speed2;
					}
				}
				
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(eType);
			}
			else
			{
				_scSpeed4_Check.value = false;
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_NotUsedSpeed4X"), fcE_MESSAGEBOX_TYPE.OK);
			}
		}
		else if( strName == _AutoReplayBattle_Button )
		{
			// 싱글 플레이 튜토리얼 중에는 자동 반복전투 숨김
			if( fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial() == false )
			{
				// Auto replay is only stored for Normal and Event modes outside the tutorial and
				// needs a remaining Speed4X count; in any other mode, the click leaves the config
				// unchanged.
				if( fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Normal
					|| fcBattleManager.Instance.p_MissionModeType == fcE_MISSION_MODE_TYPE.Event)
				{
					if( fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X > 0 )
					{
						fcSingleton<fcUserConfig>.Instance.m_bAutoAgainBattle = _scAutoReplayBattle_Check.value;
					}
					else
					{
						_scAutoReplayBattle_Check.value = false;
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_NotUsedSpeed4X"), fcE_MESSAGEBOX_TYPE.OK);
					}
				}
			}
		}
		else if( strName == _PVPDraw_Button )
		{
			if(fcBattleManager.Instance.p_bRealPVP == false )
			{
				// A non-real PVP battle is paused with a Stop time-scale request while the
				// confirmation box is open; PVPDrawCancel handles the answer.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_BattleTimeScaleReq(fcE_BATTLE_SPEED_TYPE.Stop);
			}
			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Draw_PVP"), fcE_MESSAGEBOX_TYPE.OKCANCEL, PVPDrawCancel);
		}
		else if( strName == _CameraToggle_Button )
		{
			// The toggle value picks which of the two battle cameras is active and saves the
			// matching view type.
			if( _scCameraToggle_Check.value == true )
			{
				fcSingleton<fcUserConfig>.Instance.m_eCameraViewType = fcE_CAMERA_VIEW_TYPE.fcECVT_NORMAL;
				fcSingleton<fcUIManager>.Instance.m_H_BattleCamera.SetActive(true);
				fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx.SetActive(false);
			}
			else
			{
				fcSingleton<fcUserConfig>.Instance.m_eCameraViewType = fcE_CAMERA_VIEW_TYPE.fcECVT_FRONT;
				fcSingleton<fcUIManager>.Instance.m_H_BattleCamera.SetActive(false);
				fcSingleton<fcUIManager>.Instance.m_H_BattleCameraEx.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Does nothing in real PVP. Otherwise, the menu opens when forced or while the status is Move,
	/// Reward or Run, and only if it is not already showing.
	/// </summary>
	public void ShowMenu( bool bMustShow = false )
	{
		// 리얼 PvP 경우 메뉴 비활성화
		if( fcBattleManager.Instance.p_bRealPVP == false )
		{
			if( bMustShow == true
				|| fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.Move
				|| fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.Reward
				|| fcBattleManager.Instance.p_eBattleStatus == fcE_BATTLE_STATUS.Run )
			{
				if( null != _scMenu && _scMenu.IsShow() == false )
				{
					_scMenu.Run();
				}
			}
		}
	}
	
	
	//------------------------------------------------------------
	// Battle System Message
	public void SetSystemMessage(string strMsg, bool bAISkill = false)
	{
		// AI Msg
		if( strMsg.Length == 0 )
			return;
			
		_scSystemMessage.text = strMsg;
		
		// NGUI sizes the added collider to the label, which gives a measure of the text.
		NGUITools.AddWidgetCollider(_scSystemMessage.gameObject);
		
		BoxCollider boxCollider = _scSystemMessage.gameObject.GetComponent<BoxCollider>();
		
		UIWidget backWidget = _scSystemMessageBG.GetComponent<UIWidget>();
		if(backWidget != null)
		{
			// The background is sized to the collider times the label's local scale; for example,
			// a 200x30 collider at scale 1 gives a 200x30 background.
			backWidget.width = (int)(boxCollider.size.x * _scSystemMessage.gameObject.transform.localScale.x);
			backWidget.height = (int)(boxCollider.size.y * _scSystemMessage.gameObject.transform.localScale.y);
		}
		
		if( bAISkill == true )
			_scSystemMessage.color = Color.yellow;
		else
			_scSystemMessage.color = Color.green;

		// While a message is showing, only the text, size and color above change; the slide and
		// the hide timer are not restarted.
		if(_bShow)
			return;
		
		_scSystemMessage.pivot = UIWidget.Pivot.Right;
		_scSystemMessageBG.pivot = UIWidget.Pivot.Right;
		_bShow = true;
		
		TweenPosition tween = _goSystemMessage.GetComponent<TweenPosition>();
		// The tween is created on first use and then reused; its from and to positions are read
		// from the two marker objects only at that moment.
		if(tween == null)
		{
			tween = _goSystemMessage.AddComponent<TweenPosition>();
			tween.method = UITweener.Method.BounceIn;
			tween.style = UITweener.Style.Once;
			tween.duration = 0.5f;
			
			GameObject objShow = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BattleSystemMessagePos_Show");
			GameObject objHide = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "BattleSystemMessagePos_Hide");
			
			tween.from = objHide.transform.localPosition;
			tween.to = objShow.transform.localPosition;
		}
		
		_scSystemMessage.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		_scSystemMessageBG.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
	
		tween.ResetToBeginning();
		tween.Play(true);
		
		// Only one hide is scheduled per slide-in, because a message that arrives while showing
		// returns early above.
		Invoke ("HideMessage", 5f);
	}
	
	/// <summary>
	/// Snaps the message back to the tween's start position without animating, switches the pivots
	/// back to left and clears _bShow so the next message slides in again. It relies on the
	/// TweenPosition that SetSystemMessage added before scheduling this call.
	/// </summary>
	void HideMessage()
	{
		TweenPosition tween = _goSystemMessage.GetComponent<TweenPosition>();
		_goSystemMessage.transform.localPosition = tween.from;
		
		_scSystemMessage.pivot = UIWidget.Pivot.Left;
		_scSystemMessageBG.pivot = UIWidget.Pivot.Left;
		
		_scSystemMessage.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		_scSystemMessageBG.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		_bShow = false;
	}
	
	void Disable()
	{
		// Runs the same cleanup as _CloseScene.
		CloseBattleScene();
	}
	
	void DrawCheckTime()
	{
		// This check runs once a second from _ChangeScene in PVP mode. The first time battle time
		// exceeds 610, it shows the draw button, attaches the highlight effect and stops polling,
		// so the effect is created only once.
		if (fcBattleManager.Instance.p_fBattleTime > 610.0f)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goPVPDrawBtn, true);
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(fcE_BATTLE_EFFECT.UIPVPDrawBtn, _goPVPDrawBtn);
			_scEffect.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
			
			CancelInvoke ("DrawCheckTime");
		}
	}
	

	/// <summary>
	/// OK restores time scale 1 locally, marks the draw as requested for GetResultType, sends the
	/// draw request and removes the highlight effect. CANCEL resets the game speed through the
	/// menu; any other answer does nothing.
	/// </summary>
	void PVPDrawCancel(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			Time.timeScale = 1.0f;
			_bPVPDrawReq = true;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_DrawArenaReq();
			
			if(_scEffect != null)
				GameObject.Destroy(_scEffect.gameObject);
		}
		else if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
		{
			fcUIManager.m_BattleUI.p_scMenu.GameSpeedInit();
		}
	}

	/// <summary>
	/// Removes the draw-button highlight if one was created.
	/// </summary>
	void OnDisable()
	{
		if(_scEffect != null)
			GameObject.Destroy (_scEffect.gameObject);
	}
}
