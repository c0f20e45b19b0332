/*
 * Runs one popup that shows level-up, stage-clear, celebration and reward notifications, and hides
 * or restores a world-raid alarm effect around them. ShowNotify and Reward either draw the popup
 * at once or, when it is already open, the loaded scene is not 2, or the hero upgrade panel is
 * active, append an entry to a queue: _NotifyList for ShowNotify, _WorldRaidRewardList for Reward.
 * A close or pride click runs UIClose, which hides the popup and calls UpdateNotify to replay the
 * oldest queued entry, draining notify entries before reward entries. Once both queues are empty,
 * an alarm hidden by CheckWorldRaid is shown again, and a pending sale or bonus-hero panel may
 * open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using IxlaBex;

public class fcUIC_EffectNotifyMessage : MonoBehaviour
{
	/// <summary>
	/// Child object names used in Awake to attach click handlers and in Event_Click to route
	/// clicks; Close passes _CloseButton so it goes through the same close path as a real click.
	/// </summary>
	private const string _CloseButton = "CloseButton";
	private const string _LvUpCloseButton = "LevelUpCloseButton";
	private const string _PrideButton = "PrideButton";
	/// <summary>
	/// Effect spawned by the notification now shown. RemoveEffect destroys its object on close or
	/// disable, and the display cases that spawn an effect overwrite this reference.
	/// </summary>
	private fcEffectObject _scEffect = null;
	/// <summary>
	/// Destroyed by RemoveEffect and again at the start of Reward whenever it is set.
	/// </summary>
	private fcEffectObject _scEffectTitle = null;
	
	private GameObject _goLevelUp = null;
	
	private GameObject _goPrideBtn = null;
	private UISprite _spPrideBtn = null;
	
	/// <summary>
	/// ButtonInit moves the close button to the center anchor, and Reward moves it to the left
	/// anchor when the pride button is shown beside it.
	/// </summary>
	private GameObject _goCloseBtnPos_Center = null;
	private GameObject _goCloseBtn = null;
	private GameObject _goCloseBtnPos_Left = null;
	
	/// <summary>
	/// Found or created under the level-up panel by _CreateStageIconObject, and shown only by the
	/// UIPlanetClear case.
	/// </summary>
	private GameObject _goStageIconBG = null;
	private GameObject _goStageIcon = null;
	
	private GameObject _goAchievement	= null;
	private UISprite	_scAchIcon		= null;
	private UILabel		_scAchTitle		= null;
	private UISprite	_scAchRwdIcon	= null;
	private UILabel		_scAchRwdValue	= null;
	
	private GameObject _goRewardIcon = null;
	/// <summary>
	/// ButtonInit destroys this instance before each new display, so only the latest reward icon
	/// stays under the HeroIcon child.
	/// </summary>
	private GameObject _goInstIcon = null;	// item, hero  icon 생성한 instance
	private GameObject _goReward = null;
	private UISprite _scGoldIcon = null;
	private UISprite _scIconBG = null;
	private UILabel _scDesc = null;
	private UISprite _scDescBG = null;
	private UILabel _scAchievementTitle = null;
	private UILabel _scRewardTitle = null;
	/// <summary>
	/// FIFO queue of deferred ShowNotify calls. UpdateNotify replays these before any entry in
	/// _WorldRaidRewardList.
	/// </summary>
	private List<fcUIC_EffectNotifyMessage_Data> _NotifyList = new List<fcUIC_EffectNotifyMessage_Data>();
	/// <summary>
	/// Parent captured in Awake and handed back to ShowPopupUI when the popup closes.
	/// </summary>
	private GameObject _goParant = null;
	private fcUIC_WorldRaidAlarm _worldRaidAlarm = null;
	/// <summary>
	/// Set only when CheckWorldRaid hides a visible alarm; UpdateNotify reads it once both queues
	/// are empty to show the alarm again, then clears it.
	/// </summary>
	private bool _bIsAtcived = false;
	/// <summary>
	/// FIFO queue of every deferred Reward call, whatever its reward type. Reward also counts its
	/// Hero entries when it builds the hero-slot line.
	/// </summary>
	private List<fcUIC_WorldRaidReward_Data> _WorldRaidRewardList = new List<fcUIC_WorldRaidReward_Data>();
	/// <summary>
	/// Requests set from outside through SetShowBigSaleUI and SetShowBonusHeroShopUI; UIClose acts
	/// on them only after both queues are empty, then clears them.
	/// </summary>
	private bool _bShowBigSaleUI = false;
	private bool _bShowBonusHeroUI = false;
	
	/// <summary>
	/// Stored by Reward and read by Reward and Event_Click to decide whether the pride button is a
	/// purchase-retry button. ShowNotify leaves it unchanged.
	/// </summary>
	private AddHeroAck.CreateHeroReason _CreateHeroReason = AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN;

	/// <summary>
	/// Alarm type now on screen, or MAX when none is. ShowWorldRaidAlarm compares against it to
	/// skip repeat requests.
	/// </summary>
	private fcE_BATTLE_EFFECT _eCurWorldRaidAlarmType = fcE_BATTLE_EFFECT.MAX;
	
	
	/// <summary>
	/// True while either queue holds an entry, meaning more popups will follow the current one.
	/// </summary>
	public bool p_IsNotifyList
	{
		get
		{
			if(_NotifyList.Count > 0  ||  _WorldRaidRewardList.Count > 0 )
				return true;
			return false;
		}
	}
	
	/// <summary>
	/// Looks only at the reward queue and ignores queued ShowNotify entries.
	/// </summary>
	public bool p_IsRewardList
	{
		get
		{
			if(_WorldRaidRewardList.Count > 0)
				return true;
			return false;
		}
	}
		
	public fcUIC_WorldRaidAlarm p_WorldRaidAlarm
	{
		get { return _worldRaidAlarm; }
	}
	
	
	/// <summary>
	/// Wires both close buttons and the pride button, caches every panel, label and sprite the
	/// display code touches, then hides the popup and closes the alarm so both start off.
	/// _goLevelUp must be found before _CreateStageIconObject runs, because that method uses it as
	/// the parent.
	/// </summary>
	void Awake()
	{
		fcUIManager.m_EffectNotifyMessage = this;
		
		// close
		_goCloseBtn = fcUIEventButtonClick.AddCompoent(this.gameObject, _CloseButton);
		// Both close buttons get the same OK label, and Event_Click sends both to UIClose.
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goCloseBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
		GameObject goLvUpClose = fcUIEventButtonClick.AddCompoent(this.gameObject, _LvUpCloseButton);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goLvUpClose, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
		
		_goPrideBtn = fcUIEventButtonClick.AddCompoent(this.gameObject, _PrideButton);
		// The pride button's background sprite is cached so Reward can switch it between the retry
		// style and the feed style.
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goPrideBtn, "Background", ref _spPrideBtn);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goPrideBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Pride"));
		
		// Anchor objects whose world positions are copied onto the close button; the anchors
		// themselves never move here.
		_goCloseBtnPos_Center = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "CloseButtonPos_Center");
		_goCloseBtnPos_Left = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "CloseButtonPos_Left");
		
		// levelup
		_goLevelUp = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Levelup");
		
		// achievement
		_goAchievement = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Achievement");
		
		// reward
		_goReward = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Reward");
		// Reward textures for heroes, items and hero collections are created under this child.
		_goRewardIcon = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "HeroIcon");
		
		_CreateStageIconObject(_goLevelUp);
		
		// achievment data
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "Arc_Icon", 		ref _scAchIcon);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Arc_Title", 		ref _scAchTitle);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "Arc_RewardIcon", 	ref _scAchRwdIcon);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Arc_RewardValue", 	ref _scAchRwdValue);
		
		// reward data
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "GoldIcon", ref _scGoldIcon);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "IconBG", ref _scIconBG);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Desc", ref _scDesc);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "DescBG", ref _scDescBG);
			
		// Both the Reward and Achievement panels have a child named Title, so each lookup starts
		// from its own panel.
		GameObject goTemp = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Reward");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goTemp, "Title", ref _scRewardTitle);
			
		goTemp = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Achievement");
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(goTemp, "Title", ref _scAchievementTitle);
			
		// Requires this object to have a parent when Awake runs; without one, reading
		// transform.parent.gameObject throws.
		_goParant = this.gameObject.transform.parent.gameObject;
			
		// The alarm is looked up by name rather than under this object. It must be found before
		// CloseEffect is called on the next lines.
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIC_WorldRaidAlarm>("WorldRaidAlarm", ref _worldRaidAlarm);
		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, false);
		_worldRaidAlarm.CloseEffect();
	}
	
	/// <summary>
	/// Deactivating the popup by any route destroys the current effects, not only the button path
	/// through UIClose.
	/// </summary>
	void OnDisable()
	{
		RemoveEffect();
	}
	
	
	/// <summary>
	/// Destroys the effect GameObjects but leaves the fields holding them; the next display assigns
	/// fresh effects.
	/// </summary>
	private void RemoveEffect() {
		if( null != _scEffect ) {
			Destroy( _scEffect.gameObject );
		}

		if( null != _scEffectTitle ) {
			Destroy( _scEffectTitle.gameObject );
		}
	}
	
	/// <summary>
	/// Shows or closes the world-raid alarm, but only while this popup is hidden and the main
	/// screen is free of the listed overlays. A call with the same type as the one already tracked
	/// does nothing even when bShow differs, so calling with type X and false while X is shown
	/// leaves it visible.
	/// </summary>
	public void ShowWorldRaidAlarm(fcE_BATTLE_EFFECT eType, bool bShow)
	{
		if(this.gameObject.activeInHierarchy == true)	// 레벨업, 월드 보스 처치 보상, 달성, 보상 상자 획득 화면 출력중 발생시 버그 수정
		{
			return;
		}
		
		// Blocked when the loaded scene is not 2, m_iCurUI is non-zero, a tutorial is running, or
		// any of the listed panels is active.
		if(Application.loadedLevel != 2 ||
			fcSingleton<fcUIManager>.Instance.m_iCurUI != 0 ||										// 던전선택 화면 아닌경우 닫기 or 켜지지 않기
			fcSingleton<fcTutorialManager>.Instance.IsRun() == true ||								// 튜토리얼 중 닫기
			fcUIManager.m_MainUI.p_scDailyPanel.gameObject.activeInHierarchy == true ||				// 일일 퀘스트
			fcSingleton<fcUIManager>.Instance.p_scOptionUI.p_IsShow == true ||						// 옵션
			fcUIManager.m_MainUI.p_scNoticePanel.gameObject.activeInHierarchy == true ||			// 공지
			fcUIManager.m_MainUI.p_scMainMine.gameObject.activeInHierarchy == true ||				// 일일 보상
			fcUIManager.m_LevelUpReward.gameObject.activeInHierarchy == true ||						// 레벨업 보상 창 떠있음
			fcUIManager.m_InputUI.gameObject.activeInHierarchy == true ||							// 다운로드 IUP popup 떠있을때 이펙트 출력여부
			fcUIManager.m_BigSaleUI.gameObject.activeInHierarchy == true ||							// 세일 창떠있음
			fcUIManager.m_BonusHeroUI.gameObject.activeInHierarchy == true ||						// 캐쉬 상점
			fcUIManager.m_MainUI.p_scPackageShopPanel.gameObject.activeInHierarchy == true
			)
		{
			// Resetting the tracker to MAX here lets a later call with the same type pass the
			// equality check below and show the alarm again.
			if(_eCurWorldRaidAlarmType != fcE_BATTLE_EFFECT.MAX)	// 현재 어항상이 떠있는 이펙트가 종료되지 않았다면				
			{
				_worldRaidAlarm.CloseEffect();		// 종료 한다.
				_eCurWorldRaidAlarmType = fcE_BATTLE_EFFECT.MAX;
			}
			
			return;
		}
		
		if(_eCurWorldRaidAlarmType == eType)	// 동일한 상황인경우는 무조건 리턴
		{
			return;
		}
		
		// The type is recorded before bShow is checked. A call with bShow false therefore records
		// the type while only closing the effect, and a later call with the same type and true
		// returns early without showing it.
		_eCurWorldRaidAlarmType = eType;
		
		_worldRaidAlarm.CloseEffect();
		if(bShow == true)
		{
			_worldRaidAlarm.ShowEffect(eType);
		}
	}
	
	/// <summary>
	/// Returns the popup to a baseline: all three panels and the pride button hidden, the close
	/// button visible and centered, the stage icon hidden, and the previous icon instance
	/// destroyed. Each display case then turns on only what it needs.
	/// </summary>
	private void ButtonInit()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_goLevelUp, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goAchievement, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReward, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goCloseBtn, true);
		
		fcSingleton<fcUIManager>.Instance.SetActive(_goPrideBtn, false);
		
		fcSingleton<fcUIManager>.Instance.SetActive(_goStageIconBG, false);
		
		_goCloseBtn.transform.position = _goCloseBtnPos_Center.transform.position;
		
		if(_goInstIcon != null)
		{
			Destroy(_goInstIcon);
		}
	}
	
	#region 클라이언트 레벨업 보상, 미션 완료, 미션 최초 달성/보상 이펙트
	/// <summary>
	/// When bPrevEffectClose is true, Close runs the full UIClose path, whose UpdateNotify call may
	/// replay a queued entry. If it does, the popup can be open again when the gate below is
	/// checked, and this request is queued behind it.
	/// </summary>
	public void ShowNotify(bool bPrevEffectClose, fcE_BATTLE_EFFECT eType, object data = null)
	{
		// The chat UI is hidden even when this request ends up queued rather than shown.
		if( fcUIManager.m_ChatUI.IsActive() == true )
		{
			fcUIManager.m_ChatUI.SetShow(false);
		}
		
		if( bPrevEffectClose == true ) 
		{
			Close();
		}
		
		// Deferred requests keep eType and data unchanged; UpdateNotify passes them back with
		// bPrevEffectClose false.
		if(this.gameObject.activeInHierarchy == true  ||  Application.loadedLevel != 2  ||
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.gameObject.activeInHierarchy == true	// 영웅 업그레이드 이펙트가 작동중일때는 출력되지 않도록 함
			)
		{
			AddData(eType, data);
			return;
		}
		
		// Runs before the popup is shown, so an alarm on screen is closed and marked for restoring
		// once the queues drain.
		CheckWorldRaid();
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, true);
		ButtonInit();
		// eType values without a case still open the popup in its ButtonInit state: no panel, just
		// the centered close button.
		switch(eType)
		{
		// Level-up writes the base message into the Title label, then appends one line for each
		// count that grew or each feature whose unlock level equals the new player level.
		case fcE_BATTLE_EFFECT.UIPlayerLevelUP:
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect(eType, this.gameObject);
			_scEffect.gameObject.transform.localPosition = Vector3.zero;
			
			fcSingleton<fcUIManager>.Instance.SetActive( _goCloseBtn, false );
			fcSingleton<fcUIManager>.Instance.SetActive(_goLevelUp, true);
			
			fcSingleton<fcUIManager>.Instance.SetActive(_goStageIconBG, false);
			
			UILabel scTitle = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goLevelUp, "Title", ref scTitle);
			scTitle.text = fcSingleton<fcGameText>.Instance.GetText("Msg_LevelUp");
			
			// Each GetDiffMax value is appended only when positive; for example, 5 replaces
			// {DiffVal} in the template with "5".
			int iDiffMaxVal = fcSingleton<fcDataManager>.Instance.GetDiffMaxEnergy(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
			if(iDiffMaxVal > 0)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_LevelUpPlusEnergy").Replace("{DiffVal}", iDiffMaxVal.ToString());
			}
			
			iDiffMaxVal = fcSingleton<fcDataManager>.Instance.GetDiffMaxStamina(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
			if(iDiffMaxVal > 0)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_LevelUpPlusStamina").Replace("{DiffVal}", iDiffMaxVal.ToString());
			}
			
			iDiffMaxVal = fcSingleton<fcDataManager>.Instance.GetDiffMaxItemSlot(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
			if(iDiffMaxVal > 0)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_LevelUpPlusItemSlot").Replace("{DiffVal}", iDiffMaxVal.ToString());
			}
			
			// 2배속 사용
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpeed2XPlayerLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_Speed2X");
			}
			else if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iAutoSkillPlayerLevel)	// 자동스킬 사용
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_UseAutoSkill");
			}
			
			// 원정
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[0])
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_LevelUpExpedition");
			}
			else if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[1] ||
					fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[2])
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_LevelUpExpeditionSlotOpen");
			}
			
			// 자원 채굴
			int iPrevMineCarat = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMineCaratByLevel(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel - 1);
			int iCurMineCarat = fcSingleton<fcDataManager>.Instance.m_OtherData.GetMineCaratByLevel(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel);
			if(iPrevMineCarat != iCurMineCarat)	// level up 전 과 후의 값이 다른 경우
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_MineReward").Replace("{Value}", (iCurMineCarat - iPrevMineCarat).ToString());
			}
			
			// 제한시간던전
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterTimeAttackLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_EnterTimeAttack");
			}
			
			// 멀티 스테이지 사용
			if(fcSingleton<fcDataManager>.Instance.GetDiffMaxMultiDeck(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel) != 0)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_UseMultiDeck");
			}
			
			// 이벤트 던전
			if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bEventDungeon  &&  fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpecialDungeonLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_EnterSpecialDungeon");
			}
			
			// 던전
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterDungeonLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_EnterDungeon");
			}
			
			// 캐릭터 강화
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingEnergyLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_UseEnergy");
			}
			
			// PVP
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterPVPLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_EnterPVP");
			}
			
			// 길드 메뉴 -> 커뮤니티 메뉴
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel == fcSingleton<fcDataManager>.Instance.m_OtherData.m_iUsingCommunityLevel)
			{
				scTitle.text += fcSingleton<fcGameText>.Instance.GetText("Msg_UseCommunityMenu");
			}

			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Gift, true);	// Level Up 하였음을 Notify UI에 추가하여 지속적으로 알려줌

			// The screen refresh runs only when the tutorial manager reports loaded level 2. Both
			// branches recolor energy, then refresh the buttons of their own screen.
			if( fcSingleton<fcTutorialManager>.Instance.m_iLoadedLevel == 2 )
			{
				// level up에 따른 체팅 잠금 해제
				fcUIManager.m_ChatUI.EnableChattingButton();
				
				if( fcSingleton<fcTutorialManager>.Instance.m_iSceneType == 2 )		// 퀘스트 화면인 경우
				{
					fcUIManager.m_InfoUI.SetEnableColorEnergy();
					fcUIManager.m_MissionUI.p_StartButtons.UpdateNotify();
				}
				else																// 던전 선택 화면인 경우
				{
					fcUIManager.m_InfoUI.SetEnableColorEnergy();
					fcUIManager.m_MainUI.UpdateUsableButtonStatus();
					fcUIManager.m_MainUI.NotifyUI();
				}
			}
			break;
		// Planet clear needs data to be a boxed fcE_MISSION_GRADE_TYPE. The unboxing cast below
		// throws on null or on any other type.
		case fcE_BATTLE_EFFECT.UIPlanetClear:
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( eType, this.gameObject );
			_scEffect.gameObject.transform.localPosition = Vector3.zero;
			
			fcSingleton<fcUIManager>.Instance.SetActive( _goCloseBtn, false );
			fcSingleton<fcUIManager>.Instance.SetActive(_goLevelUp, true);
			
			UILabel scTitle2 = null;
			fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goLevelUp, "Title", ref scTitle2);
			fcE_MISSION_GRADE_TYPE eGradeType = (fcE_MISSION_GRADE_TYPE)data;
			if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_NORMAL)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearNormal");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_DARK)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearDark");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_FROZEN)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearFrozen");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_NORMAL)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearN_Normal");		
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_DARK)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearN_Dark");		
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_NIGHTMARE_FROZEN)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearN_Frozen");	
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_HELL_NORMAL)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearH_Normal");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_HELL_DARK)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearH_Dark");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_HELL_FROZEN)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearH_Frozen");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_GOD_NORMAL)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearG_Normal");
			}else if(eGradeType == fcE_MISSION_GRADE_TYPE.fcEMG_GOD_DARK)
			{
				scTitle2.text = fcSingleton<fcGameText>.Instance.GetText("Msg_PlanetClearG_Dark");
			}else
			{
				// A grade with no message leaves the title empty, and the empty title hides the
				// stage icon below.
				scTitle2.text = string.Empty;
			}
			
			UISprite scStageIcon = _goStageIcon.GetComponent<UISprite>();
			scStageIcon.spriteName = string.Empty;
			// The title text decides whether the stage icon is shown, so the icon is shown exactly
			// for the grades that have a message.
			if(string.Empty != scTitle2.text)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goStageIconBG, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_goStageIcon, true);
				// Asks for the icon of the grade value one step after eGradeType in enum order,
				// then forces the sprite to 74 by 74.
				scStageIcon.spriteName = fcUIManager.m_MissionUI.p_MissionPanel.GetMissionGradeIconName((fcE_MISSION_GRADE_TYPE)(eGradeType+1));
				scStageIcon.width = 74;
				scStageIcon.height = 74;
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goStageIconBG, false);
				fcSingleton<fcUIManager>.Instance.SetActive(_goStageIcon, false);
			}
			
			break;
		
		// Unlike the other two cases, this one leaves the effect's local position as created. With
		// null data, the Title label keeps whatever text it last held; a non-string object gives
		// null through as.
		case fcE_BATTLE_EFFECT.UICelebrate:
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( eType, this.gameObject );
			fcSingleton<fcUIManager>.Instance.SetActive( _goCloseBtn, false );
			fcSingleton<fcUIManager>.Instance.SetActive(_goLevelUp, true);
			
			fcSingleton<fcUIManager>.Instance.SetActive(_goStageIconBG, false);
			
			if(null != data)
			{
				UILabel scTitleMesg = null;
				fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(_goLevelUp, "Title", ref scTitleMesg);
				scTitleMesg.text = data as string;
			}
			break;
		}
	}
	#endregion
	
	/// <summary>
	/// Appends to the end of the queue, so deferred notifications replay in the order they arrived.
	/// </summary>
	private void AddData(fcE_BATTLE_EFFECT eType, object data)
	{
		fcUIC_EffectNotifyMessage_Data scData = new fcUIC_EffectNotifyMessage_Data();
		scData.m_eEffectType = eType;
		scData.m_data = data;
		_NotifyList.Add(scData);
	}
	
	#region 보상 : pride feed 버튼이 추가된 성장보상 창도 해당 UI 사용하도록 함
	/// <summary>
	/// iParam changes meaning with the type: a data key for Hero, Item, Accessory and
	/// HeroCollection, a grade value for the hero-grade types and ItemGrade, and an amount for
	/// currencies, materials and pieces. strMessage can also be a tag that picks the title, and
	/// paramData is read only for the invite-bonus type.
	/// </summary>
	public void Reward(fcE_REWARD_TYPE eType, int iParam, string strMessage = "", bool bStrReplace = false, AddHeroAck.CreateHeroReason CreateHeroReason = AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, object paramData = null)
	{
		if( fcUIManager.m_ChatUI.IsActive() == true )
		{
			fcUIManager.m_ChatUI.SetShow(false);
		}
		
		if(this.gameObject.activeInHierarchy == true  ||  Application.loadedLevel != 2 ||
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.gameObject.activeInHierarchy == true	// 영웅 업그레이드 이펙트가 작동중일때는 출력되지 않도록 함
			)
		{
			AddData(eType, iParam, strMessage, bStrReplace, CreateHeroReason, paramData);
			return;
		}
		
		CheckWorldRaid();
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, true);
		
		ButtonInit();
		// Stored before the pride-button logic at the end reads it, and it persists until the next
		// Reward call.
		_CreateHeroReason = CreateHeroReason;
		
		fcSingleton<fcUIManager>.Instance.SetActive(_goReward, true);
		
		// The icon is hidden and its sprite name cleared here; only a case that sets a sprite name
		// makes it visible again in the block after the switch.
		fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, false);
		_scGoldIcon.spriteName = string.Empty;
		// strAtlas is the default atlas for the icon; strTargetAtlas is set only by the material
		// and piece cases.
		string strAtlas = "CommonAtlas2";
		string strTargetAtlas = string.Empty;
		fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, true);
		fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, true);
		
		if(_scEffectTitle != null)
		{
			Destroy(_scEffectTitle.gameObject);
		}
		
		// Tags are matched in order, and the two planet-clear tags are tested before the Hero
		// type. MakeAccessory, the two ItemUpgrade tags and the two Change piece tags also rewrite
		// eType, so Reward(X, 1234, "MakeAccessory") displays item 1234 through the Accessory
		// case. With None, the title label keeps its previous text.
		if(eType != fcE_REWARD_TYPE.None)
		{
			if(strMessage == "PlanetClear")	// 스테이지 첫 클리어 보상인 경우
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("Msg_ClearPlanetReward");
				strMessage = "[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("QuestRewardMessage") + "[-]";
			}
			else if(strMessage == "PlanetClearRepeat")	// 스테이지 일반보상
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("Msg_ClearPlanetRepeatReward");
				strMessage = "[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("QuestRewardMessage") + "[-]";
			}
			else if(eType == fcE_REWARD_TYPE.Hero)	// 영혼석 사용에 의한 보상
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_Ttitle");
				
				// The "List" tag sends a notify-hero request for iParam and leaves no extra
				// message line.
				if(strMessage == "List")
				{
					fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SendNotifyHeroReq(iParam);
					strMessage = string.Empty;
				}
				else if(strMessage == "CheckGift")	// 선물함 표시
				{
					strMessage = fcSingleton<fcGameText>.Instance.GetText("ShopHeroCheckGiftBox");
				}
			}
			else if(strMessage == "MakeAccessory")	// 장비 생성
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_CreateAccessory");
				strMessage = string.Empty;
				eType = fcE_REWARD_TYPE.Accessory;
			}
			else if(strMessage == "DailyQuest")	// 일일 임무
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_DailyQuest");
				strMessage = fcSingleton<fcGameText>.Instance.GetText("QuestRewardMessage");
				
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Gift, true);	// 임무완료 하였음을 Notify UI에 추가하여 지속적으로 알려줌
			}
			else if(strMessage == "Collection")	// 임무 완료에 따른 Message Box
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_Collection");
				strMessage = string.Empty;
			}
			else if(strMessage == "ItemUpgradeNormal")
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_ItemUpgradeNormal");
				strMessage = string.Empty;
				eType = fcE_REWARD_TYPE.Accessory;
			}
			else if(strMessage == "ItemUpgradeRandom")
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_ItemUpgradeRandom");
				strMessage = string.Empty;
				eType = fcE_REWARD_TYPE.Accessory;
			}
			else if(strMessage == "ChangeUniqueItemPiece")
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_ChangeUniqueItemPiece");
				strMessage = string.Empty;
				eType = fcE_REWARD_TYPE.UniqueItemPiece;
			}
			else if(strMessage == "ChangeLegendItemPiece")
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_ChangeLegendItemPiece");
				strMessage = string.Empty;
				eType = fcE_REWARD_TYPE.LegendItemPiece;
			}
            else if(strMessage == "KakaoInviteBonus")
            {
                _scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_KakaoInviteBonus");
                strMessage = string.Empty;
            }
			else
			{
				_scRewardTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Reward_Celebrate");
			}
			
		}
		
		// Set by Hero and the hero-grade types so the hero-slot line is appended after the switch.
		bool bHeroRewardType = false;
		switch(eType)
		{
		// None shows only the title: description, its background and the icon background are
		// hidden, and the icon stays hidden because its sprite name is empty.
		case fcE_REWARD_TYPE.None:
			fcSingleton<fcUIManager>.Instance.SetActive(_scDesc.gameObject, false);
			fcSingleton<fcUIManager>.Instance.SetActive(_scDescBG.gameObject, false);
			
			fcSingleton<fcUIManager>.Instance.SetActive(_scIconBG.gameObject, false);
			break;
		case fcE_REWARD_TYPE.Hero:
			// Uses iParam as a character key. The icon texture, grade-prefixed name and grade
			// color all come from that record.
			fcDataInfoCharacter scDataInfoHeroEnhancement = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iParam, fcE_DATAINFO_TYPE.Character);
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture( _goRewardIcon, scDataInfoHeroEnhancement.m_strIconName + ".png", true );
			
			_scDesc.text = fcGAME_TYPE.GetGradeName(scDataInfoHeroEnhancement.m_eGradeType) + " " + scDataInfoHeroEnhancement.m_strName;
			_scDesc.color = fcGAME_TYPE.GetColor(scDataInfoHeroEnhancement.m_eGradeType);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardHero");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardHero, _goReward );
			bHeroRewardType = true;
			break;
		
		case fcE_REWARD_TYPE.Item:
		case fcE_REWARD_TYPE.Accessory:
			fcDataInfoItem scDataInfoItem = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(iParam, fcE_DATAINFO_TYPE.Item);
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture( _goRewardIcon, scDataInfoItem.m_strIconName + ".png", true );
			
			_scDesc.text = fcGAME_TYPE.GetGradeName(scDataInfoItem.m_eGradeType) + " " + scDataInfoItem.m_strName;
			_scDesc.color = fcGAME_TYPE.GetColor(scDataInfoItem.m_eGradeType);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardItem, _goReward );
			// The grade effect is attached to the new item icon, while the reward effect sits on
			// the Reward panel.
			fcSingleton<fcUIManager>.Instance.CreateUIEffectItemGrade(scDataInfoItem.m_eGradeType, _goInstIcon);
			break;
		case fcE_REWARD_TYPE.Gold:
			_scGoldIcon.spriteName = "UI_Gift_Gold";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Gold") + " +" + iParam.ToString();
			_scDesc.color = new Color(1.0f, 0.8f, 0, 1.0f);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardGold");
			
			// Gold and Carat reuse the UIRewardHero effect.
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardHero, _goReward );
			break;
			
		case fcE_REWARD_TYPE.HeroGrade:
		case fcE_REWARD_TYPE.HeroAttacker:
		case fcE_REWARD_TYPE.HeroDefender:
		case fcE_REWARD_TYPE.HeroSupporter:
		case fcE_REWARD_TYPE.HeroHyrid:
		case fcE_REWARD_TYPE.HeroSummon:
		case fcE_REWARD_TYPE.HeroContinent:
			// iParam is read as a grade value, not a data key, for all seven hero-grade types.
			fcE_GRADE_TYPE eGradeType = (fcE_GRADE_TYPE)iParam;
			_scGoldIcon.spriteName = "UI_Gift_Hero";
			_scDesc.text = fcGAME_TYPE.GetGradeName(eGradeType) + " " + fcSingleton<fcGameText>.Instance.GetText("Hero");
			_scDesc.color = fcGAME_TYPE.GetColor(eGradeType);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardHero");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardHero, _goReward );
			bHeroRewardType = true;
			break;
			
		case fcE_REWARD_TYPE.ItemGrade:
			fcE_GRADE_TYPE eItemGradeType = (fcE_GRADE_TYPE)iParam;
			_scGoldIcon.spriteName = "UI_Gift_Item";
			_scDesc.text = fcGAME_TYPE.GetGradeName(eItemGradeType) + " " + fcSingleton<fcGameText>.Instance.GetText("UI_Label_Main_Item");
			_scDesc.color = fcGAME_TYPE.GetColor(eItemGradeType);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardItem, _goReward );
			break;
		case fcE_REWARD_TYPE.Carat:
			_scGoldIcon.spriteName = "UI_Gift_Carat";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Carat") + " +" + iParam.ToString();
			_scDesc.color = new Color(0.2f, 1.0f, 0.9f, 1.0f);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardHero, _goReward );
			break;
		// Honor, Energy and Stamina spawn no effect, so _scEffect keeps whatever reference it held
		// before.
		case fcE_REWARD_TYPE.Honor:
			_scGoldIcon.spriteName = "UI_Gift_Honor";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Honor") + " +" + iParam.ToString();
			_scDesc.color = new Color(1.0f, 0.8f, 0, 1.0f);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardGold");
			break;
			
		case fcE_REWARD_TYPE.Energy:
			_scGoldIcon.spriteName = "UI_StaminaEnergy";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Energy") + " +" + iParam.ToString();
			_scDesc.color = new Color(1.0f, 0.8f, 0, 1.0f);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardGold");
			break;
			
		case fcE_REWARD_TYPE.Stamina:
			_scGoldIcon.spriteName = "UI_StaminaRecharge";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Stamina") + " +" + iParam.ToString();
			_scDesc.color = new Color(1.0f, 0.8f, 0, 1.0f);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardGold");
			break;
			
		case fcE_REWARD_TYPE.RandomBox:
			_scGoldIcon.spriteName = "UI_Gift_RandomBox";
			_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("RandomBox2");
			_scDesc.color = fcGAME_TYPE.GetColor(fcE_GRADE_TYPE.Normal);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardItem, _goReward );
			break;
		
		case fcE_REWARD_TYPE.HeroCollection:
			fcDataInfoHeroCollection scDataInfoHeroCollection = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHeroCollection>(iParam, fcE_DATAINFO_TYPE.HeroCollection);
			fcDataInfoCharacter scDataInfoCharacter = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iParam, fcE_DATAINFO_TYPE.Character);
			// The displayed image and name come from the hero-collection record for iParam.
			_goInstIcon = fcSingleton<fcUIManager>.Instance.CreateTexture( _goRewardIcon, scDataInfoHeroCollection.m_strImage + ".png", true );
			
			_scDesc.text = scDataInfoHeroCollection.m_strName;
			_scDesc.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardHero");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardHero, _goReward );
			break;
		
		case fcE_REWARD_TYPE.Material5:
		case fcE_REWARD_TYPE.Material6:
		case fcE_REWARD_TYPE.Material7:
			// Material sprites live in HeroAtlas, so the icon's atlas is switched after the
			// switch. iParam is the amount shown after the plus sign.
			strTargetAtlas = "HeroAtlas";
			
			if(eType == fcE_REWARD_TYPE.Material5)
			{
				_scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(5);
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("StrongPromotionStone") + " + " + iParam.ToString();
			}
			else if(eType == fcE_REWARD_TYPE.Material6)
			{
				_scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(6);
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("UnknownPrmotionStone") + " + " + iParam.ToString();
			}
			else if(eType == fcE_REWARD_TYPE.Material7)
			{
				_scGoldIcon.spriteName = fcSingleton<fcUIManager>.Instance.GetAwakeningResourceIcon(7);
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("TranscendStone") + " + " + iParam.ToString();
			}
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardItem, _goReward );
			break;
		
		case fcE_REWARD_TYPE.LegendItemPiece:
		case fcE_REWARD_TYPE.UniqueItemPiece:
			strTargetAtlas = "HeroAtlas";
			
			if(eType == fcE_REWARD_TYPE.UniqueItemPiece)
			{
				_scGoldIcon.spriteName = "UniqueItemPiece";
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("RewardType_UniqueItemPiece") + " + " + iParam.ToString();
			}
			else if(eType == fcE_REWARD_TYPE.LegendItemPiece)
			{
				_scGoldIcon.spriteName = "LegendItemPiece";
				_scDesc.text = fcSingleton<fcGameText>.Instance.GetText("RewardType_LegendItemPiece") + " + " + iParam.ToString();
			}
			
			fcSingleton<fcSoundManager>.Instance.PlaySound("AwardItem");
			
			_scEffect = fcSingleton<fcUIManager>.Instance.CreateUIEffect( fcE_BATTLE_EFFECT.UIRewardItem, _goReward );
			break;
        case fcE_REWARD_TYPE.KakaoInviteBonus:
            // The cast throws if paramData is a different type; null passes and skips the block,
            // leaving the description and icon from the reset above.
            fcKakaoInviteBonusInfo kakaoInviteBonusInfo = (fcKakaoInviteBonusInfo)paramData;
            if(kakaoInviteBonusInfo != null)
            {
                _scDesc.text = string.Empty;
                // Picks the combined icon when both values are non-zero, otherwise the icon of
                // whichever is positive. For example, stamina 10 with energy 0 gives the stamina
                // icon and "Stamina +10". Both positive gives two lines, and both zero leaves the
                // icon hidden and the text empty.
                if(kakaoInviteBonusInfo.reward_stamina != 0 && kakaoInviteBonusInfo.reward_energy != 0)
                {
                    _scGoldIcon.spriteName = "UI_Gift_StaminaEnergy";
                }
                else if(kakaoInviteBonusInfo.reward_stamina > 0)
                {
                    _scGoldIcon.spriteName = "UI_StaminaRecharge";
                }
                else if(kakaoInviteBonusInfo.reward_energy > 0)
                {
                    _scGoldIcon.spriteName = "UI_StaminaEnergy";
                }
                    
                if(kakaoInviteBonusInfo.reward_stamina > 0)
                {
                    _scDesc.text = fcSingleton<fcGameText>.Instance.GetText("Stamina") + " +" + kakaoInviteBonusInfo.reward_stamina.ToString();
                }

                if(kakaoInviteBonusInfo.reward_energy > 0)
                {
                    if(_scDesc.text.Length > 0)
                    {
                        _scDesc.text += "\n";
                    }
                    _scDesc.text += fcSingleton<fcGameText>.Instance.GetText("Energy") + " +" + kakaoInviteBonusInfo.reward_energy.ToString();
                }
                
                _scDesc.color = new Color(1.0f, 0.8f, 0, 1.0f);
                fcSingleton<fcSoundManager>.Instance.PlaySound("AwardGold");
            }
            break;
		
		}
		
		// The icon is shown only when a case gave it a sprite name. The atlas is reloaded only
		// when it differs from the one wanted; for example, Gold after Material5 finds HeroAtlas
		// and loads CommonAtlas2 back.
		if(0 < _scGoldIcon.spriteName.Length)
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_scGoldIcon.gameObject, true);
			
			// 아틀라스 변경 처리
			GameObject goAtlas = null;
			if(strTargetAtlas != string.Empty  &&  _scGoldIcon.atlas.name != strTargetAtlas)
			{
				goAtlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab(strTargetAtlas);
			}
			else if(strTargetAtlas == string.Empty  &&  _scGoldIcon.atlas.name != strAtlas)
			{
				goAtlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab(strAtlas);
			}
			
			if(null != goAtlas)
			{
				_scGoldIcon.atlas = goAtlas.GetComponent<UIAtlas>();
			}
			
			// Resizes the sprite to the sprite's own pixel size, since icons from different
			// atlases differ in size.
			_scGoldIcon.MakePixelPerfect();
		}
		
		
		// 월드 보스 보상으로 얻은 하늘 용사 수량 처리하기 : 복잡하므로 hardcoding 처리함
		if(bHeroRewardType == true)
		{
			// Counts queued Hero rewards and drops one if any, then subtracts that from the owned
			// count. For example, 12 owned with 3 queued Hero entries shows 10 against the slot
			// maximum.
			int iNum = 0;
			foreach(fcUIC_WorldRaidReward_Data data in _WorldRaidRewardList)
			{
				if(data.m_eType == fcE_REWARD_TYPE.Hero)
				{
					++iNum;
				}
			}
			
			if(iNum > 0)
			{
				--iNum;
			}
			
			_scDesc.text += "\n[ffffff]" + fcSingleton<fcGameText>.Instance.GetText("HeroSlotCount") + (fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Count - iNum).ToString()
				+ "/" + (fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax).ToString() + "[-]";
		}
		// 상점에서 보물상자에서 영혼석을 이용하여 보상을 준것에 대한 처리
		if(_CreateHeroReason == AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR)
		{
			if( fcSingleton<fcTutorialManager>.Instance.IsRun() == false )
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goPrideBtn, true);
				fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideBtn, true);
				
				_goCloseBtn.transform.position = _goCloseBtnPos_Left.transform.position;
				_spPrideBtn.spriteName = "UI_TryAgain_BTUp";
				
				fcSingleton<fcUIManager>.Instance.SetUILabel(_goPrideBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_HonorAgain"));
			}
		}	
		else if(fcFacebookManager.Instance.HasFeedReason()  &&  fcSingleton<fcTutorialManager>.Instance.IsRun() == false && fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu)	// Pride FeedReason이 있으면 버튼 생성, 튜토리얼 진행 중인 경우는 커뮤니티 컨텐츠 생성과 무관하게 처리
		{	// 이펙트가 한참 진행중일때 Facebook 처리 기다리는 팝업이 출력되어 겹치는 현상이 있기 때문에 이를 방지하기 위함
			fcSingleton<fcUIManager>.Instance.SetActive(_goPrideBtn, true);
			fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideBtn, true);
			
			_goCloseBtn.transform.position = _goCloseBtnPos_Left.transform.position;
			
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goPrideBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_BattleResult_Pride"));
			_spPrideBtn.spriteName = "FaceBookBTN";
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.SetActive(_goPrideBtn, false);
			fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideBtn, false);
		}
		
		// Replace mode overwrites the whole description, including any hero-slot line; otherwise a
		// non-empty message is added on a new line. strMessage must not be null on this path,
		// because its Length is read.
		if(bStrReplace == true)
		{	// 강제로 묘션 변경 처리하는 경우 - 겹치는 효과를 피하기 위이 개별 처리함
			_scDesc.text = strMessage;
		}
		else if(0 < strMessage.Length)
		{
			_scDesc.text += "\n" + strMessage;
		}
	}
	#endregion
	
	
	/// <summary>
	/// Only acts when the alarm is visible: it records that fact for UpdateNotify, closes the
	/// alarm, and resets the tracker to MAX.
	/// </summary>
	public void CheckWorldRaid()
	{
		if(_worldRaidAlarm.IsActive() == true)
		{
			_bIsAtcived = true;
			_worldRaidAlarm.CloseEffect();
			_eCurWorldRaidAlarmType = fcE_BATTLE_EFFECT.MAX;
		}
	}
	
	/// <summary>
	/// Takes the same route as a close click, so it also replays the next queued entry and clears
	/// the feed reason.
	/// </summary>
	private void Close()
	{
		Event_Click(_CloseButton);
	}
	
	
	/// <summary>
	/// Stores every Reward argument so UpdateNotify can repeat the call exactly.
	/// </summary>
	private void AddData(fcE_REWARD_TYPE eType, int iParam, string strMessage = "", bool bStrReplace = false
		, AddHeroAck.CreateHeroReason CreateHeroReason = AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, object paramData = null)
	{
		fcUIC_WorldRaidReward_Data scData = new fcUIC_WorldRaidReward_Data();
		scData.m_eType = eType;
		scData.m_iParam = iParam;
		scData.m_strMessage = strMessage;
		scData.m_bReplace = bStrReplace;
		scData.m_CreateHeroReason = CreateHeroReason;
		scData.m_paramData = paramData;
		_WorldRaidRewardList.Add(scData);
	}
	
	
	/// <summary>
	/// Close names go to UIClose. On the pride button, the honor-purchase case checks honor and
	/// hero slots before sending the purchase and closing; either failed check shows a message and
	/// returns before the feed reason is cleared. Otherwise a successful feed disables the pride
	/// button.
	/// </summary>
	private void Event_Click(string strName)
	{
		if( strName == _CloseButton  ||  strName == _LvUpCloseButton)
		{
			UIClose();
		}
		else if(strName == _PrideButton)
		{
			if(_CreateHeroReason == AddHeroAck.CreateHeroReason.CREATE_HERO_PURCHASE_HONOR  &&  fcSingleton<fcUIManager>.Instance.m_ShopItemInfo != null)
			{
				fcUIM_Shop_ItemInfo scItemInfo = fcSingleton<fcUIManager>.Instance.m_ShopItemInfo;
				
				// 영혼석 보유량 확인하기(혹시모리 데이터가 많으니 현재 보유량보다 많으면 UI만 반응하도록 처리하기)
				if(scItemInfo.m_iHonor > 0  &&  fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor < scItemInfo.m_iHonor)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_FailedHonor"), fcE_MESSAGEBOX_TYPE.OK);
					return;
				}
				
				// 영웅 슬롯 개수 확인하기
				if(fcSingleton<fcPlayerInfo>.Instance.p_IsFullHeroSlot == true)	// 영웅 슬롯 확인
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_HeroSlotMax"), fcE_MESSAGEBOX_TYPE.OK);
					return;
				}
				
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.Packet_PurchaseShopItemReq(scItemInfo.m_iKey, scItemInfo.m_iPrice, scItemInfo.m_iHonor);
				
				UIClose();
			}
			else if(fcFacebookManager.Instance.PrideFeed() == true)
			{
				// feed 기능을 사용하는 경우
				fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideBtn, false);
			}
		}
		
		fcFacebookManager.Instance.ClearFeedReason();
	}
	
	/// <summary>
	/// Order matters: effects are removed and the popup hidden before UpdateNotify may open the
	/// next entry. The sale and bonus-hero panels then open only if both queues are empty after
	/// that call, and the tutorial manager is told last.
	/// </summary>
	private void UIClose()
	{
		RemoveEffect();
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, false, true, _goParant);
		UpdateNotify();
		
		if(_bShowBigSaleUI == true  &&  p_IsNotifyList == false)
		{
			_bShowBigSaleUI = false;
			fcUIManager.m_BigSaleUI.Show(true);
			fcUIManager.m_BonusHeroUI.Show(false);
		}
		else if(_bShowBonusHeroUI == true  &&  p_IsNotifyList == false)
		{
			_bShowBonusHeroUI = false;
			fcUIManager.m_BonusHeroUI.Show(true);
			fcUIManager.m_BigSaleUI.Show(false);
		}
		
		fcSingleton<fcTutorialManager>.Instance.ClosedEffectNotifyMessage();
	}
	
	// 잔여 보상 처리를 위하여 추가함
	public void UpdateNotify()
	{
		if(_NotifyList.Count > 0)
		{
			fcUIC_EffectNotifyMessage_Data scData = _NotifyList[0];
			ShowNotify(false, scData.m_eEffectType, scData.m_data);
			_NotifyList.RemoveAt(0);
		}
		else if(_WorldRaidRewardList.Count > 0)
		{
			fcUIC_WorldRaidReward_Data scData = _WorldRaidRewardList[0];
			Reward(scData.m_eType, scData.m_iParam, scData.m_strMessage, scData.m_bReplace, scData.m_CreateHeroReason, scData.m_paramData);
			_WorldRaidRewardList.RemoveAt(0);
		}
		else
		{	// 모든 보상 정리
			fcUIManager.m_MainUI.NotifyUI();	// 메인 화면에 NotifyUI 출력을 위하여
			
			if(_bIsAtcived == true)
			{
				// The tracker was reset to MAX by CheckWorldRaid, so the same-type check in
				// ShowWorldRaidAlarm does not block showing this alarm again.
				ShowWorldRaidAlarm(_worldRaidAlarm.p_eType, true);	// 원래 보상 혹은 월드 보스 처치 보상을 얻기 전에 화면에 월드 레이드 이펙트가 출력중이었다면 이에 대한 조치
				_bIsAtcived = false;
			}
		}
	}
	
	/// <summary>
	/// Only records the request; UIClose opens the sale panel later and hides the bonus-hero panel.
	/// </summary>
	public void SetShowBigSaleUI(bool bShow)
	{
		_bShowBigSaleUI = bShow;
	}
	
	public void SetShowBonusHeroShopUI(bool bShow)
	{
		_bShowBonusHeroUI = bShow;
	}
	
	/// <summary>
	/// Calls EnableButton with true on the pride button, the reverse of the false call Event_Click
	/// makes after a feed.
	/// </summary>
	public void DisablePrideButton()
	{
		fcSingleton<fcUIManager>.Instance.EnableButton(_goPrideBtn, true);
	}
	
	/// <summary>
	/// Reuses StageIconBG and StageIcon if the prefab already has them, otherwise builds them: a 78
	/// by 74 background sprite from MissionAtlas2 at y 206 with depth 6, and a child sprite with an
	/// empty name filled in by the planet-clear case.
	/// </summary>
	private void _CreateStageIconObject(GameObject goParent)
	{
		_goStageIconBG = fcSingleton<fcUIManager>.Instance.FindChild(goParent, "StageIconBG");
		if(null == _goStageIconBG)
		{
			_goStageIconBG = new GameObject("StageIconBG");
			fcSingleton<fcUIManager>.Instance.ChangeParent(_goStageIconBG, goParent, false);
			
			_goStageIconBG.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_goStageIconBG.transform.localPosition = new Vector3(0.0f, 206.0f, 0.0f);
			
			GameObject goAtlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MissionAtlas2");
			UISprite scSprite = _goStageIconBG.AddComponent<UISprite>();
			scSprite.atlas = goAtlas.GetComponent<UIAtlas>();
			scSprite.width = 78;
			scSprite.height = 74;
			scSprite.spriteName = "UI_Planet_BG";
			scSprite.depth = 6;
		}
		
		_goStageIcon = fcSingleton<fcUIManager>.Instance.FindChild(_goStageIconBG, "StageIcon");
		if(null == _goStageIcon)
		{
			_goStageIcon = new GameObject("StageIcon");
			fcSingleton<fcUIManager>.Instance.ChangeParent(_goStageIcon, _goStageIconBG, false);
			
			_goStageIcon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			_goStageIcon.transform.localPosition = new Vector3(0.0f, 0, 0.0f);
			
			// A StageIcon built just above gets a UISprite here, since a new GameObject has none.
			UISprite scSprite = _goStageIcon.GetComponent<UISprite>();
			if(null == scSprite)
			{
				GameObject goAtlas = fcSingleton<fcResourceManager>.Instance.LoadPrefab("MissionAtlas2");
				scSprite = _goStageIcon.AddComponent<UISprite>();
				scSprite.atlas = goAtlas.GetComponent<UIAtlas>();
				scSprite.width = 78;
				scSprite.height = 74;
				scSprite.spriteName = string.Empty;
				scSprite.depth = 6;
			}
		}
	}
	
	/// <summary>
	/// One deferred ShowNotify call: the effect type and its untyped data, which is cast again when
	/// replayed.
	/// </summary>
	public class fcUIC_EffectNotifyMessage_Data
	{
		public fcE_BATTLE_EFFECT m_eEffectType;
		public object m_data = null;
	}
	
	/// <summary>
	/// One deferred Reward call, with one field for each parameter of Reward.
	/// </summary>
	public class fcUIC_WorldRaidReward_Data
	{
		public fcE_REWARD_TYPE m_eType;
		public int m_iParam = 0;
		public string m_strMessage;
		public bool m_bReplace = false;
		public AddHeroAck.CreateHeroReason m_CreateHeroReason;
		public object m_paramData = null;
	}
}
