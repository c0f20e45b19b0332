/*
 * Central manager for the NGUI interface, used through fcUIManager.Instance. Init must run first:
 * it finds the shared popups (message box, tutorial box, tooltips, option panel, full-screen
 * background) by scene object name, caches them in fields, and allocates _listSceneInfo, which
 * holds one fcUIScene array per build level. CreateUI then instantiates a level's UI prefab and
 * fills that level's slots. ChangeScene activates one slot and one part, and keeps the current and
 * previous indices for ChangeScene_Prev. Update reacts to screen-size changes by resizing widgets
 * and camera viewports, and drives the queued message boxes and their auto-close timer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class fcUIManager : fcSingleton<fcUIManager> 
{
	/// <summary>
	/// Static screen references. Nothing in this class assigns them except the null start of
	/// m_LoginUI. Yet Init, ChangeScene and other methods call members on m_FadeUI, m_StroyUI,
	/// m_GameNotifyUI, m_InputUI, m_BigSaleUI, m_BonusHeroUI, m_ChatUI, m_InfoUI and
	/// m_EffectNotifyMessage without null checks, so those must be set before those calls run.
	/// </summary>
	public static fcUIL_Login m_LoginUI = null;
	public static fcUIC_Chat m_ChatUI;
	public static fcUIC_Information m_InfoUI;
	public static fcUIC_StoryCutScene m_StroyUI;
	public static fcUIC_GameNotifyMessage m_GameNotifyUI;
	public static fcUIC_InputUI m_InputUI;
	public static fcUIC_FadeInOut m_FadeUI;
	public static fcUIM_Main m_MainUI;
	public static fcUIM_Friend m_FriendUI;
	public static fcUIM_Mail m_MailUI;
	public static fcUIM_Shop m_ShopUI;
	public static fcUIM_Hero m_HeroUI;
	public static fcUIM_Hero_New m_HeroNewUI;
	public static fcUIM_SelectMission m_MissionUI;
	public static fcUIM_Visit m_VisitUI;
	public static fcUIM_VisitPanel m_VisitPanelUI;
	public static fcUIC_EffectNotifyMessage m_EffectNotifyMessage;
	public static fcUIM_Collection m_Collection;
	public static fcUIM_History m_HistoryUI;
	public static fcUIM_Guild m_GuildUI;
	public static fcUIM_Shop_BigSalePanel m_BigSaleUI;
	public static fcUIM_Friend_Invite_Facebook m_FriendInviteUI;
	public static fcUIB_Battle_Notify m_BattleNotify;
	public static fcUIM_Shop_BonusHeroPanel m_BonusHeroUI;
	public static fcUIB_Battle m_BattleUI;
	public static fcUIC_LevelUpReward m_LevelUpReward;
	public static fcUIC_StageRewardMessage m_StageRewardMessage;

	// Main scene's screen indices (fcE_UI_TYPE) and parts as the callers name them
	public static class UIType { public const int Main = (int)global::fcE_UI_TYPE.Main, Shop = (int)global::fcE_UI_TYPE.Shop, Hero = (int)global::fcE_UI_TYPE.Hero, UIHero = Hero; }
	/// <summary>
	/// Alias of UIType.Hero, so both names give the same index into a level's fcUIScene array.
	/// </summary>
	public const int UNI_Hero = UIType.Hero;
	/// <summary>
	/// This nested enum has the same name as the global fcE_UI_TYPE, so inside this class the bare
	/// name means this one; global:: is needed to reach the outer enum, whose Main and Hero values
	/// it copies.
	/// </summary>
	public enum fcE_UI_TYPE { MAIN = (int)global::fcE_UI_TYPE.Main, SKILLSET = (int)global::fcE_UI_TYPE.Hero }
	/// <summary>
	/// Only NONE exists, with value 0, which is the same part number ChangeScene uses by default.
	/// </summary>
	public enum fcE_UI_PART_TYPE { NONE = 0 }

	// Tutorial 
	private bool _bShowClauseUI = false;			// 이용약관 처리여부

	// ReserveHeroMenu
	private fcE_RESERVE_HERO_MENUTYPE _reserveHeroMenu = fcE_RESERVE_HERO_MENUTYPE.None;

	// MessageBox
	private Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> _MsgBoxHandler = null;
	/// <summary>
	/// Tutorial-box callback. ShowTutorialBox registers it with Messenger under its ToString() key
	/// and CloseTutorialBox removes it with the same key; only one handler is tracked at a time.
	/// </summary>
	private Callback _TutorialBoxHandler = null;
	/// <summary>
	/// Single message box shared by all callers. When it is already showing, ShowMessageBox queues
	/// the request in _MessageInfo instead of opening a second box.
	/// </summary>
	private fcUIC_MessageBox _MessageBox = null;
	private fcUIC_TutorialBox _TutorialBox = null;

	private GameObject _TutorialFocus = null;

	private GameObject _goTutorialUICamera = null;	// TutorialMessageBox setting

	/// <summary>
	/// The _org* values are captured once in Init from the tutorial camera, anchor, control panel
	/// and focus panel. SetDefaultTutorialUICamera writes them back after SetTutorialCameraParam or
	/// SetTutorialPanelAnchor has changed the live objects.
	/// </summary>
	private float		_orgTutorialCamOrthographicSize = 0.0f;	// 원래의 카메라 oritho 사이즈
	private Vector3		_orgTutorialCamPos		= new Vector3();	// 원래의 카메라 위치
	private Rect		_orgTutorialCamRect		= new Rect();		// 원래 카메라의 뷰포트

	private UIAnchor.Side _orgTutorialAnchorSide			= UIAnchor.Side.Bottom;	// 원래의 Anchor 위치값
	private UIAnchor.Side _orgTutorialControlPanelSide	= UIAnchor.Side.Center;		// 원래 ControlPanel의 anchor pos
	private Vector3		  _orgTutorialFocusPanelLocalPosition	= new Vector3();	// 원래 FocusPanel의 local pos
	/// <summary>
	/// Reused as the reset position for the tutorial focus panel in SetTutorialPanelAnchor.
	/// </summary>
	private Vector3		  _v3PosZero							= new Vector3(0.0f, 0.0f, 0.0f);	// 위치 0으로 초기화할때 사용

	private GameObject _goCommonUI = null;		// NGUI - UICommon

	/// <summary>
	/// Instance that CreateUI builds from the level's prefab. ReSizeUI and SetCameraRect search it,
	/// and CreateUI destroys it together with _goCommonUI before building the next one.
	/// </summary>
	private GameObject _goCurSceneUI = null;	// NGUI - Current Scene UI
	/// <summary>
	/// Build level seen at the last scene change. It is -1 until the first ChangeScene, so the
	/// first call always counts as a level change and clears the front panel.
	/// </summary>
	private int _iCurScene = -1;

	/// <summary>
	/// Default parent for ShowPopupUI, also returned by GetTempUIPanel. ChangeScene destroys all
	/// its children whenever the loaded level differs from _iCurScene.
	/// </summary>
	private GameObject _goFrontUI = null;		// NGUI - 팝업등 어떠한 상황에서도 가장 앞에 보여야 할 오브젝트들.
										//		  Scene UI가 없어질 경우 함께 없어지기 때문에 임시 공유 객체로 사용하여야 한다. - Layer 8

	public int m_iCurUI = -1;					// 현재 UI 정보 - 업데이트 등에서 사용
	/// <summary>
	/// Part number last passed to the active screen's ChangeScene; RefreshScene applies it again.
	/// </summary>
	private int _iPart = -1;
	/// <summary>
	/// Screen and part before the last change, used by ChangeScene_Prev. m_iPrevUI moves only when
	/// the screen or level changes, while m_iPrevPart moves on every ChangeScene call.
	/// </summary>
	public int m_iPrevUI = -1;					// 이전 UI 정보 - 백버튼 사용
	public int m_iPrevPart = -1;

	// Number Table
	public List<GameObject> m_goNumberTextureList = new List<GameObject>();

	#region MessageInfo

	/// <summary>
	/// FIFO of message boxes waiting for the box to close. Each call to _UpdateMessageInfo shows
	/// and removes at most the head entry.
	/// </summary>
	List<fcUIMessageInfo> _MessageInfo = new List<fcUIMessageInfo>();

	#endregion

	/// <summary>
	/// Texture cache for the string overload of CreateTexture. Entries are added only when that
	/// call passes bPreLoad, and nothing here removes them.
	/// </summary>
	public Dictionary<string, Texture2D> m_mapLoadedTexture = new Dictionary<string, Texture2D>();

	private GameObject _goTutorialControlPanel = null;	// Tutorial Control을 위한 Panel
	private GameObject _goTutorialAnchor = null;	// Tutorial - NGUI Anchor
	private GameObject _goTutorialFocusPanel = null;	// Tutorial -> Focus Panel
	private GameObject _goMainUICamera = null;

	private GameObject _goFrontUI2 = null;

	/// <summary>
	/// Jagged array indexed [build level][screen]. The table in Init sets the per-level lengths,
	/// and _FindSceneObject and the Create*UI helpers fill the slots.
	/// </summary>
	private fcUIScene[][] _listSceneInfo = null;

	private fcUIC_FullScreenBG _scFullScreenBG = null;

	/// <summary>
	/// Both start at 0, so the first Update always sees a size change and runs ReSizeUI and
	/// _ResolutionMode once.
	/// </summary>
	private int _iPrevWidth = 0;
	private int _iPrevHeight = 0;
	private bool _bVerticalMode = false;

	// for Battle Camera Live2D 
	public GameObject m_H_BattleCamera = null;
	public GameObject m_H_BattleCameraEx = null;

	// message box auto close
	private float m_fMessagBoxCloseTime = 0.0f;
	/// <summary>
	/// Auto close: while the simple message is shown, Update adds frame time to m_fMsgAccTime and
	/// closes the box once that sum exceeds m_fMessagBoxCloseTime; a close time of 0 turns this
	/// off. m_bNetDisconnect requests a disconnect right after that auto close.
	/// </summary>
	private float m_fMsgAccTime = 0.0f;
	private bool m_bNetDisconnect = false;

	// Tooltip
	private fcUIC_Tooltip _scTooltip = null;
	private GameObject _goToolTip2Panel = null;
	private fcUIC_Tooltip _scToolTip2 = null;
	private fcUIC_ToolTipWindow _scToolTipWindow = null;
	private fcUIC_OptionPanel _scOptionUI = null;
	private fcE_MISSION_MODE_TYPE m_eMissionType;
	private fcUIC_BattleStartMessage _BattleStartMessage = null;

	private fcContentOpenFocusInfo _contentOpenFocusInfo = new fcContentOpenFocusInfo();

	/// <summary>
	/// Reads activeInHierarchy, so it is false when the box is hidden, when an ancestor is
	/// inactive, and before Init has found the box.
	/// </summary>
	public bool p_bShowMessageBox
	{
		get
		{
			if (_MessageBox != null)
				return _MessageBox.gameObject.activeInHierarchy;

			return false;
		}
	}

	public bool p_bShowTutorialBox
	{
		get
		{
			if (_TutorialBox != null)
				return _TutorialBox.gameObject.activeInHierarchy;

			return false;
		}
	}
	
	public GameObject p_MessageBoxObject
	{
		get
		{
			if (_MessageBox != null)
				return _MessageBox.gameObject;

			return null;
		}
	}

	public bool p_bShowEffectNofityMessage
	{
		get
		{
			if (m_EffectNotifyMessage != null)
				return m_EffectNotifyMessage.gameObject.activeInHierarchy;

			return false;
		}
	}
	
	#region Properties

	public fcUIC_MessageBox p_MessageBox
	{
		get
		{
			return _MessageBox;
		}
	}

	public fcUIC_EffectNotifyMessage p_EffectNotifyMessage
	{
		get{	return m_EffectNotifyMessage;	}
	}

	public fcUIC_TutorialBox p_TutorialBox
	{
		get
		{
			return _TutorialBox;
		}
	}

	public bool p_ShowClauseUI		// 이용약관 출력 여부
	{
		get{	return _bShowClauseUI;	}
		set{	_bShowClauseUI = value;	}
	}
	public fcE_RESERVE_HERO_MENUTYPE reserveHeroMenu
	{
		get{	return _reserveHeroMenu;	}
		set{	_reserveHeroMenu = value;	}
	}

	/// <summary>
	/// These getters return the mission panel only while it is active in the hierarchy. They return
	/// null otherwise, including when m_MissionUI or the panel itself is missing.
	/// </summary>
	public fcUIM_NormalDungeon p_NormalDungeonPanel_IfInActive
	{
		get
		{
			if (null != m_MissionUI
				&& null != m_MissionUI.p_NormalDungeonPanel
				&& m_MissionUI.p_NormalDungeonPanel.gameObject.activeInHierarchy)
			{
				return m_MissionUI.p_NormalDungeonPanel;
			}
			return null;
		}
	}

	public fcUIM_DarkDungeon p_DarkDungeonPanel_IfInActive
	{
		get
		{
			if (null != m_MissionUI
				&& null != m_MissionUI.p_DarkDungeonPanel
				&& m_MissionUI.p_DarkDungeonPanel.gameObject.activeInHierarchy)
			{
				return m_MissionUI.p_DarkDungeonPanel;
			}
			return null;
		}
	}

	public fcUIM_DarkRaid p_DarkRaidPanel_IfInActive
	{
		get
		{
			if (null != m_MissionUI
				&& null != m_MissionUI.p_DarkRaidPanel
				&& m_MissionUI.p_DarkRaidPanel.gameObject.activeInHierarchy)
			{
				return m_MissionUI.p_DarkRaidPanel;
			}
			return null;
		}
	}

	/// <summary>
	/// Same pattern, applied to the history panel held by the battle start message.
	/// </summary>
	public fcUIM_Mission_History p_NormalMissionHistory_IfInActive
	{
		get
		{
			if (null != _BattleStartMessage
				&& null != _BattleStartMessage.p_scHistoryPanel
				&& _BattleStartMessage.p_scHistoryPanel.gameObject.activeInHierarchy)
			{
				return _BattleStartMessage.p_scHistoryPanel;
			}
			return null;
		}
	}

	public GameObject p_TutorialUICamera
	{
		get{	return _goTutorialUICamera;	}
	}

	public GameObject p_goCommonUI 
	{
		get { return _goCommonUI; }
	}
	
	public GameObject p_TutorialControlPanel
	{
		get{	return _goTutorialControlPanel;	}
	}
	
	public GameObject p_TutorialAnchor
	{
		get{	return _goTutorialAnchor;	}
	}
	
	public GameObject p_TutorialFocusPanel
	{
		get{	return _goTutorialFocusPanel;	}
	}

	public GameObject p_MainUICamera
	{
		get{	return _goMainUICamera;	}
		set{	_goMainUICamera = value;	}
	}

	public GameObject p_FrontUI2
	{
		get{	return _goFrontUI2;	}
	}

	public fcUIScene[][] p_listSceneInfo
	{
		get{	return _listSceneInfo;	}
	}
	public int p_iCurScene
	{
		get{	return _iCurScene;	}
	}
	public int p_iPart
	{
		get{	return _iPart;	}
	}
	public bool p_bVerticalMode
	{
		get{	return _bVerticalMode;	}
	}

	public fcUIC_Tooltip p_scTooltip
	{
		get { return _scTooltip; }
	}

	public fcUIC_Tooltip p_scToolTip2
	{
		get { return _scToolTip2; }
	}

	public fcUIC_ToolTipWindow p_scToolTipWindow
	{
		get { return _scToolTipWindow; }
	}

	public fcUIC_OptionPanel p_scOptionUI
	{
		get { return _scOptionUI; }
	}

	public fcE_MISSION_MODE_TYPE p_eMissionType
	{
		get { return m_eMissionType; }
		set { m_eMissionType = value; }
	}

	public fcUIC_BattleStartMessage p_BattleStartMessage
	{
		get { return _BattleStartMessage; }
	}

	public bool m_bFirstInNewContinent = false;

	// shop
	public bool m_bIsProcessingUI = false;	// 상점 이펙트표시 중인지..
	public fcUIM_Shop_ItemInfo m_ShopItemInfo = null;
	public bool m_bUpdateEffectNotify = false;
	fcUIM_Shop_Recommedation _ShopRecommendationUI = null;

	public fcUIM_Shop_Recommedation p_ShopRecommendationUI
	{
		get { return _ShopRecommendationUI; }
	}
	
	#endregion

	private bool _isChangeServerList = false;
	public bool isChangeServerList {
		get { return _isChangeServerList; }
		set { _isChangeServerList = value; }
	}

	public fcContentOpenFocusInfo contentOpenFocusInfo
	{
		get { return _contentOpenFocusInfo; }
	}
	
	fcDataInfoPlanet _dataInfoPlanet_NormalDungeon;
	public fcDataInfoPlanet p_DataInfoPlanet_NormalDungeon
	{
		get{ return _dataInfoPlanet_NormalDungeon; }
	}

	bool _isEnableStageOpenAnimation = false;
	public bool p_isEnableStageOpenAnimation
	{
		get { return _isEnableStageOpenAnimation; }
		set { _isEnableStageOpenAnimation = value; }
	}

	/// <summary>
	/// Loads one dynamic font and applies it to three UIFont prefabs. Each of them also gets a
	/// replacement UIFont taken from a second prefab; the three blocks differ only in the prefab
	/// names.
	/// </summary>
	void _InitFontLoad()
	{
		Font dynamicFont = fcSingleton<fcResourceManager>.Instance.Load("NotoSansCJKjp-Bold.ttf", typeof(Font)) as Font;

		GameObject FontObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("FontObject");
		UIFont uiFont = FontObject.GetComponent<UIFont>();
		GameObject FontInfoObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("__Font_25");
		uiFont.replacement = FontInfoObject.GetComponent<UIFont>();
		uiFont.dynamicFont = dynamicFont;
		
		FontObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("FontObjectUI");
		uiFont = FontObject.GetComponent<UIFont>();
		FontInfoObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("__Font_UI_20");
		uiFont.replacement = FontInfoObject.GetComponent<UIFont>();
		uiFont.dynamicFont = dynamicFont;
		
		FontObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("FontObjectUI30");
		uiFont = FontObject.GetComponent<UIFont>();
		FontInfoObject = fcSingleton<fcResourceManager>.Instance.LoadPrefab("__Font_UI_30");
		uiFont.replacement = FontInfoObject.GetComponent<UIFont>();
		uiFont.dynamicFont = dynamicFont;
	}

	/// <summary>
	/// Order matters here: every early return leaves the later fields unset, and the tutorial,
	/// culling-mask and scene-array steps rely on objects found just before them. Init must run
	/// before CreateUI, which writes into _listSceneInfo.
	/// </summary>
	public void Init()
	{
		_InitFontLoad();
		
		// Adds a fresh fcUIC_MessageBox to the scene object named MessageBox and hides it. If that
		// object is missing, Init stops here and nothing else is set up.
		_MessageBox = _AddComponentUIObject<fcUIC_MessageBox>("MessageBox", false);
		if (_MessageBox == null)
			return;

        // The ref overload searches only while the field is still null, so a second Init keeps the
        // cached tooltip; the Close call hides it either way.
        fcUIManager.Instance.FindComponent<fcUIC_Tooltip>(
            "UITooltip",
            ref _scTooltip);
		CloseTooltip();
		// May be null; SetActive and CloseTooltip2 both accept a missing panel.
		_goToolTip2Panel = GameObject.Find("UITooltipPanel2");
		fcUIManager.Instance.FindComponent<fcUIC_Tooltip>(
            "UITooltip2",
            ref _scToolTip2);
		CloseTooltip2();
		fcUIManager.Instance.FindComponent<fcUIC_ToolTipWindow>(
			"InformationPanel",
			ref _scToolTipWindow);
		CloseToolTipWindow();

		fcUIManager.Instance.FindComponent<fcUIC_OptionPanel>(
			"OptionPanel",
			ref _scOptionUI);
		// OptionPanel and BattleStartMessage are used right after lookup without null checks, so
		// both must be found.
		_scOptionUI.SetShow(false);

		this.FindComponent<fcUIC_BattleStartMessage>(
			"BattleStartMessage",
			ref _BattleStartMessage);
		_BattleStartMessage.Close();

		this.FindComponent<fcUIM_Shop_Recommedation>(
			"Popup_Recommendation",
			ref _ShopRecommendationUI);
		// The Unity bool conversion skips the hide when the recommendation popup was not found.
		if (_ShopRecommendationUI)
			_ShopRecommendationUI.Show(false);

		_TutorialBox = _AddComponentUIObject<fcUIC_TutorialBox>("TutorialBox", false);
		if (_TutorialBox == null)
			return;

		// GameObject.Find returns only active objects, so TutorialUI must be active at this point
		// for the tutorial camera backups to be taken.
		GameObject findTutorialUI = GameObject.Find("TutorialUI");
		if (findTutorialUI != null)
		{
			// TutorialUICamera
			_goTutorialUICamera = FindRealChild(findTutorialUI, "Camera");	// Tutorial UI Camera -> 이 object가 Hierachy의 최 상위에 있기 때문에 Find보다 FindRealChild를 이용한다.
			if (null != _goTutorialUICamera)
			{
				_orgTutorialCamPos		= _goTutorialUICamera.GetComponent<Camera>().transform.position;	// camera pos 백업
				_orgTutorialCamOrthographicSize		= _goTutorialUICamera.GetComponent<Camera>().orthographicSize;	// camera orthographicSize 백업
				_orgTutorialCamRect					= _goTutorialUICamera.GetComponent<Camera>().rect;				// camera viewport 백업
				
				
				// The anchor, control panel and focus panel are searched under the camera and used
				// without null checks, so all three must exist once the camera is found.
				_goTutorialAnchor = FindChild(_goTutorialUICamera, "Anchor");	// anchor
				_orgTutorialAnchorSide = _goTutorialAnchor.GetComponent<UIAnchor>().side;

				GameObject tempGoTutoControlPanel = FindChild(_goTutorialUICamera, "TutorialControlPanel");
				_orgTutorialControlPanelSide = tempGoTutoControlPanel.GetComponent<UIAnchor>().side;

				_goTutorialFocusPanel = FindChild(_goTutorialUICamera, "TutorialFocusPanel");
				_orgTutorialFocusPanelLocalPosition = _goTutorialFocusPanel.transform.localPosition;
			}
		}
		// A missing camera is only logged. SetTutorialPanelAnchor and SetDefaultTutorialUICamera
		// check the camera and then do nothing.
		if (_goTutorialUICamera == null)
			fcDebug.LogError("fcUIManager : not found tutorial camera object!!!", "None");

		// _FindUIObject searches only while the field is still null, then forces the active state.
		// TutorialFocus, UICommon and FrontUIPanel2 end hidden; FrontUIPanel ends visible.
		if (!_FindUIObject(ref _TutorialFocus, "TutorialFocus", false))
			return;

		if (!_FindUIObject(ref _goCommonUI, "UICommon", false))
			return;

		if (!_FindUIObject(ref _goFrontUI, "FrontUIPanel", true))	// Scene 변경시 가장 앞에 남아야 할 Object
			return;

		if (!_FindUIObject(ref _goFrontUI2, "FrontUIPanel2", false)) // Message Box
			return;

		// Message Box 
		if (null == _goFrontUI2.transform.parent.gameObject.GetComponent<fcUICullingMaskControl>())
		{
			// Added to the parent of FrontUIPanel2 only when missing, so a repeated Init does not
			// stack a second fcUICullingMaskControl.
			_goFrontUI2.transform.parent.gameObject.AddComponent<fcUICullingMaskControl>();
		}
		
		// Init rebuilds the scene array from scratch, so any screens found by an earlier CreateUI
		// must be found again.
		if (_listSceneInfo != null)
		{
			// Reset
			_listSceneInfo = null;
		}

		#region Initialize
		// Slot counts per build level. Level 2 gets 11 slots: indices 0 to 7 filled by
		// _FindSceneObject, plus 8 for guild, 9 for friend invite and 10 for hero. Every other
		// level gets one slot. The loop reads one entry per level in Application.levelCount.
		int[] iSceneCount = {1, 1, 11, 1, 1, 1, 1, 1, 1}; 
		_listSceneInfo = new fcUIScene[Application.levelCount][];
		for (int i=0; i<Application.levelCount; i++)
		{
			int iScene = iSceneCount[i];
			_listSceneInfo[i] = new fcUIScene[iScene];
		}
		#endregion

		// Found once here; the SetShowFullScreenPanel overloads repeat this lookup if the field is
		// still null.
		if (_scFullScreenBG == null)
		{
			fcUIManager.Instance.FindComponent<fcUIC_FullScreenBG>(
				"FullScreenBG",
				ref _scFullScreenBG);
		}

		// After the number sprites are built, the fade screen is initialised and hidden. The
		// story, notice, input, big-sale and bonus-hero popups also start hidden.
		CreateNumberObject();
		m_FadeUI.SceneInit();
		SetActive(m_FadeUI.gameObject, false);

		m_StroyUI.Hide();
		m_GameNotifyUI.GameMessageHide();
		m_InputUI.Show(false);
		m_BigSaleUI.Show(false, false);
		m_BonusHeroUI.Show(false, false);

		// When the control panel is missing, Init returns before the planet lookup below.
		_goTutorialControlPanel = GameObject.Find("TutorialControlPanel");
		if (_goTutorialControlPanel == null)
		{
			fcDebug.LogError("Not Found TutorialControlPanel!", "None");
			return;
		}

		SetActive(_goTutorialControlPanel, false);
		
		// Caches the planet record with key 9; p_NormalDungeonCount reads its mission count.
		_dataInfoPlanet_NormalDungeon = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(9, fcE_DATAINFO_TYPE.Planet);
	}

	// Create Number GameObject
	public void CreateNumberObject()
	{
		// Runs only while the list is empty, so repeated calls keep the first set. It adds eleven
		// hidden UISprite objects under NumberTexture, all using that object's atlas: list index
		// i, for i from 0 to 9, uses sprite UI_Numeral_i, and index 10 uses UI_Numeral_10.
		if (m_goNumberTextureList.Count == 0)
		{
			GameObject goSearch = GameObject.Find("NumberTexture");
			if (goSearch == null)
			{
				fcDebug.LogError("Failed find NumberTexture!", "None");
				return;
			}

			fcUINumberAltas Num = goSearch.GetComponent<fcUINumberAltas>();
			for (int index = 0; index < 10; ++index)
			{
				GameObject goNumberObject = new GameObject();
				UISprite sc = goNumberObject.AddComponent<UISprite>();
				sc.atlas = Num.m_atlas;
				sc.spriteName = "UI_Numeral_" + index;
				goNumberObject.SetActive(false);
				m_goNumberTextureList.Add(goNumberObject);

				goNumberObject.transform.parent = goSearch.transform;
			}

			GameObject percentObject = new GameObject();
			UISprite scPercent = percentObject.AddComponent<UISprite>();
			scPercent.atlas = Num.m_atlas;
			scPercent.spriteName = "UI_Numeral_10";
			percentObject.SetActive(false);
			m_goNumberTextureList.Add(percentObject);
			percentObject.transform.parent = goSearch.transform;
		}
	}

	#region AddComponents

	// Common UI Object - bActive false인 경우 이쪽으로 넣어야 방어 할 수 있다. -> scene 객체를 사용하도록 처리 수정
	bool _FindUIObject(ref GameObject go, string strName, bool bActive)
	{
		// The lookup runs only when go is null, and GameObject.Find skips inactive objects, so an
		// object has to be active at this first call. Once it is cached, only the active state is
		// set. Returns false only when the lookup fails.
		if (go == null)
		{
			go = GameObject.Find(strName);
			if (go == null)
			{
				fcDebug.LogError("Failed Find (" + strName + ")", "None");
				return false;
			}
		}
		
		SetActive(go, bActive);
		return true;
	}
	/// <summary>
	/// Always adds a new T to the named object, even if it already has one. Returns null when the
	/// object is missing.
	/// </summary>
	T _AddComponentUIObject<T>(string strName, bool bActive) where T : Behaviour
	{
		T tInfo = null;
		
		GameObject go = GameObject.Find(strName);
		if (go == null)
		{
			fcDebug.LogError("Failed Find (" + strName + ")", "None");
			return null;
		}
		tInfo = go.AddComponent<T>();
		if (tInfo == null)
		{
			fcDebug.LogError("Failed Find component(" + strName + ")", "None");
			return null;
		}

		SetActive(tInfo.gameObject, bActive);
		return tInfo;
	}
	#endregion

	/// <summary>
	/// Runs every frame. The size is compared with the last seen values, so the resize work happens
	/// only on a change.
	/// </summary>
	public void Update()
	{
		if (_iPrevWidth != Screen.width || _iPrevHeight != Screen.height)
		{
			ReSizeUI();

			// The flag is true in portrait (height greater than width); _ResolutionMode passes the
			// change on to the active screen.
			_ResolutionMode((Screen.height > Screen.width));

			_iPrevWidth = Screen.width;
			_iPrevHeight = Screen.height;
		}

		// Checked every frame, so a queued message appears as soon as the box becomes inactive,
		// even if something hid it without calling CloseMessageBox.
		_UpdateMessageInfo();
		
		// message box auto close
		if (m_fMessagBoxCloseTime > 0.0f)
		{
			// Time counts only while the simple message is active. Example: with a close time of 3
			// at 60 frames per second, the box closes on the first frame where the sum exceeds 3,
			// which is frame 181.
			if (_MessageBox.p_IsSimpleMessageActive)
			{
				m_fMsgAccTime += Time.deltaTime;
				if (m_fMsgAccTime > m_fMessagBoxCloseTime)
				{
					CloseMessageBox();
	
					// auto close후에 초기화해줘야함..
					m_fMsgAccTime = 0.0f;
					// The disconnect runs after the box is closed, and the flag is cleared so it
					// happens once per auto-closed message.
					if (m_bNetDisconnect)
					{
						fcNetManager.Instance.Disconnect(11, true);
						m_bNetDisconnect = false;						
					}
				}
			}
		}
	}


	/// <summary>
	/// Shows at most one queued message per call, and only while the box is inactive.
	/// ShowMessageBox then sees the box inactive, so the entry is not queued again.
	/// </summary>
	void _UpdateMessageInfo()
	{
		// MessageBox가 꺼져 있으면
		if (_MessageInfo.Count > 0
			&& _MessageBox.gameObject.activeInHierarchy == false)
		{
			// The head is read first and removed only after ShowMessageBox has used it.
			fcUIMessageInfo Info = _MessageInfo[0];
			ShowMessageBox(
				Info.m_strMsg
				, Info.m_eType, Info.m_Handler
				, Info.m_fCloseTime, Info.m_bNetDisconnect
				, false);
			_MessageInfo.RemoveAt(0);
		}
	}
	// UI Components 가져오기
	public T FindComponent<T>(
		string strName, ref T uiInfo, bool bAddComponent = false) where T : Component
	{
		// A non-null uiInfo is returned as it is, so callers pass a field to cache the result.
		// Otherwise the search tries an active scene object with that name, then LoadPrefab with
		// the same name.
		if (uiInfo == null)
		{
			GameObject uiGo = GameObject.Find(strName);
			if (uiGo == null)
			{
				uiGo = fcResourceManager.Instance.LoadPrefab(strName);
				
				if (uiGo == null)
				{
					fcDebug.LogError("Not found GameObject : " + strName, "None");
					return null;
				}
			}
			
			uiInfo = uiGo.GetComponent<T>();
			// With bAddComponent false, a missing component is logged and null is returned; with
			// true, it is added silently.
			if (!bAddComponent)
			{
				if (uiInfo == null)
				{
					fcDebug.LogError("Not found Component of " + strName, "None");
					return null;
				}
			}
			else
			{
				if (uiInfo == null && bAddComponent)
					uiInfo = uiGo.AddComponent<T>();
			}
		}

		return uiInfo;
	}

	// NGUI Panel 하위의 Object 가져오기
	public T FindComponent<T>(
		GameObject goParent, string strName, ref T uiInfo, bool bAddComponent = false) where T : Component
	{
		// Same caching rule, but the search uses FindChild under goParent, and a missing child
		// returns null without logging.
		if (uiInfo == null)
		{
			GameObject uiGo = FindChild(goParent, strName);
			if (uiGo == null)
			{
				return null;
			}
			
			uiInfo = uiGo.GetComponent<T>();
			if (!bAddComponent)
			{
				if (uiInfo == null)
				{
					fcDebug.LogError("Not found Component of " + strName, "None");
					return null;
				}
			}
			else
			{
				if (uiInfo == null && bAddComponent)
					uiInfo = uiGo.AddComponent<T>();
			}
		}
		return uiInfo;
	}

	/// <summary>
	/// Depth-first, parent before children, including goParent itself. Results are appended, so the
	/// caller must clear the list between searches, as ReSizeUI does.
	/// </summary>
	public void FindComponents<T>(GameObject goParent, ref List<T> componentList) where T : Component
	{
		if (null == goParent)
			return;

		T tempT = goParent.GetComponent<T>();
		if (tempT != null)
		{
			componentList.Add(tempT);
		}

		foreach (Transform child in goParent.transform)
		{
			if (null == child)
				continue;

			FindComponents<T>(child.gameObject, ref componentList);
		}

		return;
	}

	/// <summary>
	/// Starts at goChild's parent, not at goChild, and climbs until it finds a T or passes the
	/// root. A non-null uiInfo skips the search.
	/// </summary>
	public T FindComponentInParent<T>(
		GameObject goChild, ref T uiInfo) where T : Component
	{
		if (uiInfo == null)
		{
			GameObject goParent = goChild.transform.parent != null ? goChild.transform.parent.gameObject : null;
			while (goParent != null)
			{
				uiInfo = goParent.GetComponent<T>();
				if (uiInfo != null)
					break;

				goParent = goParent.transform.parent != null ? goParent.transform.parent.gameObject : null;
			}
		}

		return uiInfo;
	}
	
	/// <summary>
	/// Null-tolerant wrapper, used throughout so that missing optional objects do not throw.
	/// </summary>
	public void SetActive(GameObject obj, bool bActive)
	{
		if (obj == null)
			return;

		obj.SetActive(bActive);
	}
	
	/// <summary>
	/// Sets obj and its direct children only; deeper descendants keep their own active flags.
	/// </summary>
	public void SetActiveRecursive(GameObject obj, bool bActive)
	{
		if (obj == null)
			return;
		
		obj.SetActive(bActive);

		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;

			SetActive(child.gameObject, bActive);
		}

		return;
	}

	/// <summary>
	/// Unlike SetActiveRecursive, this recurses through every descendant. ChangeParent uses it so
	/// that a moved object takes the layer of its new parent.
	/// </summary>
	public void SetLayer(GameObject obj, int newLayer)
	{
		if (null == obj)
			return;
		
		obj.layer = newLayer;
		
		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;
			
			SetLayer(child.gameObject, newLayer);
		}
		
		return;
	}

	/// <summary>
	/// Returns the nearest ancestor with that name, never obj itself, or null when there is none.
	/// </summary>
	public GameObject FindParent(GameObject obj, string strParentName)
	{
		if (obj == null)
			return null;

		// 부모 Object가 없을 경우
		if (obj.transform.parent == null)
			return null;

		GameObject parent = obj.transform.parent.gameObject;
		if (parent.name == strParentName)
			return parent;

		return FindParent(parent, strParentName);
	}
	
	/// <summary>
	/// Depth-first search. It returns obj itself when its name matches, otherwise the first match
	/// in pre-order among all descendants.
	/// </summary>
	public GameObject FindChild(GameObject obj, string strName, bool bNested = false)
	{
		if (null == obj)
			return null;

		if (obj.name == strName)
			return obj;
			
		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;

			// Recursive calls pass bNested true, so only the outermost call falls back to
			// Transform.Find.
			GameObject thisObj = FindChild(child.gameObject, strName, true);
			if (thisObj != null)
				return thisObj;
		}

		// Not among the children: the engine's own lookup answers (an object of the unwritten scene).
		Transform found = bNested ? null : obj.transform.Find(strName);
		// Transform.Find also accepts a slash-separated path, so at the top level a name such as
		// Parent/Child can still resolve even though no single object has that name.
		return found == null ? null : found.gameObject;
	}

	/// <summary>
	/// Checks direct children only, unlike FindChild. Init uses it for the tutorial camera so that
	/// an object named Camera deeper in an earlier child's subtree is not returned first.
	/// </summary>
	public GameObject FindRealChild(GameObject obj, string strName)
	{
		if (null == obj)
			return null;
		
		foreach (Transform child in obj.transform)
		{
			if (null != child
				&& child.name == strName)
			{
				return child.gameObject;
			}
		}

		// Not among the children: the engine's own lookup of a direct child answers (an object of the unwritten scene).
		Transform found = obj.transform.Find(strName);
		// Falls back to Transform.Find, which also resolves a slash-separated path.
		return found == null ? null : found.gameObject;
	}


	/// <summary>
	/// Collects every match, obj included, and appends to childList without clearing it.
	/// </summary>
	public void FindChilds(GameObject obj, string strName, ref List<GameObject> childList)
	{
		if (null == obj)
			return;
			
		if (obj.name == strName)
			childList.Add(obj);

		foreach (Transform child in obj.transform)
		{
			if (null == child)
				continue;

			FindChilds(child.gameObject, strName, ref childList);				
		}
		
		return;
	}

	#region ShowMessageBox

	public void ShowMessageBox(
		string strMsg
		, fcE_MESSAGEBOX_TYPE eType = fcE_MESSAGEBOX_TYPE.OK
		, Callback<fcE_MESSAGEBOX_CONFIRM_TYPE> Handler = null
		, float fCloseTime = 0.0f
		, bool bNetDisconnect = false
		, bool isShowShopBuyCountResetTime = false
		)
	{
		// 출석부가 출력중이라면,, 출석부를 닫아줌
		if (null != m_MainUI
			&& null != m_MainUI.p_scNoticePanel
			&& m_MainUI.p_scNoticePanel.gameObject.activeSelf)
		{
			// Any open notice panel is closed before the message box logic runs.
			m_MainUI.p_scNoticePanel.Show(false, fcE_POPUPTYPE.Notice);
		}

		if (_MessageBox.gameObject.activeInHierarchy)
		{
            // Trace: the box shows A and B arrives. CloseMessageBox hides A and pumps the queue.
            // If the queue was empty, B is queued and the next Update shows it. If C was already
            // queued, C opens right away inside CloseMessageBox and B waits behind it.
            CloseMessageBox();

            fcUIMessageInfo Info = new fcUIMessageInfo();
            Info.m_strMsg = strMsg;
            Info.m_eType = eType;
            Info.m_Handler = Handler;
            Info.m_fCloseTime = fCloseTime;
            Info.m_bNetDisconnect = bNetDisconnect;
            Info.m_isShowShopBuyCountResetTime = isShowShopBuyCountResetTime;
            _MessageInfo.Add(Info);
			return;
		}

		// The listener key is Handler.ToString(). CloseMessageBox removes it with the same key and
		// delegate, so each registration is paired with one removal.
		_MsgBoxHandler = Handler;
		if (Handler != null)
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.AddListener(Handler.ToString(), Handler);

        _MessageBox.Message(strMsg, eType, Handler, isShowShopBuyCountResetTime);
		// The close time and disconnect flag apply to this message only, and the elapsed time
		// restarts at 0.
		m_fMessagBoxCloseTime = fCloseTime;

		m_fMsgAccTime = 0.0f;
		m_bNetDisconnect = bNetDisconnect;

		// 보상메세지 박스가 켜져있을 경우에는 끈다.
		if (null != p_BattleStartMessage)
		{
			if (p_BattleStartMessage.gameObject.activeInHierarchy)
				p_BattleStartMessage.Close();
		}
	}

	/// <summary>
	/// Bypasses the queue and the handler registration, and clears the auto-close time so Update
	/// never closes a timer box.
	/// </summary>
	public void ShowTimerMessageBox(int iTime)
	{
		SetActive(_MessageBox.gameObject, true);
		_MessageBox.TimerMessage(iTime);
		m_fMessagBoxCloseTime = 0.0f;
	}

	/// <summary>
	/// Order: hide, drop the listener, then pump the queue, so a waiting message opens immediately;
	/// the tutorial manager is told last.
	/// </summary>
	public void CloseMessageBox()
	{
		_MessageBox.Show(false);
		if (_MsgBoxHandler != null)
		{
			Messenger<fcE_MESSAGEBOX_CONFIRM_TYPE>.RemoveListener(_MsgBoxHandler.ToString(), _MsgBoxHandler);
			_MsgBoxHandler = null;
		}
		_UpdateMessageInfo();

		fcSingleton<fcTutorialManager>.Instance.CloseMessageBox();
	}

	#endregion

	#region Tutorial

	public void ShowTutorialBox(
		string strMsg, bool bUseBG = true, Callback Handler = null, bool bAutoClose = false, string strFaceName = null, string strBgName = null, fcE_Scenario_Image_Align align = fcE_Scenario_Image_Align.Right)
	{
		// An open tutorial box is closed first, so its handler is unregistered before the new one
		// is registered.
		if (_TutorialBox.gameObject.activeInHierarchy)
		{
			CloseTutorialBox();
		}

		// Moves the control panel to the centre and the anchor to the bottom, and resets the focus
		// panel position to zero.
		SetTutorialPanelAnchor(UIAnchor.Side.Center, UIAnchor.Side.Bottom);
		_TutorialBox.SetMessage(strMsg, Handler, bAutoClose, strFaceName, align, strBgName);

		_TutorialBoxHandler = Handler;
		if (_TutorialBoxHandler != null)
			Messenger.AddListener(_TutorialBoxHandler.ToString(), _TutorialBoxHandler);

		SetActive(_TutorialBox.gameObject, true);

		// When bUseBG is false, SetShowFullScreenPanel enables the message-box layer camera again.
		// The EnableUI call after it must therefore come second, so that camera ends disabled in
		// both cases.
		SetShowFullScreenPanel(bUseBG, _TutorialBox.gameObject.layer);
		EnableUI(false, fcGAME_TYPE.iMessageBox_DisableLayer);
	}

	public void CloseTutorialBox()
	{
		// Hides the background on layer 8, which already enables the layer camera again; the
		// explicit EnableUI below does the same.
		SetShowFullScreenPanel(false, 8);
		SetActive(_TutorialBox.gameObject, false);

		EnableUI(true, fcGAME_TYPE.iMessageBox_DisableLayer);
		if (_TutorialBoxHandler != null)
		{
			Messenger.RemoveListener(_TutorialBoxHandler.ToString(), _TutorialBoxHandler);
			_TutorialBoxHandler = null;
		}
	}

	public void ShowTutorialFocus(float fPosX, float fPosY, bool bReverse)
	{																		   
		_TutorialFocus.SetActive(true);
		// Positions the focus in world space with z at -1 and clears any rotation left from an
		// earlier use.
		_TutorialFocus.transform.position = new Vector3(fPosX, fPosY, -(1.0f));

		_TutorialFocus.transform.rotation = Quaternion.identity;
		
	}
	
	public void CloseTutorialFocus()
	{
		if (_TutorialFocus != null)	
		    _TutorialFocus.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Showing the background disables the UICamera on the message-box layer, and hiding it enables
	/// that camera again, so the two always toggle together.
	/// </summary>
	public void SetShowFullScreenPanel(bool bShow, int iLayer = 8)
	{
		if (_scFullScreenBG == null)
		{
			fcUIManager.Instance.FindComponent<fcUIC_FullScreenBG>(
				"FullScreenBG", 
				ref _scFullScreenBG);
		}

		_scFullScreenBG.SetShow(bShow, iLayer);
		EnableUI(!bShow, fcGAME_TYPE.iMessageBox_DisableLayer);

		// Only on level 2, screen 0, is hero picking tied to the background: off while it is
		// shown, on when it is hidden.
		if (_iCurScene == 2 && m_iCurUI == 0)	// 메인씬인 경우
		{
			fcMainSceneManager.Instance.p_bPickHero = !bShow;	// 펜팝업상태에서 나갔을때 FullScreen이 꺼지면서 bPickHero가 true가 됨..	
		}
	}

	/// <summary>
	/// Unlike the layer overload, this one leaves UICamera state and hero picking untouched.
	/// </summary>
	public void SetShowFullScreenPanel(bool bShow, GameObject goBGUI)
	{
		if (_scFullScreenBG == null)
		{
			fcUIManager.Instance.FindComponent<fcUIC_FullScreenBG>(
				"FullScreenBG",
				ref _scFullScreenBG);
		}
		
		_scFullScreenBG.SetShow(bShow, goBGUI);
	}

	public void SetShowFullScreenPanelCustom(bool bShow, bool bAutoOnoff = false, string strText = "Stage01_Kepler22b.png")
	{
		if (_scFullScreenBG == null)
		{
			fcUIManager.Instance.FindComponent<fcUIC_FullScreenBG>(
				"FullScreenBG", 
				ref _scFullScreenBG);
		}
		
		_scFullScreenBG.SetShow(bShow, bAutoOnoff, strText);
	}

	public void SetFullScreenBGLutTexture(int cameraNum, string textureName)
	{
		if (_scFullScreenBG == null)
		{
			fcUIManager.Instance.FindComponent<fcUIC_FullScreenBG>(
				"FullScreenBG",
				ref _scFullScreenBG);
		}
		
		_scFullScreenBG.SetLutTexture(cameraNum, textureName);
	}

	public GameObject GetTempUIPanel()
	{
	    return _goFrontUI;
	}

	public void ShowPopupUI(GameObject goUI, bool bShow, bool bFullBG = true, GameObject goParent = null)
	{
		// Reparents the popup under the front panel unless goParent is given; the popup takes its
		// new parent's layer.
		ChangeParent(goUI, goParent == null ? _goFrontUI : goParent);
		// The background follows bShow only when bFullBG is set. Otherwise it is hidden, which
		// also enables the message-box layer camera again.
		if (bFullBG)
		{
			SetShowFullScreenPanel(bShow, goUI.layer);
		}
		else
		{
			SetShowFullScreenPanel(false, goUI.layer);
		}

		// ChangeParent leaves goUI active, so this final call sets the requested state.
		SetActive(goUI, bShow);
	}

	#region ETC
	// 부모 Panel, 또는 Camera 설정
	public void ChangeParent(GameObject go, GameObject goParent, bool isFixedTransform = false)
	{
		// Does nothing if either object is null. Otherwise go ends active on the new parent's
		// layer, whatever its state was before.
		if(go == null || goParent == null)
			return;		

		// Local values are saved first because assigning transform.parent keeps the world
		// position, which changes localPosition and localScale. They are restored only when
		// isFixedTransform is set.
		Vector3 v3TargetScale = go.transform.localScale;
		Vector3 v3TargetPos = go.transform.localPosition;

		SetActive(go, false);

		go.transform.parent = goParent.transform;
		SetLayer(go, goParent.layer);

		SetActive(go, true);

		// 시나리오에서 ui 갱신하면서 스케일, 위치가 변하는 방지
		if (isFixedTransform)
		{
			go.transform.localPosition = v3TargetPos;
			go.transform.localScale = v3TargetScale;
		}
	}
	
	/// <summary>
	/// Adds or removes one layer bit in the event mask. Example: iMaskLayer 8 sets or clears 1
	/// &lt;&lt; 8 = 256 and leaves the other layers' bits as they were.
	/// </summary>
	public void EnableUI(bool bEnable, int iCamLayer, int iMaskLayer)
	{
		Camera cam = NGUITools.FindCameraForLayer(iCamLayer);
		if (cam)
		{
			UICamera uiCam = cam.GetComponent<UICamera>();
			
			if (uiCam)
			{
				if(bEnable)
					uiCam.eventReceiverMask |= (1 << iMaskLayer);
				else
					uiCam.eventReceiverMask &= ~(1 << iMaskLayer);
			}
		}
	}
	
	// 특정 카메라의 UICamera Enable 처리
	public void EnableUI(bool bEnable, int iCamLayer)
	{
		// Turns the whole UICamera on or off for the camera that renders iCamLayer. Nothing
		// happens if no camera or no UICamera is found.
		Camera cam = NGUITools.FindCameraForLayer(iCamLayer);
		if (cam)
		{
			UICamera uiCam = cam.GetComponent<UICamera>();
			
			if (uiCam)
			{
				uiCam.enabled = bEnable;
			}
		}
	}
	
	// 여러 카메라의 UICamera Enable 처리
	public void EnableUI(bool bEnable, int[] iCamLayerList)
	{
		// Same as the single-layer overload, applied to each layer in the list.
		for (int i = 0; i < iCamLayerList.Length; i++)
		{
			Camera cam = NGUITools.FindCameraForLayer(iCamLayerList[i]);
			if (cam)
			{
				UICamera uiCam = cam.GetComponent<UICamera>();
				
				if (uiCam)
				{
					uiCam.enabled = bEnable;
				}
			}
		}
	}

	/// <summary>
	/// State shared by EnableOnlyUI and ClearOnlyUI: the object lifted for the tutorial and its
	/// original parent.
	/// </summary>
	GameObject _goTempUI = null;
	GameObject _goTempParent = null;

	/// <summary>
	/// goUI must have a parent, because that parent is stored for ClearOnlyUI to restore. The
	/// control panel is activated and passed goUI along with the focus flags.
	/// </summary>
	public void EnableOnlyUI(GameObject goUI, bool bDelayFocus = false, bool bReverseFocus = false)
	{
		_goTempUI = goUI;
		_goTempParent = _goTempUI.transform.parent.gameObject;

		SetActive(_goTutorialControlPanel, true);
		fcUIC_TutorialControlPanel ScControl = _goTutorialControlPanel.GetComponent<fcUIC_TutorialControlPanel>();
		ScControl.DelayEnableControl(goUI, _goTutorialControlPanel, bDelayFocus, bReverseFocus);
		
		fcDebug.Log("EnableOnlyUI : (" + _goTempUI.name + ")" + "(" + System.DateTime.Now.ToString() + ")", "None");
	}

	/// <summary>
	/// Does nothing unless EnableOnlyUI has run since the last clear. It hides the control panel,
	/// moves the object back under its saved parent, and hides the background on the control
	/// panel's layer.
	/// </summary>
	public void ClearOnlyUI()
	{
		if (_goTempUI == null)
			return;

		SetActive(_goTutorialControlPanel, false);
		
		ChangeParent(_goTempUI, _goTempParent);
		SetShowFullScreenPanel(false, _goTutorialControlPanel.layer);

		_goTempUI = null;
		_goTempParent = null;
	}
	#endregion // ETC

	public void CreateUI(string strPrefabName)
	{
		// 기존 UI 정보 제거
		if (_goCurSceneUI != null)
		{
			// Both old roots are destroyed only when a scene UI exists. Destroy is deferred to the
			// end of the frame, so the old objects still exist for the rest of this call.
			GameObject.Destroy(_goCommonUI);
			GameObject.Destroy(_goCurSceneUI);
		}

		// prefab 로드
		GameObject goInfo = fcResourceManager.Instance.LoadPrefab(strPrefabName);

		// The instance is renamed to the prefab name so that later lookups by name match it, not a
		// name with (Clone) appended.
		_goCurSceneUI = GameObject.Instantiate(goInfo) as GameObject;
		_goCurSceneUI.name = goInfo.name;
		
		// 각 UIScene Component
		_FindSceneObject(Application.loadedLevel);


		// Resetting to -1 makes the next ChangeScene treat its screen as new and lets CloseScene
		// skip the old index.
		m_iCurUI = -1;

		// Resizing runs after the screens are found, so the new UI gets screen-rate sizes and
		// camera rects straight away.
		ReSizeUI();
	}

	/// <summary>
	/// Fills _listSceneInfo[iLevel] by object name; levels 3, 5 and 7 get nothing here.
	/// FindComponent skips slots that are already set.
	/// </summary>
	void _FindSceneObject(int iLevel)
	{
		switch(iLevel)
		{
		case 1:
			this.FindComponent<fcUIScene>("UIL_Login", ref _listSceneInfo[iLevel][0]);
			break;

		// On level 2, slots 0 to 7 must be found first. CreateGuildUI and CreateFriendInviteUI
		// parent their objects the same way as slot 0, and CreateRaidUI parents like slot 2 and
		// uses m_MissionUI.
		case 2:
			// 각 UI Prefab Load & Scene Script
			this.FindComponent<fcUIScene>("UIM_Main", ref _listSceneInfo[iLevel][0]);
			this.FindComponent<fcUIScene>("UIM_Shop", ref _listSceneInfo[iLevel][1]);
			this.FindComponent<fcUIScene>("UIM_SelectMission", ref _listSceneInfo[iLevel][2]);
			this.FindComponent<fcUIScene>("UIM_Friend", ref _listSceneInfo[iLevel][3]);
			this.FindComponent<fcUIScene>("UIM_Mail", ref _listSceneInfo[iLevel][4]);
			this.FindComponent<fcUIScene>("UIM_Visit", ref _listSceneInfo[iLevel][5]);
			this.FindComponent<fcUIScene>("UIM_Collection", ref _listSceneInfo[iLevel][6]);
			this.FindComponent<fcUIScene>("UIM_History", ref _listSceneInfo[iLevel][7]);

			CreateHeroUI(iLevel);
			CreateGuildUI(iLevel);
			CreateFriendInviteUI(iLevel);
			
			// CreateHeroUI sets no parent, so the hero screen in slot 10 is moved here under the
			// same parent as the main screen.
			_listSceneInfo[iLevel][10].gameObject.transform.parent = _listSceneInfo[iLevel][0].gameObject.transform.parent;
			break;

		case 3:
			break;

		case 5:
			break;
			
		case 4:
			this.FindComponent<fcUIScene>("UIB_Battle", ref _listSceneInfo[iLevel][0]);
			break;

		case 6:
			this.FindComponent<fcUIScene>("UIE_Event", ref _listSceneInfo[iLevel][0]);
			break;

		case 7:
			break;

		case 8:
			this.FindComponent<fcUIScene>("UIB_Battle", ref _listSceneInfo[iLevel][0]);
			break;
		}
	}

	/// <summary>
	/// Switches the loaded level's active screen and part. Tooltips close first, and out-of-range
	/// screens are rejected before anything else changes.
	/// </summary>
	public void ChangeScene(int iScene, int iPart = 0)
	{
		// Tooltip을 Close한다.
		if (_scTooltip.gameObject.activeInHierarchy)
			CloseTooltip();
		// Tooltip 2
		if (_scToolTip2.gameObject.activeInHierarchy)
			CloseTooltip2();

		// Valid screens are 0 to 18. A rejected call only logs, so ChangeScene_Prev with m_iPrevUI
		// still at -1 does nothing beyond closing tooltips.
		if (iScene < 0 || iScene >= 19)
		{
			fcDebug.LogError("Failed - Scene(" + iScene + "), Part(" + iPart + ")", "None");
			return;
		}

		// The current screen gets CloseScene even when the same screen is requested again.
		CloseScene();

		bool bCommand = false;
		// The screen is swapped only when the level or the screen index differs; otherwise only
		// the part changes below.
		if (Application.loadedLevel != _iCurScene || m_iCurUI != iScene)
		{
			// Scene이 바뀐 경우, Scene UI는 모두 삭제된 걸로 가정하고 FrontUIPanel에 있던 Object를 삭제한다.
			if(Application.loadedLevel != _iCurScene)
			{
				// On a level change, the previous level's front-panel popups are destroyed.
				foreach(Transform trChild in GetTempUIPanel().transform)
					GameObject.Destroy(trChild.gameObject);
			}

			// Hide All Scene
			foreach (fcUIScene scInfo in _listSceneInfo[Application.loadedLevel])
			{
				// Every screen of the level is hidden before the target is shown, so only one
				// stays active.
				if (scInfo.gameObject.activeInHierarchy)
					SetActive(scInfo.gameObject, false);
			}

			// When leaving screen 10 on level 2 while m_VisitUI.p_bFriendMode is false,
			// AddInfoPlayerHero is called and p_bReloadMainHero is set on the main scene manager.
			if(Application.loadedLevel == _iCurScene && _iCurScene == 2 && m_iCurUI == 10 && m_VisitUI.p_bFriendMode == false) // 기존 visit모드면
			{
				fcMainSceneManager.Instance.AddInfoPlayerHero(); // 기존 visit모드 용병 제거!
				fcMainSceneManager.Instance.p_bReloadMainHero = true; // 홈피잇으로 돌아가기위해
			}

			// The previous and current indices are updated before the target is shown.
			_iCurScene = Application.loadedLevel;
			m_iPrevUI = m_iCurUI;
			m_iCurUI = iScene;

			SetActive(_listSceneInfo[Application.loadedLevel][iScene].gameObject, true);

			// 메인에서 로그인으로 화면 갱신시
			{
				fcmainSceneCamera camMain = Camera.main.GetComponent<fcmainSceneCamera>();
				// Screens 0 and 5 enable the main scene camera component and hero picking and set
				// m_bUpdateEffectNotify. Every other screen disables the camera and picking.
				// Nothing changes if the main camera has no fcmainSceneCamera.
				if (iScene == 0 || iScene == 5)
				{
					if (camMain != null)
					{
						camMain.enabled = true;
						fcMainSceneManager.Instance.p_bPickHero = true;	// 펜팝업상태에서 나갔을때 FullScreen이 꺼지면서 bPickHero가 true가 됨..

						// MainUI에 left top문구 변경 필요한 상황
						m_bUpdateEffectNotify = true;
					}
				}
				else
				{
					if (camMain != null)
					{
						camMain.enabled = false;
						fcMainSceneManager.Instance.p_bPickHero = false;
					}
				}
			}

			bCommand = true;		

		}

		// This part step runs on every call. Example: from screen 0 part 0, ChangeScene(0, 3)
		// keeps the screen and sets m_iPrevPart to 0 and _iPart to 3. ChangeScene(1, 2) also sets
		// m_iPrevUI to 0 and m_iCurUI to 1.
		m_iPrevPart = _iPart;
		_listSceneInfo[Application.loadedLevel][iScene].ChangeScene(iPart);
		_iPart = iPart;
		bCommand = true;

		if (bCommand)
		{
			// A fcGM_ChangeScene message carries level, screen and part to the game message
			// manager. The main prefab, chat button, raid alarm, time display and battle start
			// message are refreshed afterwards.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(
                    new fcGM_ChangeScene(Application.loadedLevel, m_iCurUI, _iPart), false);

            ShowMainScene();
            ShowChattingButton();
            m_EffectNotifyMessage.ShowWorldRaidAlarm(fcE_BATTLE_EFFECT.MAX,false);
            m_InfoUI.UpdateTime();
            p_BattleStartMessage.Close();

			// Applies only on screen 0 part 0 with no reserved hero menu. At most one popup opens,
			// in this priority order: hero combine result prompt, one-time package shop, then the
			// recommended shop item.
			if (iScene == 0 && iPart == 0		// 메인 씬
				&& (int)_reserveHeroMenu == 0) // 용병예약메뉴가 없을경우
			{
				if (fcPlayerInfo.Instance.p_CombineResultInfo.p_isValidInfo)
				{
					ShowMessageBox(fcGameText.Instance.GetText("HeroCombineResultMoveWindow"), fcE_MESSAGEBOX_TYPE.OK, _ConfirmMoveToHeroCombineResult);
				}
				else if (true == fcPlayerInfo.Instance.p_isAutoOpenPackageShopUIOnce)
				{
					// 스페셜 팩키지 샵 
					if (null != m_MainUI && null != m_MainUI.p_scPackageShopPanel)
					{
						// The once flag is cleared before showing, so the package shop opens on
						// only one return to the main screen.
						fcPlayerInfo.Instance.p_isAutoOpenPackageShopUIOnce = false;
						m_MainUI.p_scPackageShopPanel.Show(true);
					}
				}
				else
				{
					// 30캐럿 구매 팝업(특수 상점)
					if (null != m_MainUI && null != m_MainUI.p_scShop30CaratProduct)
					{
						if (m_MainUI.p_scShop30CaratProduct.IsPossibleBuyRecommendShopItem())
							m_MainUI.p_scShop30CaratProduct.Show(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Confirm handler of the combine-result prompt. It switches to screen 10 part 0, sets
	/// p_bReserveSelectHero before SetResultData, passes both old hero numbers and the result keys,
	/// then resets the stored result.
	/// </summary>
	private void _ConfirmMoveToHeroCombineResult(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{
		ChangeScene(10, 0 );

		// 용병결과창을 출력해야 한다.
		m_HeroUI.p_scHeroCombineResultPanel.p_bReserveSelectHero = true;	// 바로 선택되지 않도록 예약한다.
		m_HeroUI.p_scHeroCombineResultPanel.SetResultData(
				fcPlayerInfo.Instance.p_CombineResultInfo._oldHeroNo1, 
				fcPlayerInfo.Instance.p_CombineResultInfo._oldHeroNo2, 
				ref fcPlayerInfo.Instance.p_CombineResultInfo._resultHeroKeys);	// 용병결과창을 출력한다.
		fcPlayerInfo.Instance.p_CombineResultInfo.Reset();	// 결과값을 리셋한다.
	}

	/// <summary>
	/// ChangeScene stores the screen it leaves, so two calls in a row alternate between the same
	/// two screens. Example: at screen 3 after screen 0, the first call goes to 0 and the second
	/// goes back to 3.
	/// </summary>
	public void ChangeScene_Prev()			// 이전 Scene으로 돌아가기
	{
		ChangeScene(m_iPrevUI, m_iPrevPart);
	}

	/// <summary>
	/// Skips when no screen is active (m_iCurUI is -1).
	/// </summary>
	public void CloseScene()
	{
		if(m_iCurUI > -1)
			_listSceneInfo[Application.loadedLevel][m_iCurUI].CloseScene();
	}

	/// <summary>
	/// Applies the current part again to the active screen and closes the hero upgrade popup.
	/// Expects m_iCurUI to be a valid index.
	/// </summary>
	public void RefreshScene()
	{
		_listSceneInfo[Application.loadedLevel][m_iCurUI].ChangeScene(_iPart);

		// heroUI 업그레이드 팝업은 이부분에서 닫아준다
		if( m_HeroUI != null && m_HeroUI.p_scUpgradeShowPanel != null )
		{
			m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
		}
	}

	// 메인 타이틀 처리
	// 특정 UI가 보여질 경우 일부 오브젝트 Hide 처리
	void ShowMainScene()
	{
		// 메인 Scene 이 아니면 Return
		if (_iCurScene != 2)
			return;

		// Level 2 only. The main prefab is hidden for screens 10, 6 and 8, and for screen 2 unless
		// the part is 2 or 6. Example: screen 2 part 1 hides it; part 6 shows it.
		if (m_iCurUI == 10 || m_iCurUI == 6 || (2 == m_iCurUI
			&& !(2 == _iPart || 6 == _iPart)) || 8 == m_iCurUI)
		{
            fcMainSceneManager.Instance.SetMainPrefabActive(false);
		}
		else
		{
            fcMainSceneManager.Instance.SetMainPrefabActive(true);
		}
	}

	/// <summary>
	/// Levels 8, 6, 3 and 5 hide the chat button, and every other level except 2 shows it. On level
	/// 2, screens 10, 6 and 8 hide it.
	/// </summary>
	void ShowChattingButton()
	{
		if (8 == _iCurScene
			|| 6 == _iCurScene
			|| 3 == _iCurScene
		    || 5 == _iCurScene)
        {
            m_ChatUI.ShowChattingButton(false);
        }
		else if (2 != _iCurScene)
		{
			m_ChatUI.ShowChattingButton(true);
		}
		else
		{
			if(10 == m_iCurUI || 6 == m_iCurUI || 8 == m_iCurUI)
				m_ChatUI.ShowChattingButton(false);
			else
				m_ChatUI.ShowChattingButton(true);
		}
	}

	/// <summary>
	/// Sets the depth of the camera that renders iCamLayer, and logs when there is no such camera.
	/// </summary>
	public void ChangeCameraDepth(int iCamLayer, int iDepth)
	{
		Camera cam = NGUITools.FindCameraForLayer(iCamLayer);
		if (cam == null)
		{
			fcDebug.LogError("Failed Find " + iCamLayer + "- layer Camera", "None");
			return;
		}
		cam.depth = iDepth;
	}

	/// <summary>
	/// Adds a UITexture as a sibling of goTarget, under its parent, with a new material using the
	/// named shader. It copies goTarget's local position and, from goTarget's UIWidget, its size
	/// and depth. goTarget must have a parent.
	/// </summary>
	private GameObject _CreateTexture(GameObject goTarget, Texture texture, string strShader)
	{
		UITexture uiTexture = NGUITools.AddWidget<UITexture>(goTarget.transform.parent.gameObject);
		uiTexture.material = new Material(Shader.Find(strShader));
		uiTexture.material.mainTexture = texture;
		Vector3 v3Pos = goTarget.transform.localPosition;
		uiTexture.gameObject.transform.localPosition = v3Pos;

		UIWidget widget = goTarget.GetComponent<UIWidget>();
		if(widget != null)
		{
			uiTexture.width = widget.width;
			uiTexture.height = widget.height;
			uiTexture.depth = widget.depth;
		}
		else
		{
			// Without a widget, the local scale is used as the pixel size, truncated: scale (64.7,
			// 32, 1) gives 64 by 32.
			uiTexture.width = (int) goTarget.transform.localScale.x;
			uiTexture.height = (int) goTarget.transform.localScale.y;
		}

		// Scale is set to 1 so that the pixel width and height alone decide the drawn size.
		uiTexture.gameObject.transform.localScale = new Vector3(1,1,1);

		return uiTexture.gameObject;
	}

	public GameObject CreateTexture(GameObject goTarget, Texture texture, bool bFullScreenSize = false)
	{
		// The target widget is resized first, so the size copied is the full-screen size from
		// GetFullScreenSize.
		if (bFullScreenSize)
		{
			UIWidget widget = goTarget.GetComponent<UIWidget>();
			if( null != widget )
			{
				widget.width = (int)GetFullScreenSize().x;
				widget.height = (int)GetFullScreenSize().y;
			}
		}
		return _CreateTexture(goTarget, texture, "Unlit/Transparent Colored");
	}

	public GameObject CreateTextureTransparent(GameObject goTarget, Texture texture)
	{
		return _CreateTexture(goTarget, texture, "Unlit/Transparent Colored");
	}

	/// <summary>
	/// Looks in the cache first, then loads the texture; a failed load falls back to UI_Mark.png.
	/// </summary>
	public GameObject CreateTexture(GameObject goTarget, string strIcon, bool bAttachParent = true, bool bTransparent = false, bool bPreLoad = false)
	{
		Texture2D tex = null;
		if (m_mapLoadedTexture.TryGetValue(strIcon, out tex) == false)
		{
			tex = fcSingleton<fcResourceManager>.Instance.Load(strIcon, typeof(Texture2D)) as Texture2D;
			// Only preloads are cached; the earlier TryGetValue keeps Add from seeing a duplicate
			// key. A failed preload stores null, which later calls read back and then send on to
			// the fallback.
			if (bPreLoad)
				m_mapLoadedTexture.Add(strIcon, tex);
		}

		if (tex == null)
		{
			tex = fcSingleton<fcResourceManager>.Instance.Load("UI_Mark.png", typeof(Texture2D)) as Texture2D;
		}

		// The transparent path returns at once and skips the reparenting below.
		if (bTransparent)
		{
			return CreateTextureTransparent(goTarget, tex);
		}

		GameObject goCreate = CreateTexture(goTarget, tex, false);
		// _CreateTexture already made the texture a sibling; this sets the parent and the local
		// position from goTarget again.
		if (bAttachParent)
		{
			goCreate.transform.parent = goTarget.transform.parent;
			goCreate.transform.localPosition = goTarget.transform.localPosition;
		}

		return goCreate;
	}

	public void ShowAllUI(bool bShow)
	{
		// sprite
		UISprite[] arrObj = (UISprite[]) UnityEngine.Object.FindObjectsOfType(typeof(UISprite));
		// Toggles only the enabled flag of every active UISprite and UILabel; game objects stay
		// active. Objects on layers 11 and 12 are left as they are.
		foreach (UISprite sObj in arrObj)
		{
			if(sObj.gameObject.layer != 12 && sObj.gameObject.layer != 11)
				sObj.enabled = bShow;
		}
		
		// label
		UILabel[] arrLabel = (UILabel[]) UnityEngine.Object.FindObjectsOfType(typeof(UILabel));
		foreach (UILabel sObj in arrLabel)
		{
			if(sObj.gameObject.layer != 12 && sObj.gameObject.layer != 11)
				sObj.enabled = bShow;
		}
	}
	
	/// <summary>
	/// Toggles each gauge under the battle UI and the static hero name display. Does nothing when
	/// m_BattleUI is null.
	/// </summary>
	public void ShowHPGauge(bool bShow)
	{
		if (m_BattleUI == null)
			return;

		fcUIB_Battle_InGameGaugeInfo[] objs = m_BattleUI.gameObject.GetComponentsInChildren<fcUIB_Battle_InGameGaugeInfo>();
		foreach (fcUIB_Battle_InGameGaugeInfo t in objs)
		{
			t.SetShow(bShow);
		}
		// name
		fcUIB_Battle_HeroNotify.SetShow(bShow);
	}

	// Show All -> (uigo : Panel)
	public void ShowUI(GameObject uigo, bool bShow)
	{
		// sprite
		UISprite[] arrObj = uigo.GetComponentsInChildren<UISprite>();
		// Same layer rule as ShowAllUI, but limited to uigo's active descendants
		// (GetComponentsInChildren skips inactive ones), and it also covers UITexture.
		foreach (UISprite sObj in arrObj)
		{
			if(sObj.gameObject.layer != 12 && sObj.gameObject.layer != 11)
				sObj.enabled = bShow;
		}
		
		// texture
		UITexture[] arrTexObj = uigo.GetComponentsInChildren<UITexture>();
		foreach (UITexture sObj in arrTexObj)
		{
			if(sObj.gameObject.layer != 12 && sObj.gameObject.layer != 11)
				sObj.enabled = bShow;
		}
		
		// label
		UILabel[] arrLabel = uigo.GetComponentsInChildren<UILabel>();
		foreach (UILabel sObj in arrLabel)
		{
			if(sObj.gameObject.layer != 12 && sObj.gameObject.layer != 11)
				sObj.enabled = bShow;
		}
	}
	
	/// <summary>
	/// Finds the sprite by child name under goUI. The sprite name changes only when showing with a
	/// non-empty resourceName.
	/// </summary>
	public void ShowSpriteUI(GameObject goUI, string strSprite, bool bShow, string resourceName = "")
	{
		UISprite sprite = null;
		this.FindComponent<UISprite>(goUI, strSprite, ref sprite);
		if (sprite == null)
		{
			//failed find object
			return;
		}
		
		sprite.enabled = bShow;
		if (bShow && resourceName.Length > 0)
			sprite.spriteName = resourceName;
	}

	#region ReSize, ReSolution 작업

	// 각종 위젯 Resize 처리
	public void ReSizeUI()
	{
		// One list is reused for the scene UI, GlobalUI and, on screen 0 only, ClauseUI, and is
		// cleared before each later search. Each fcScreenRateSize found is resized.
		List<fcScreenRateSize> components = new List<fcScreenRateSize>();
		if (_goCurSceneUI != null)
		{
			this.FindComponents<fcScreenRateSize>(
				_goCurSceneUI,
				ref components);
			foreach (fcScreenRateSize item in components)
			{
				item.Resize();
			}
		}

		GameObject targetObj = GameObject.Find("GlobalUI");
		if (targetObj != null)
		{
			components.Clear();
			this.FindComponents<fcScreenRateSize>(
				targetObj,
				ref components);
			foreach (fcScreenRateSize item in components)
			{
				item.Resize();
			}
		}

		// 이용약관 판
		GameObject clauseGo = null;
		// clauseGo stays null outside screen 0, so SetCameraRect then skips the third target.
		if (m_iCurUI == 0)	// 메인 타이틀 화면
		{
			clauseGo = GameObject.Find("ClauseUI");
			if (clauseGo != null)
			{
				components.Clear();
				this.FindComponents<fcScreenRateSize>(
					clauseGo,
					ref components);
				foreach (fcScreenRateSize item in components)
				{
					item.Resize();
				}
			}
		}

		SetCameraRect(clauseGo);
	}

	// Camera Viewport 변경
	public void SetCameraRect(GameObject goObj = null)
	{
		// The viewport is full unless wide mode is on; in wide mode the view is letterboxed to a
		// width-to-height ratio of 1.66666.
		Rect r = new Rect(0f, 0f, 1f, 1f);

		if (fcUserConfig.Instance.m_bWideMode)
		{
			float fRemoveDepth		= 1.66666f;
			float fCurDepth			= (float)Screen.width / (float)Screen.height;

			// Example: 1920 by 1080 gives 1.7778, so 1 - 1.66666/1.7778 = 0.0625 is removed,
			// leaving x 0.03125 and width 0.9375. 1024 by 768 gives 1.3333, so 0.2 is removed,
			// leaving y 0.1 and height 0.8.
			if (fCurDepth > fRemoveDepth)
			{
				// 좌우
				float fRemainDepth	= 1.0f - (fRemoveDepth / fCurDepth);
				r = new Rect(fRemainDepth * 0.5f, 0f, 1f - fRemainDepth, 1f);
			}
			else
			{
				// 상하
				float fRemainDepth = 1.0f - (fCurDepth / fRemoveDepth);
				r = new Rect(0f, fRemainDepth * 0.5f, 1f, 1f - fRemainDepth);
			}

			// 색을 칠하는 부분이 꼭 필요하다...
			if (!GameObject.Find("BackgroundCamera"))
			{
				// Created once and found by name afterwards. It has the lowest possible depth, a
				// black clear and an empty culling mask, so it only fills the bars left outside
				// the rect.
				GameObject backObj = new GameObject("BackgroundCamera", typeof(Camera));
				Camera targetCam = backObj.GetComponent<Camera>();
				
				targetCam.depth			= int.MinValue;
				targetCam.clearFlags	= CameraClearFlags.SolidColor;
				targetCam.backgroundColor = Color.black;
				targetCam.cullingMask	= 0;
			}
		}

		Camera.main.backgroundColor = Color.black;

		//사파리에서 백그라운드 화면이 랜더가 되지 않는 경우가 있어서 수정
		Camera.main.Render ();
		Camera.main.rect = r;

		// Scene Object
		if (_goCurSceneUI != null)
		{
			// In the scene UI, cameras whose names contain DragCamera, HeroListCamera or
			// CollectionCamera keep their own rect. GlobalUI and the clause object have no filter.
			SetCameraRect(_goCurSceneUI, r, "DragCamera");
		}
		
		GameObject global = GameObject.Find("GlobalUI");
		if (global != null)
		{
			SetCameraRect(global, r);
		}

		if (goObj != null)
		{
			SetCameraRect(goObj, r);
		}
	}

	/// <summary>
	/// A camera whose name contains BGCamera is always skipped. The three other name tests apply
	/// only when strFilterName is non-empty.
	/// </summary>
	private void SetCameraRect(GameObject go, Rect rect, string strFilterName = "")
	{
		// camera
		List<Camera> components = new List<Camera>();
		this.FindComponents<Camera>(go, ref components);
		foreach (Camera item in components)
		{
			if( strFilterName.Length > 0 && (item.name.Contains(strFilterName) || item.name.Contains("HeroListCamera") || item.name.Contains("CollectionCamera")) )
				continue;

			// pass
			if (item.name.Contains("BGCamera"))
				continue;

			item.rect = rect;
		}
	}

	/// <summary>
	/// Passes the change on to the active screen's ChangeResolution, and only when a screen is
	/// active.
	/// </summary>
	void _ResolutionMode(bool bVertical)
	{
		if (m_iCurUI > -1)
		{
			_listSceneInfo[Application.loadedLevel][m_iCurUI].ChangeResolution();
		}
	}
	#endregion
	
	public bool IsEnableUI()
	{
		// True only when none of these is active: full-screen background, chat, message box,
		// effect notice, tutorial box, battle start message.
		return !(_scFullScreenBG.IsActive() || m_ChatUI.IsActive() || _MessageBox.gameObject.activeInHierarchy || m_EffectNotifyMessage.gameObject.activeInHierarchy || _TutorialBox.gameObject.activeInHierarchy || p_BattleStartMessage.gameObject.activeInHierarchy);
	}

	/// <summary>
	/// Key 0 and a key with no character record both give an empty string.
	/// </summary>
	public string GetHeroIcon(int iKey)
	{
		if (iKey == 0)
			return string.Empty;

		fcDataInfoCharacter dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacter>(iKey, fcE_DATAINFO_TYPE.Character);
		if (dataInfo == null)
		{
			return string.Empty;
		}

		return dataInfo.m_strIconName;
	}

	#region ToolTip
	/// <summary>
	/// Emoticon symbols in the text are replaced by their characters before the tooltip is shown.
	/// </summary>
	public void ShowTooltip(
		string strTip, Vector3 vPos = default(Vector3), fcE_TOOLTIP_ANCHOR eAnchorH = fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR eAnchorV = fcE_TOOLTIP_ANCHOR.None)
	{
		// 이모티콘
		strTip = GetEmoticon(strTip);
		
		SetActive(_scTooltip.gameObject, true);
		_scTooltip.SetToolTip(strTip, vPos, eAnchorH, eAnchorV);
	}
	public void CloseTooltip()
	{
		SetActive(_scTooltip.gameObject, false);
	}

	public void ShowTooltip2(
		string strTip, Vector3 vPos, fcE_TOOLTIP_ANCHOR eAnchorH = fcE_TOOLTIP_ANCHOR.None, fcE_TOOLTIP_ANCHOR eAnchorV = fcE_TOOLTIP_ANCHOR.None)
	{
		// 이모티콘
		strTip = GetEmoticon(strTip);

		// The second tooltip has its own panel, which is shown with it and hidden by
		// CloseTooltip2.
		SetActive(_goToolTip2Panel, true);
		SetActive(_scToolTip2.gameObject, true);
		_scToolTip2.SetToolTip(strTip, vPos, eAnchorH, eAnchorV);
	}
	public void CloseTooltip2()
	{
		SetActive(_goToolTip2Panel, false);
		if (_scToolTip2 != null )
		{
			SetActive(_scToolTip2.gameObject, false);
		}
	}
	
	public bool IsShowTooltip()
	{
		return _scTooltip.gameObject.activeInHierarchy;
	}

	public bool IsShowTooltip2()
	{
		return _scToolTip2.gameObject.activeInHierarchy;
	}

	#region ToolTip Window

	public void ShowToolTipWindow(string strToolTip, string strTitle)
	{
		// 이모티콘
		strToolTip = GetEmoticon(strToolTip);

		_scToolTipWindow.SetTitle(strTitle);
		_scToolTipWindow.SetToolTip(strToolTip);

		SetActive(_scToolTipWindow.gameObject, true);
	}

	public void CloseToolTipWindow()
	{
		SetActive(_scToolTipWindow.gameObject, false);
	}
	
	public bool IsShowToolTipWindow()
	{
		return _scToolTipWindow.gameObject.activeInHierarchy;
	}

	#endregion
	#endregion // ToolTip

	public fcEffectObject CreateUIEffect(fcE_BATTLE_EFFECT eType, GameObject goUIParent)
	{
		// Creates the effect at the origin, moves it under goUIParent with that parent's layer,
		// then resets its scale to 1. Returns null when the effect manager returns null.
		fcEffectObject uiEffectObj = g_EffectManager.CreateBattleEffect(eType, Vector3.zero, Quaternion.identity, 1.0f);
		if (uiEffectObj != null)
		{
			ChangeParent(uiEffectObj.gameObject, goUIParent);
			uiEffectObj.gameObject.transform.localScale = new Vector3(1, 1, 1);
		}

		return uiEffectObj;
	}

	public fcEffectObject CreateUIEffectItemGrade(fcE_GRADE_TYPE eGrade, GameObject goUIParent)
	{
		fcE_BATTLE_EFFECT iItemGradeEffect = g_EffectManager.GetItemGradeEffect(eGrade);
		fcEffectObject uiEffectObj = null;
		// MAX means this grade has no effect, and null is returned.
		if (iItemGradeEffect != fcE_BATTLE_EFFECT.MAX)
		{
			uiEffectObj = CreateUIEffect(iItemGradeEffect, goUIParent);
			uiEffectObj.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			uiEffectObj.p_DoNotDestory = true;

			// item icon scale에 맞추어 이펙트 스케일 적용
			UITexture targetTexture = goUIParent.GetComponent<UITexture>();
			if (null != targetTexture)
			{
				// Scaled against a 42-pixel base: an 84-pixel-wide texture gives 2. The division
				// is done in float, so 63 gives 1.5.
				float scaleValue = (float)(targetTexture.width / 42.0f);
				uiEffectObj.gameObject.transform.localScale = new Vector3(scaleValue, scaleValue, 1.0f);
			}
		}

		return uiEffectObj;
	}

	/// <summary>
	/// Sets UIButton.isEnabled when the button exists; a missing component is ignored.
	/// </summary>
	public void EnableButton(GameObject go, bool bEnable)
	{
		UIButton uiButton = go.GetComponent<UIButton>();
		if (uiButton != null)
			uiButton.isEnabled = bEnable;
	}


	public void EnableToggle(GameObject go, bool bEnable)
	{
		// Sets enabled on every UIToggle in go and its active descendants.
		UIToggle[] arrChild = go.GetComponentsInChildren<UIToggle>();
		if (arrChild == null)
			return;

		foreach (var child in arrChild)
		{
			child.enabled = bEnable;
		}
	}

	public void EnableButtonColor(GameObject go, bool bEnable = true)
	{
		UISprite[] arrChild = go.GetComponentsInChildren<UISprite>();
		if (arrChild != null)
		{
			foreach (UISprite child in arrChild)
			{
				// White when enabled and gray when disabled. This applies to every sprite, to the
				// three UIButton state colours, and to each toggle's active sprite.
				child.color = bEnable ? Color.white : Color.gray;
			}
		}

		UIButton[] arrChild2 = go.GetComponentsInChildren<UIButton>();
		if (arrChild2 != null)
		{
			foreach (UIButton child in arrChild2)
			{
				if (bEnable == false)
				{
					child.hover = Color.gray;
					child.defaultColor = Color.gray;
					child.pressed = Color.gray;
				}
				else
				{
					child.hover = Color.white;
					child.defaultColor = Color.white;
					child.pressed = Color.white;
				}
			}
		}

		UIToggle[] arrChild3 = go.GetComponentsInChildren<UIToggle>();
		if (arrChild3 != null)
		{
			foreach (UIToggle child in arrChild3)
			{
				child.activeSprite.color = bEnable ? Color.white : Color.gray;
			}
		}
	}


	#region notifyMessage

	/// <summary>
	/// Shows the notice and also adds it to chat as a NOTICE entry with no sender.
	/// </summary>
	public void GameNotifyMessage(string strMessage)
	{
		m_GameNotifyUI.Notice(strMessage);

		m_ChatUI.AddChat(fcE_CHATTING_TYPE.NOTICE, strMessage, string.Empty, fcE_PVP_GRADE.None, fcE_GRADE_TYPE.Normal);
	}
	#endregion

	// 캐릭터 이름 변경!
	public void ShowInputUI(string strMessage, Callback<string> handler, string strConfirmText = "", Callback<string> handlerCancel = null, int iMaxChars = 0)
	{
		// Passes the prompt, the confirm and cancel callbacks, and the character limit on to the
		// input popup.
		m_InputUI.SetData(strMessage, handler, strConfirmText, handlerCancel, iMaxChars);
	}

	public void CloseInputUI()
	{
		if (null != m_InputUI )
		{
			m_InputUI.Show(false);
		}
	}

	// UI Object의 텍스트를 보낸 문자열로 바꿈
	public GameObject SetUILabel(GameObject goUI, string strText)
	{
		// Children are visited in order. Each child's own label is checked before its subtree, and
		// the first label found gets the text and its object is returned. goUI's own label is
		// never changed.
		if (goUI == null)
			return null;

		GameObject go = null;
		UILabel sc = null;
		foreach (Transform child in goUI.transform)
		{
			sc = child.gameObject.GetComponent<UILabel>();
			if (sc != null)
			{
				sc.text = strText;
				return child.gameObject;
			}

			go = this.SetUILabel(child.gameObject, strText);
			if (go != null)
				return go;
		}

		return null;
	}

	public GameObject SetUILabel(GameObject goUI, string strUI, string strText)
	{
		if (goUI == null)
			return null;
		
		UILabel sc = null;
		// Finds the label by name under goUI through FindChild, which also matches goUI itself.
		this.FindComponent<UILabel>(goUI, strUI, ref sc);
		if (sc == null)
			return null;
		
		sc.text = strText;
		return sc.gameObject;
	}

	#region ResizeForFullScreen

	// Full Screem 크기 리턴
	public Vector3 GetFullScreenSize()
	{
		// Offset값을 주자
		float fWidthOffset	= Screen.width + 4;
		// Screen size plus 4 pixels each way. In wide mode, the width becomes height * 1.66666
		// while the height keeps the margin: 1920 by 1080 gives about 1800 by 1084.
		float fHeightOffset	= Screen.height + 4;

		if (fcUserConfig.Instance.m_bWideMode)
		{
			// 비율 지정
			float fRemoveDepth		= 1.66666f;
			float fCurDepth			= (float)Screen.width / (float)Screen.height;

			// 레터박스(좌우) 정보 제외
			if (fCurDepth > fRemoveDepth)
			{
				fWidthOffset		= Screen.height * 1.66666f;
			}
			// 레터 박스(상하) 정보 제외
			else
			{
				fWidthOffset		= Screen.height * 1.66666f;
			}
		}
		return new Vector3(fWidthOffset, fHeightOffset, 1.0f);
	}

	public Vector3 GetCurscreensize()
	{
		
		// The height is derived from the width at 800:480, so width 1600 gives 960; the real
		// screen height is not used.
		return new Vector3(Screen.width,Screen.width * 480f / 800f,0.0f);
	}

	public Vector3 GetScreenRate()
	{
		
		Vector3 CurScreen = GetCurscreensize();

		// Both components equal 800 divided by the screen width, for example 0.5 for width 1600.
		return new Vector3(800f/CurScreen.x,480f/CurScreen.y,1);
	}
	/// <summary>
	/// 16 for the global service type, 12 otherwise.
	/// </summary>
	public static int GetCouponSize()
	{
		if( fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.GLOBAL )
			return 16;
		return 12;
	}

	#endregion

	/// <summary>
	/// Always returns false.
	/// </summary>
	public bool IsOfflineSinglePlay()
	{
		return false;
	}
	
	// Guild
	public void CreateGuildUI(int iLevel)
	{
		// guild scene ui create
		CreateGuildSearchUI();
		// The drag lists are created first, then the raid UI, which needs slot 2 and m_MissionUI.
		// UIM_Guild is then instantiated under the parent of slot 0, with no check for an existing
		// object.
		CreateGuildMemberhUI();
		CreateGuildRequestUI();
		CreateGuildManagementUI();
		CreateGuildShopUI();
		CreateGuildRankingUI();

		// raid scene ui create
		CreateRaidUI(iLevel);


		string strDir = "UIM_Guild";
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject guild = GameObject.Instantiate(main) as GameObject;
		guild.name = strDir;
		guild.transform.parent = this._listSceneInfo[iLevel][0].gameObject.transform.parent;
		guild.transform.localScale = new Vector3(1, 1, 1);
		UIAnchor uiAnchor = guild.GetComponent<UIAnchor>();
		if (uiAnchor == null)
			uiAnchor = guild.AddComponent<UIAnchor>();

		// Anchored to the camera that renders layer 8 and stored as screen 8.
		uiAnchor.uiCamera = NGUITools.FindCameraForLayer(8);
		this._listSceneInfo[iLevel][8] = guild.GetComponent<fcUIScene>();
	}

	public void CreateGuildSearchUI()
	{
		string strDir = "DragSearchGuildList";
		// Skipped when an object with this name exists. The instance is renamed to the prefab name
		// so the check finds it next time.
		object obj = GameObject.Find(strDir);
		if (obj != null)
			return;

		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject guildSearch = GameObject.Instantiate(main) as GameObject;
		guildSearch.name = strDir;
		guildSearch.transform.localScale = new Vector3(1f, 1f, 1f);

		// Parented under DragUI only when DragUI exists; otherwise it stays at the scene root.
		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			guildSearch.transform.parent = goDragUI.transform;

		// The DragUIPanel child gets the drag-panel script if the prefab lacks it. The child must
		// exist.
		GameObject goDragSearchGuildList = FindChild(guildSearch, "DragUIPanel");
		fcUIM_Guild_Search_DragPanel ScDragSearch = goDragSearchGuildList.GetComponent<fcUIM_Guild_Search_DragPanel>();
		if (null == ScDragSearch)
		{
			goDragSearchGuildList.AddComponent<fcUIM_Guild_Search_DragPanel>();
		}
	}
	
	public void CreateGuildMemberhUI()
	{
		string strDir = "DragGuildMemberList";
		object obj = GameObject.Find(strDir);
		if (obj != null)
			return;
		
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject memberList = GameObject.Instantiate(main) as GameObject;
		memberList.name = strDir;
		memberList.transform.localScale = new Vector3(1f, 1f, 1f);

		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			memberList.transform.parent = goDragUI.transform;

		GameObject goDragGuildMemberList = FindChild(memberList, "DragUIPanel");
		fcUIM_Guild_Member_DragPanel ScDragGuildMemberList = goDragGuildMemberList.GetComponent<fcUIM_Guild_Member_DragPanel>();
		if (null == ScDragGuildMemberList)
		{
			goDragGuildMemberList.AddComponent<fcUIM_Guild_Member_DragPanel>();
		}
	}
	
	public void CreateGuildManagementUI()
	{
		string strDir = "DragRequest&Management";
		// The existence check uses DragGuildManagement, the name given below, because the same
		// prefab also serves the request list.
		object obj = GameObject.Find("DragGuildManagement");
		if (obj != null)
			return;
		
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject memberManagement = GameObject.Instantiate(main) as GameObject;
		memberManagement.name = "DragGuildManagement";
		memberManagement.transform.localScale = new Vector3(1f, 1f, 1f);

		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			memberManagement.transform.parent = goDragUI.transform;

		GameObject goDragGuildManagement = FindChild(memberManagement, "DragUIPanel");
		fcUIM_Guild_Management_DragPanel ScDragGuildManagement = goDragGuildManagement.GetComponent<fcUIM_Guild_Management_DragPanel>();
		if (null == ScDragGuildManagement)
		{
			goDragGuildManagement.AddComponent<fcUIM_Guild_Management_DragPanel>();
		}
	}
	
	/// <summary>
	/// No existence check: each call instantiates another DragGuildRequestList from the shared
	/// prefab.
	/// </summary>
	public void CreateGuildRequestUI()
	{
		string strDir = "DragRequest&Management";
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject requestList = GameObject.Instantiate(main) as GameObject;
		requestList.name = "DragGuildRequestList";
		requestList.transform.localScale = new Vector3(1f, 1f, 1f);

		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			requestList.transform.parent = goDragUI.transform;

		GameObject goDragSearchGuildList = FindChild(requestList, "DragUIPanel");
		fcUIM_Guild_Request_DragPanel ScDragRequest = goDragSearchGuildList.GetComponent<fcUIM_Guild_Request_DragPanel>();
		if (null == ScDragRequest)
		{
			goDragSearchGuildList.AddComponent<fcUIM_Guild_Request_DragPanel>();
		}
	}


	/// <summary>
	/// Like the request list, the shop list is instantiated on every call and parented under DragUI
	/// when it exists.
	/// </summary>
	public void CreateGuildShopUI()
	{
		string strDir = "DragGuildShopBuffList";
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject shop = GameObject.Instantiate(main) as GameObject;
		shop.name = "DragGuildShopBuffList";
		shop.transform.localScale = new Vector3(1f, 1f, 1f);

		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			shop.transform.parent = goDragUI.transform;

		GameObject goDragSearchGuildList = FindChild(shop, "DragUIPanel");
		fcUIM_Guild_Shop_DragPanel ScDragShop = goDragSearchGuildList.GetComponent<fcUIM_Guild_Shop_DragPanel>();
		if (null == ScDragShop)
		{
			goDragSearchGuildList.AddComponent<fcUIM_Guild_Shop_DragPanel>();
		}
	}


	/// <summary>
	/// Also instantiated on every call, and renamed DragGuildRankingList rather than keeping the
	/// prefab name.
	/// </summary>
	public void CreateGuildRankingUI()
	{
		string strDir = "DragGuildRanking";
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject ranking = GameObject.Instantiate(main) as GameObject;
		ranking.name = "DragGuildRankingList";
		ranking.transform.localScale = new Vector3(1f, 1f, 1f);

		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			ranking.transform.parent = goDragUI.transform;

		GameObject DragGuildRankingList = FindChild(ranking, "DragUIPanel");
		fcUIM_Guild_RankingDragPanel ScDragRankingList = DragGuildRankingList.GetComponent<fcUIM_Guild_RankingDragPanel>();
		if (null == ScDragRankingList)
		{
			DragGuildRankingList.AddComponent<fcUIM_Guild_RankingDragPanel>();
		}
	}
    /// <summary>
    /// Ranks 1 to 3 use GuildRank1 to GuildRank3. Otherwise, a guild for which IsGuardian returns a
    /// non-zero planet key gets GuardianGuildIcon plus the planet's mission grade modulo 3; for
    /// example, grade 4 gives GuardianGuildIcon1. GuildIcon is used if the atlas lacks that sprite
    /// or the guild is not a guardian.
    /// </summary>
    public void SetGuildIcon(UISprite goIcon , int Ranking , long GuildNo )
    {
        //랭킹, 길드번호에 따라서 뱃지, 정수기 이미지 출력
        int iGuardian = 0;
        switch ( Ranking )
        {
            case 1:
            case 2:
            case 3:
                goIcon.spriteName = "GuildRank" + Ranking.ToString() ;
                break;
            default :
                iGuardian = fcSingleton<fcGuildManager>.Instance.IsGuardian( (long)GuildNo);
                if (iGuardian != 0)
                {
                    fcDataInfoPlanet dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(iGuardian, fcE_DATAINFO_TYPE.Planet);

                    // The planet record is used without a null check, so the key returned by
                    // IsGuardian must exist in the data.
                    int iPostionality = (int)(dataInfo.m_eMissionGrade) % 3;
                    string name = "GuardianGuildIcon" + iPostionality;

                    if (goIcon.atlas.GetSprite(name) != null)
                    {
                        goIcon.spriteName = name;
                    }
                    else
                    {
                        goIcon.spriteName = "GuildIcon";
                    }
                }
                else
                {
                    goIcon.spriteName = "GuildIcon";
                }
                break;
        }
    }
    /// <summary>
    /// Texture version of the same rule. Each call creates a new texture object beside goIcon from
    /// the .png of the chosen name, and there is no atlas fallback.
    /// </summary>
    public void SetGuildIcon(GameObject goIcon, int Ranking, long GuildNo)
    {
        //랭킹, 길드번호에 따라서 뱃지, 정수기 이미지 출력
        int iGuardian = 0;
        switch (Ranking)
        {
            case 1:
            case 2:
            case 3:
                this.CreateTexture(goIcon, "GuildRank" + Ranking.ToString() + ".png", true);
                break;
            default:
                iGuardian = fcSingleton<fcGuildManager>.Instance.IsGuardian((long)GuildNo);
                if (iGuardian != 0)
                {
                    fcDataInfoPlanet dataInfo = fcDataManager.Instance.GetDataInfo<fcDataInfoPlanet>(iGuardian, fcE_DATAINFO_TYPE.Planet);

                    int iPostionality = (int)(dataInfo.m_eMissionGrade) % 3;
                    string name = "GuardianGuildIcon" + iPostionality + ".png";

                    this.CreateTexture(goIcon, name, true);
                }
                else
                {
                    this.CreateTexture(goIcon, "GuildIcon.png", true);
                }
                break;
        }
    }

	public void CreateFriendInviteUI(int iLevel)
	{
		// The drag list is created first. The panel is instantiated only when no object with its
		// name exists; it goes under the parent of slot 0, is anchored to the layer 8 camera, and
		// is stored as screen 9.
		CreateFriendInviteUI();

		string strDir = "Panel_InviteFriendPanel_FaceBook2";
		object obj = GameObject.Find(strDir);
		if (obj != null)
			return;
		
		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject memberList = GameObject.Instantiate(main) as GameObject;
		memberList.name = strDir;
		memberList.transform.parent = this._listSceneInfo[iLevel][0].gameObject.transform.parent;
		memberList.transform.localScale = new Vector3(1, 1, 1);
		UIAnchor uiAnchor = memberList.GetComponent<UIAnchor>();
		if (uiAnchor == null)
			uiAnchor = memberList.AddComponent<UIAnchor>();
		
		uiAnchor.uiCamera = NGUITools.FindCameraForLayer(8);
		this._listSceneInfo[iLevel][9] = memberList.GetComponent<fcUIScene>();
	}

	/// <summary>
	/// Same existence check and DragUI parenting as the guild drag lists.
	/// </summary>
	public void CreateFriendInviteUI()
	{
		string strDir = "DragInviteFriendList_Facebook2";
		object obj = GameObject.Find(strDir);
		if (obj != null)
			return;

		GameObject main = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject inviteUI = GameObject.Instantiate(main) as GameObject;
		inviteUI.name = strDir;
		inviteUI.transform.localScale = new Vector3(1f, 1f, 1f);

		GameObject goDragUI = GameObject.Find("DragUI");
		if(goDragUI != null)
			inviteUI.transform.parent = goDragUI.transform;

		GameObject goParent = FindChild(inviteUI, "DragUIPanel");
		fcUIM_Friend_Invite_Facebook_DragUIPanel Sc = goParent.GetComponent<fcUIM_Friend_Invite_Facebook_DragUIPanel>();
		if (null == Sc)
		{
			goParent.AddComponent<fcUIM_Friend_Invite_Facebook_DragUIPanel>();
		}
    }
	/// <summary>
	/// No existence check. The raid UI goes under the parent of slot 2, and its local position is
	/// copied from the prefab because reparenting kept the world position.
	/// </summary>
	public void CreateRaidUI(int iLevel)
	{
		string strDir = "UIM_GuildBossBattle";
		GameObject prefab = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject reaid = GameObject.Instantiate(prefab) as GameObject;
		reaid.name = strDir;
		reaid.transform.parent = this._listSceneInfo[iLevel][2].gameObject.transform.parent;   // UIM_SelectMission
		reaid.transform.localScale = new Vector3(1f, 1f, 1f);
		reaid.transform.localPosition = prefab.transform.localPosition;
		UIAnchor uiAnchor = reaid.GetComponent<UIAnchor>();
		if (uiAnchor == null)
			uiAnchor = reaid.AddComponent<UIAnchor>();

		// FindChild matches the root itself, because it was just renamed UIM_GuildBossBattle. The
		// component lands in the mission panel's p_scGuildRaid and is hidden; this needs
		// m_MissionUI and its mission panel.
		this.FindComponent<fcUIM_Guild_Raid>(reaid, "UIM_GuildBossBattle", ref m_MissionUI.p_MissionPanel.p_scGuildRaid);
		m_MissionUI.p_MissionPanel.p_scGuildRaid.Show(false);
	}

	/// <summary>
	/// Sets no parent; _FindSceneObject later moves the screen in slot 10 under the main screen's
	/// parent. The anchor uses the layer 8 camera.
	/// </summary>
	public void CreateHeroUI(int iLevel)
	{
		string strDir = "UIHH_Hero_New";
		GameObject prefab = fcResourceManager.Instance.LoadPrefab(strDir);
		GameObject hero = GameObject.Instantiate(prefab) as GameObject;
		hero.name = strDir;
		hero.transform.localScale = new Vector3(1f, 1f, 1f);
		UIAnchor uiAnchor = hero.GetComponent<UIAnchor>();
		if (uiAnchor == null)
			uiAnchor = hero.AddComponent<UIAnchor>();
		
		uiAnchor.uiCamera = NGUITools.FindCameraForLayer(8);
		this._listSceneInfo[iLevel][10] = hero.GetComponent<fcUIScene>();
	}

	/// <summary>
	/// Keys 1, 2, 3, 5, 6 and 7 have sprite names; 4 and any other key give an empty string.
	/// </summary>
	public string GetAwakeningResourceIcon(int Index)
	{
		switch (Index)
		{
			case 1:
				return "UI_HeroSkill282";
			case 2:
				return "UI_Hardnium";
			case 3:
				return "UI_HardniumGreen";
			case 5:
				return "UI_Advancement";
			case 6:
				return "UI_RandomAdvancement";
			case 7:
				return "UI_Enhancement";
			default:
				break;
		}

		return string.Empty;
	}

	/// <summary>
	/// Copies the source widget size to the destination. Returns false and changes nothing if
	/// either widget is missing.
	/// </summary>
	public static bool SetWidgetSize(GameObject src, GameObject dest)
	{
		UIWidget srcOgjWidget = src.GetComponent<UIWidget>();
		if (null == srcOgjWidget)
			return false;

		UIWidget destOgjWidget = dest.GetComponent<UIWidget>();
		if (null == destOgjWidget)
			return false;

		destOgjWidget.width = srcOgjWidget.width;
		destOgjWidget.height = srcOgjWidget.height;

		return true;
	}

	public static bool SetWidgetSize( Vector3 targetScale ,GameObject dest)
	{

		UIWidget destOgjWidget = dest.GetComponent<UIWidget>();
		if (null == destOgjWidget)
			return false;

		// Values are truncated: 63.9 becomes 63.
		destOgjWidget.width = (int)targetScale.x;
		destOgjWidget.height = (int)targetScale.y;

		return true;
	}

	/// <summary>
	/// Returns 0 when the child or its sprite is missing, the same value as a real depth of 0.
	/// </summary>
	public static int GetSpriteDepth(GameObject obj, string objname)
	{
		GameObject resultObj = fcUIManager.Instance.FindChild(obj, objname);
		if (null == resultObj)
			return 0;

		UISprite Sprite = resultObj.GetComponent<UISprite>();
		if (null == Sprite)
			return 0;
		
		return Sprite.depth;
	}
	
	/**
	 * @fn	public string GetEmoticon(fcE_UI_EMOTICON_LIST eEmoticon)
	 * 
	 * @brief 이모티콘 코드를 얻어오기
	 * 
	 * @param	eEmoticon	이모티콘 타입
	 * 
	 * @return	유니코드(문자)를 리턴
	 */
	public string GetEmoticon(fcE_UI_EMOTICON_LIST eEmoticon)
	{
		// Linear scan of the emoticon table; the first entry of that type gives its code as one
		// character. Convert.ToChar throws for codes outside 0 to 65535. No match logs and returns
		// an empty string.
		string unicode = string.Empty;
		foreach (fcDataInfoEmoticon _dataInfo in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.EmoticonList].Values)
		{
			if (_dataInfo.m_eEmoticonType == eEmoticon )
			{
				int unicodevalue = _dataInfo.m_iCode;
				unicode = Convert.ToChar(unicodevalue).ToString();
				return unicode;
			} 
		}
		fcDebug.Log("[fcUIManager] GetEmoticon " + eEmoticon, "None");
		return unicode;
	}

	public string GetEmoticon(string targetText)
	{
		string emotionText = string.Empty;
		// Every occurrence of each table entry's symbol is replaced. Entries run in table order
		// and see text already changed by earlier ones. The log shows only the last character
		// produced.
		foreach (fcDataInfoEmoticon _dataInfo in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATAINFO_TYPE.EmoticonList].Values)
		{
			if ( targetText.IndexOf(_dataInfo.m_SymbolCode) != -1)
			{
				int unicodevalue = _dataInfo.m_iCode;
				emotionText = Convert.ToChar(unicodevalue).ToString();
				targetText = targetText.Replace(_dataInfo.m_SymbolCode, emotionText);
			} 
		}
		fcDebug.Log("[fcUIManager] GetEmoticon " + emotionText, "None");
		return targetText;
	}
	
	/**
	 * @fn	public int AddTextListSplitStrings(UITextList textList, string text)
	 * 
	 * @brief split된 문자열을 가짐
	 * 
	 * @param	textList	text를 넣을 UITextList
	 * @param	text		이놈을~
	 * 
	 * @return	갯수
	 */
	public static int AddTextListSplitStrings(UITextList textList, string text)
	{
		// The verbatim pattern \\n matches a backslash followed by n, not a newline. Text made of
		// A, those two literal characters, then B adds A and B and returns 2. Text without the
		// pair adds one line, even when empty.
		string[] splitAngel = System.Text.RegularExpressions.Regex.Split(text, @"\\n");
		foreach(string line in splitAngel)
		{
			textList.Add(line);
		}
		return splitAngel.Length;
	}
	
	// 튜토리얼 UI Camera Setting
	public void SetDefaultTutorialUICamera()
	{
		// Restores the camera size, viewport and position, both anchor sides and the focus panel
		// position saved in Init, then the tutorial box camera depth. Nothing happens if Init
		// found no camera.
		if (_goTutorialUICamera != null)
		{
			_goTutorialUICamera.GetComponent<Camera>().orthographicSize	= _orgTutorialCamOrthographicSize;	// camera oponent
			_goTutorialUICamera.GetComponent<Camera>().rect				= _orgTutorialCamRect;			// camera viewport 
			_goTutorialUICamera.GetComponent<Camera>().transform.position		= _orgTutorialCamPos;			// camera position
			
			_goTutorialAnchor.GetComponent<UIAnchor>().side	= _orgTutorialAnchorSide;
			_goTutorialControlPanel.GetComponent<UIAnchor>().side	= _orgTutorialControlPanelSide;
			_goTutorialFocusPanel.transform.localPosition	= _orgTutorialFocusPanelLocalPosition;

			SetDefaultTutorialCameraDepth();
		}
	}

	public void SetTutorialPanelAnchor(UIAnchor.Side controlPanelSide, UIAnchor.Side focusPanelSide, bool bResetLocalPosition = true)		// 튜토리얼 anchor 설정
	{
		if (_goTutorialUICamera == null)
			return;

		// focusPanelSide is applied to the Anchor object and controlPanelSide to the control
		// panel. The focus panel itself only gets its local position reset when requested. Render
		// draws the camera once, immediately, with the new layout.
		_goTutorialAnchor.GetComponent<UIAnchor>().side	= focusPanelSide;
		_goTutorialControlPanel.GetComponent<UIAnchor>().side	= controlPanelSide;

		if (bResetLocalPosition)
			_goTutorialFocusPanel.transform.localPosition	= _v3PosZero;

		_goTutorialUICamera.GetComponent<Camera>().Render();
	}

	/// <summary>
	/// Copies the orthographic size, viewport and position from targetCam;
	/// SetDefaultTutorialUICamera undoes this.
	/// </summary>
	public void SetTutorialCameraParam(Camera targetCam)
	{
		_goTutorialUICamera.GetComponent<Camera>().orthographicSize = targetCam.orthographicSize;
		_goTutorialUICamera.GetComponent<Camera>().rect = targetCam.rect;
		_goTutorialUICamera.GetComponent<Camera>().transform.position = targetCam.transform.position;
	}

	/// <summary>
	/// This and the default-depth call are both skipped until Init has created the tutorial box.
	/// </summary>
	public void SetTutorialCameraDepth(float depth)
	{
		if (_TutorialBox != null)
		{
			_TutorialBox.SetCameraDepth(depth);
		}
	}

	public void SetDefaultTutorialCameraDepth()
	{
		if (_TutorialBox != null)
		{
			_TutorialBox.SetDefaultCameraDepth();
		}
	}

	public static void ChangeButtonScale(GameObject gameObject, Vector3 scale)
	{
		gameObject.transform.localScale = scale;
		// UIButtonScale and TweenScale get the same value, with the tween's from and to equal, so
		// later button or tween playback keeps the new scale.
		UIButtonScale buttonScale = gameObject.GetComponent<UIButtonScale>();
		if (null != buttonScale)
		{
			buttonScale.p_mScale = scale;
		}
		TweenScale TweenInfo = gameObject.GetComponent<TweenScale>();
		if (null != TweenInfo)
		{
			TweenInfo.to = scale;
			TweenInfo.from = scale;
		}
	}

	public void CreateFocusEffect(out GameObject target, GameObject parent, Vector3 position, Vector3 scale, string name = "", int depth = 1, int sortingOrder = 0)
	{
		GameObject focusObject = fcResourceManager.Instance.LoadPrefab("UI_TutorialFocus");
		// target is null when the prefab is missing. The default name is the parent's name plus
		// Focus. ChangeParent sets layer and activation, and position and scale are set after it
		// because reparenting keeps world values. The prefab must carry a UIPanel.
		if (null == focusObject)
		{
			target = null;
			return;
		}
		target = GameObject.Instantiate(focusObject, Vector3.zero, Quaternion.identity) as GameObject;
		target.name = name.Length > 0 ? name : parent.name + "Focus";
		fcUIManager.Instance.ChangeParent(target, parent);
		target.transform.localPosition = position;
		target.transform.localScale = scale;
		target.GetComponent<UIPanel>().depth = depth;
		target.GetComponent<UIPanel>().sortingOrder = sortingOrder;
		target.SetActive(true);
	}

	public void SetIconStageClear(GameObject goObject, fcE_MISSION_STAGE_TYPE eType, bool bClear, bool bOpen, bool isUpdateScale)
	{
		UISprite IconSprite = goObject.GetComponent<UISprite>();
		if (null == IconSprite)
		{
			IconSprite = goObject.AddComponent<UISprite>();
		}
		// The atlas is replaced with the one from the MissionAtlas2 prefab unless the current
		// atlas is named UI_Planet_NormalClear.
		if (IconSprite.atlas == null || IconSprite.atlas.name != "UI_Planet_NormalClear")
		{
			IconSprite.atlas = fcResourceManager.Instance.LoadPrefab("MissionAtlas2").GetComponent<UIAtlas>();
		}
		// Open stages take the clear or normal sprite, indexed by the stage type number; closed
		// stages show UI_Planet_Lock.
		if (bOpen)
		{
			IconSprite.spriteName = bClear ? fcUIM_MissionPanel.CLEAR_MISSION_ICON_SPRITE_NAME[(int)eType] : fcUIM_MissionPanel.MISSION_ICON_SPRITE_NAME[(int)eType];
		}
		else
		{
			IconSprite.spriteName = "UI_Planet_Lock";
		}

		// The scale is big or small depending on IsFrozenNewContentMissionStageType. It is applied
		// through ChangeButtonScale so that press and tween effects keep it.
		if (isUpdateScale)
		{
			Vector3 targetScale = Vector3.one;
			targetScale = fcDataType.IsFrozenNewContentMissionStageType(eType) ? fcUIM_MissionPanel.MISSION_ICON_SCALE_BIG : fcUIM_MissionPanel.MISSION_ICON_SCALE_SMALL;
			ChangeButtonScale(goObject, targetScale);
		}

		// Runs last so that the widget size matches the sprite chosen above.
		IconSprite.MakePixelPerfect();
	}

	/// <summary>
	/// Mission count of the cached planet, capped by the player's dungeon level when that level is
	/// positive. Count 20 with level 7 gives 7; level 0 or 25 gives 20. Init must have reached the
	/// planet lookup.
	/// </summary>
	public int p_NormalDungeonCount
	{
		get
		{
			int count = _dataInfoPlanet_NormalDungeon.p_iMissionCount;
			if (0 < fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iDungeon
				&& fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iDungeon < count)
			{
				count = fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_iDungeon;
			}
			return count;
		}
	}
}
