/*
 * Drives a mission-start menu of battle-mode buttons. Awake finds each named child button, labels
 * it, and attaches an unlock action and a focus effect to it. Update calls UpdateNotify every few
 * seconds to refresh badges, button colors and focus effects from player state. Event_Click checks
 * the main buttons and opens drop-downs or changes scene, and passes other names to Run, which
 * picks a planet key, mission index and cost and shows a battle-start message. Its confirm
 * callback reaches joinBattle, which sends the start request, so Run must first fill _iKey,
 * _MissionIndex, _iUseValue and _Enter_planet.
 */
using UnityEngine;
public class fcUIM_StartMissionButtons : MonoBehaviour
{
	/// <summary>
	/// These strings are child object names looked up in Awake and also the click names that
	/// Event_Click and Run compare against, so a child renamed in the scene needs the matching
	/// constant changed. Being public, they can be passed to Run from outside.
	/// </summary>
	public static readonly string _strNormalDungeon = "Btn_Normal";
	public static readonly string _strDarkDungeon = "Btn_Dark";
	public static readonly string m_PVP = "PVP";
	public static readonly string m_RaidMain = "Raid";
	public static readonly string m_EventDungeon = "EventDungeon";
	public static readonly string m_EnterEventDungeon = "EnterEventDungeon";
	public static readonly string m_WantedInfo = "WantedInfo";
	public static readonly string m_GuildBoss = "GuildBoss";
	public static readonly string m_Expedition = "Expedition";
	public static readonly string _strNormalRaid = "Btn_NormalRaid";
	public static readonly string _strDarkRaid = "Btn_DarkRaid";
	
	// start mission key
	private int _iKey = 0;
	/// <summary>
	/// Planet data chosen by the last Run. StartMission and joinBattle read it without a null
	/// check, so they must only run after a Run that reached the battle-start message.
	/// </summary>
	private fcDataInfoPlanet _Enter_planet = null;
	/// <summary>
	/// Stamina or energy cost computed in Run and sent with the start-battle request.
	/// </summary>
	private int _iUseValue = 0;
	// start main button
	private GameObject _goRaidMainBtn = null;
	private GameObject _goDungeonMainBtn = null;
	private GameObject _goArenaBtn = null;
	private GameObject _goEventDungeonBtn = null;
	private GameObject _goExpeditionBtn = null;
	private GameObject _goRealPVPBtn = null;
	private GameObject _goTimeAttackBtn = null;
	
	// enable menu action
	private fcUIC_EnableMenuAction _scRaidMainEnableAction = null;
	private fcUIC_EnableMenuAction _scDungeonMainEnableAction = null;
	private fcUIC_EnableMenuAction _scArenaEnableAction = null;
	private fcUIC_EnableMenuAction _scEventDungeonEnableAction = null;
	private fcUIC_EnableMenuAction _scExpeditionEnableAction = null;
	private fcUIC_EnableMenuAction _scTimeAttackEnableAction = null;
	private fcUIC_EnableMenuAction _scDarkRaidEnableAction = null;
	private fcUIC_EnableMenuAction _scDarkDungeonEnableAction = null;
	
	public fcUIC_EnableMenuAction p_scRaidMainEnableAction { get { return _scRaidMainEnableAction; } }
	public fcUIC_EnableMenuAction p_scDungeonMainEnableAction { get { return _scDungeonMainEnableAction; } }
	public fcUIC_EnableMenuAction p_scArenaEnableAction { get { return _scArenaEnableAction; } }
	public fcUIC_EnableMenuAction p_scEventDungeonEnableAction { get { return _scEventDungeonEnableAction; } }
	public fcUIC_EnableMenuAction p_scExpeditionEnableAction { get { return _scExpeditionEnableAction; } }
	public fcUIC_EnableMenuAction p_scTimeAttackEnableAction { get { return _scTimeAttackEnableAction; } }
	public fcUIC_EnableMenuAction p_scDarkRaidEnableAction { get { return _scDarkRaidEnableAction; } }
	public fcUIC_EnableMenuAction p_scDarkDungeonEnableAction { get { return _scDarkDungeonEnableAction; } }
	
	// dungeon drop down menu
	private GameObject _goDungeonDropDown = null;
	public GameObject p_goDungeonDropDown { get { return _goDungeonDropDown; } }
	
	private GameObject _goDungeonButton = null;
	private GameObject _goDarkDungeonButton = null;
	
	// raid drop down menu
	private GameObject _goRaidDropDown = null;
	public GameObject p_goRaidDropDown { get { return _goRaidDropDown; } }
	
	/// <summary>
	/// False when no raid drop-down was found in Awake, instead of throwing.
	/// </summary>
	public bool p_IsActiveRaidDropDown { get { return _goRaidDropDown != null && _goRaidDropDown.activeInHierarchy; } }
	
	private GameObject _goRaidButton = null;
	private GameObject _goDarkRaidButton = null;
	
	// contents
	private GameObject _goContents = null;
	
	// focus animation
	private float _fNotifyUpdateTime = 0;
	
	// 튜토리얼을 위한 최근 선택 stage key
	private int _lastSelectStageKey = 0;
	
	private GameObject _goRaidMainFocus = null;
	private GameObject _goDungeonMainFocus = null;
	private GameObject _goArenaFocus = null;
	private GameObject _goTimeAttackFocus = null;
	private GameObject _goEventDungeonFocus = null;
	private GameObject _goExpeditionFocus = null;
	private GameObject _goNormalRaidFocus = null;
	private GameObject _goDarkRaidFocus = null;
	private GameObject _goDarkDungeonFocus = null;
	
	/// <summary>
	/// Object name of the dungeon main button, which is also its click name.
	/// </summary>
	private readonly string _strDungeonMain = "1000";
	private readonly string _strTimeAttack = "TimeAttack";
	private readonly string _strStage = "Stage_";
	private readonly string _strRealPVP = "RealPVP";
	/// <summary>
	/// One slot per stage button, filled in Awake. Slot i holds the click component of the child
	/// named Stage_(i+1), or stays null if that child was not found. Run reads m_iParam1 from it as
	/// the planet key.
	/// </summary>
	private fcUIEventButtonClick[] _MissionEventButtonList = new fcUIEventButtonClick[fcDataInfoPlanet.MISSION_STAGE_COUNT];
	
	/// <summary>
	/// One-based index. Run resets it to 1, and the dungeon and stage branches overwrite it.
	/// </summary>
	private int _MissionIndex = 1;
	private string _lastSelectObjectName = string.Empty;
	public string p_LastSelectObjectName { get { return _lastSelectObjectName; } }
	public int p_LastSelectStageKey { get { return _lastSelectStageKey; } }
	
	public GameObject p_goRaidMainFocus { get { return _goRaidMainFocus; } }
	public GameObject p_goDungeonMainFocus { get { return _goDungeonMainFocus; } }
	public GameObject p_goArenaFocus { get { return _goArenaFocus; } }
	public GameObject p_goTimeAttackFocus { get { return _goTimeAttackFocus; } }
	public GameObject p_goEventDungeonFocus { get { return _goEventDungeonFocus; } }
	public GameObject p_goExpeditionFocus { get { return _goExpeditionFocus; } }
	public GameObject p_goNormalRaidFocus { get { return _goNormalRaidFocus; } }
	public GameObject p_goDarkRaidFocus { get { return _goDarkRaidFocus; } }
	public GameObject p_goDarkDungeonFocus { get { return _goDarkDungeonFocus; } }
	
	/// <summary>
	/// Every main button is used right after its lookup, so each one must exist. Both drop-downs
	/// are optional: their inner buttons, hidden copies and focus effects are set up only when the
	/// drop-down itself is found.
	/// </summary>
	void Awake()
	{
		GameObject goBtn = null;
		
		//---------------------------------------------------
		// raid main button
		_goRaidMainBtn = fcUIEventButtonClick.AddCompoent(gameObject, m_RaidMain, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goRaidMainBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_Raid"));
		
		_scRaidMainEnableAction = _goRaidMainBtn.AddComponent<fcUIC_EnableMenuAction>();
		_scRaidMainEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_WorldRaid");
		
		_goRaidDropDown = fcUIEventButtonClick.AddCompoent(gameObject, "DropDownMenu_Raid", true);
		if(_goRaidDropDown != null)
		{
			_goRaidButton = fcUIEventButtonClick.AddCompoent(gameObject, _strNormalRaid, true);
			_goDarkRaidButton = fcUIEventButtonClick.AddCompoent(gameObject, _strDarkRaid, true);
			
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goRaidButton, fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_0"));
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goDarkRaidButton, fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_1"));
			
			// A copy of the dark raid button is placed over the raid main button, in the same
			// parent, at scale 1, and then hidden. Only its enable action is kept, in
			// _scDarkRaidEnableAction; the drop-down keeps the original button.
			GameObject darkRaidBtn = (GameObject)GameObject.Instantiate(_goDarkRaidButton);
			fcSingleton<fcUIManager>.Instance.ChangeParent(darkRaidBtn, _goRaidMainBtn.transform.parent.gameObject, false);
			darkRaidBtn.transform.localScale = Vector3.one;
			darkRaidBtn.transform.localPosition = _goRaidMainBtn.transform.localPosition;
			
			_scDarkRaidEnableAction = darkRaidBtn.AddComponent<fcUIC_EnableMenuAction>();
			_scDarkRaidEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_DarkRaid");
			
			darkRaidBtn.SetActive(false);
			
			// Focus effects for the drop-down entries sit on the original buttons inside the
			// drop-down, not on the hidden copy. They start hidden, and UpdateNotify later shows
			// them from contentOpenFocusInfo.
			fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goNormalRaidFocus, _goRaidButton, Vector3.zero, Vector3.one);
			fcSingleton<fcUIManager>.Instance.SetActive(_goNormalRaidFocus, false);
			
			fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goDarkRaidFocus, _goDarkRaidButton, Vector3.zero, Vector3.one);
			fcSingleton<fcUIManager>.Instance.SetActive(_goDarkRaidFocus, false);
			
			// drop down menu 는 처음에 비활성화
			fcSingleton<fcUIManager>.Instance.SetActive(_goRaidDropDown, false);
			
		}
		
		//---------------------------------------------------
		// dungeon main button
		_goDungeonMainBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strDungeonMain, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goDungeonMainBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_1000"));
		
		_scDungeonMainEnableAction = _goDungeonMainBtn.AddComponent<fcUIC_EnableMenuAction>();
		_scDungeonMainEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_Dungeon");
		
		_goDungeonDropDown = fcUIEventButtonClick.AddCompoent(gameObject, "DropDownMenu_Dungeon", true);
		if(_goDungeonDropDown != null)
		{
			_goDungeonButton = fcUIEventButtonClick.AddCompoent(gameObject, _strNormalDungeon, true);
			_goDarkDungeonButton = fcUIEventButtonClick.AddCompoent(gameObject, _strDarkDungeon, true);
			
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goDungeonButton, fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_0"));
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goDarkDungeonButton, fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_1"));
			
			// The copy is made the same way as the dark raid copy: it sits hidden over the dungeon
			// main button, and only its enable action is stored. The normal dungeon entry gets no
			// focus effect, unlike the normal raid entry.
			GameObject darkDungeonBtn = (GameObject)GameObject.Instantiate(_goDarkDungeonButton);
			fcSingleton<fcUIManager>.Instance.ChangeParent(darkDungeonBtn, _goDungeonMainBtn.transform.parent.gameObject, false);
			darkDungeonBtn.transform.localScale = Vector3.one;
			darkDungeonBtn.transform.localPosition = _goDungeonMainBtn.transform.localPosition;
			
			_scDarkDungeonEnableAction = darkDungeonBtn.AddComponent<fcUIC_EnableMenuAction>();
			_scDarkDungeonEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_DarkDungeon");
			
			darkDungeonBtn.SetActive(false);
			
			fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goDarkDungeonFocus, _goDarkDungeonButton, Vector3.zero, Vector3.one);
			fcSingleton<fcUIManager>.Instance.SetActive(_goDarkDungeonFocus, false);

			// drop down menu 는 처음에 비활성화
			fcSingleton<fcUIManager>.Instance.SetActive(_goDungeonDropDown, false);
		}
		
		//---------------------------------------------------
		// time attack button
		_goTimeAttackBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strTimeAttack, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goTimeAttackBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_TimeAttack"));
		
		_scTimeAttackEnableAction = _goTimeAttackBtn.AddComponent<fcUIC_EnableMenuAction>();
		_scTimeAttackEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_TimeAttack");
		
		// arena button
		_goArenaBtn = fcUIEventButtonClick.AddCompoent(gameObject, m_PVP, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goArenaBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_PVP"));
		
		_scArenaEnableAction = _goArenaBtn.AddComponent<fcUIC_EnableMenuAction>();
		_scArenaEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_PVP");
		
		// realpvp button
		_goRealPVPBtn = fcUIEventButtonClick.AddCompoent(gameObject, _strRealPVP, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goRealPVPBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_RealPVP"));
		
		// goBtn is scratch here and in the stage loop below; the wanted-info object itself is not
		// stored.
		goBtn = fcUIEventButtonClick.AddCompoent(gameObject, m_WantedInfo, true);
		
		// expedition
		_goExpeditionBtn = fcUIEventButtonClick.AddCompoent(gameObject, m_Expedition, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goExpeditionBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Expedition"));
		
		_scExpeditionEnableAction = _goExpeditionBtn.AddComponent<fcUIC_EnableMenuAction>();
		_scExpeditionEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_Expedition");
		
		// event dungeon
		_goEventDungeonBtn = fcUIEventButtonClick.AddCompoent(gameObject, m_EventDungeon, true);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goEventDungeonBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Mission_EventDungeon"));
		
		_scEventDungeonEnableAction = _goEventDungeonBtn.AddComponent<fcUIC_EnableMenuAction>();
		_scEventDungeonEnableAction._strUnlockMessage = fcSingleton<fcGameText>.Instance.GetText("UI_ContentUnlockMessage_EventDungeon");
		
		string itemName = string.Empty;
		// Builds the names Stage_1 to Stage_N. For example, with N of 3 it looks up Stage_1,
		// Stage_2 and Stage_3 into slots 0, 1 and 2.
		for(int i = 0; i < fcDataInfoPlanet.MISSION_STAGE_COUNT; i++)
		{
			itemName = _strStage + (i + 1).ToString();
			goBtn = fcUIEventButtonClick.AddCompoent(gameObject, itemName, true);
			
			if(goBtn != null)
				_MissionEventButtonList[i] = goBtn.GetComponent<fcUIEventButtonClick>();
		}
		
		// _goContents is passed to ShowPopupUI whenever a drop-down closes.
		_goContents = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "Contents");
		
		// focus animation
		Vector3 vScale = new Vector3(0.9f, 0.9f, 0.9f);
		
		// Main-button focus effects start shown or hidden from the shared contentOpenFocusInfo
		// flags. A click on the button clears its flag, so UpdateNotify keeps the effect off from
		// then on.
		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goRaidMainFocus, _goRaidMainBtn, new Vector3(0f, -8f, 0f), vScale);
		fcSingleton<fcUIManager>.Instance.SetActive(_goRaidMainFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidMain);
		
		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goDungeonMainFocus, _goDungeonMainBtn, new Vector3(0f, 5f, 0f), vScale);
		fcSingleton<fcUIManager>.Instance.SetActive(_goDungeonMainFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonMain);

		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goArenaFocus, _goArenaBtn, Vector3.zero, vScale);
		fcSingleton<fcUIManager>.Instance.SetActive(_goArenaFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArena);

		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goTimeAttackFocus, _goTimeAttackBtn, Vector3.zero, vScale);
		fcSingleton<fcUIManager>.Instance.SetActive(_goTimeAttackFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttack);

		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goEventDungeonFocus, _goEventDungeonBtn, Vector3.zero, vScale);
		fcSingleton<fcUIManager>.Instance.SetActive(_goEventDungeonFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusEventDungeon);

		fcSingleton<fcUIManager>.Instance.CreateFocusEffect(out _goExpeditionFocus, _goExpeditionBtn, Vector3.zero, vScale);
		fcSingleton<fcUIManager>.Instance.SetActive(_goExpeditionFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpedition);
	}
	
	/// <summary>
	/// Adds Time.fixedDeltaTime each frame. Once the running total exceeds 5.0, it resets to 0 and
	/// calls UpdateNotify, so no refresh happens on the first frames. UpdateNotify is public and
	/// can be called directly for an earlier refresh.
	/// </summary>
	void Update()
	{
		_fNotifyUpdateTime += Time.fixedDeltaTime;
		
		if(5.0f < _fNotifyUpdateTime)
		{
			_fNotifyUpdateTime = 0.0f;
			UpdateNotify();
		}
	}
	
	/// <summary>
	/// Recomputes every badge, button color and focus effect from current player state and the
	/// notify bits. Each badge needs both its flag and the matching _IsEnable check, so badges stay
	/// hidden until that content's tutorial is done and while its unlock action plays.
	/// </summary>
	public void UpdateNotify()
	{
		// The returned code is a bit mask; each badge below tests one fcE_NOTIFYUI flag.
		int iNotifyCode = fcSingleton<fcPlayerInfo>.Instance.UpdateNotify();
		
		// event dungeon
		_goEventDungeonBtn.SetActive(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bEventDungeon);
		
		// expedition
		_goExpeditionBtn.SetActive(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bExpedition);
		
		// update dungeon drop down menu notify ui
		bool hadClearNormalDungeon = _IsEnableDungeon() && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_Dungeon_New));
		// For example, if the code has Battle_DarkDungeon_New set, the dark dungeon button shows
		// Notify2, and canEnterDarkDungeon below is false even when Battle_DarkDungeon_Event is
		// also set.
		bool hadClearDarkDungeon = _IsEnableDungeon() && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_DarkDungeon_New));
		// Excludes hadClearDarkDungeon, so the dark dungeon button never shows both of its badges
		// at once.
		bool canEnterDarkDungeon = _IsEnableDungeon() && !hadClearDarkDungeon && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_DarkDungeon_Event));
		
		// update dungeon button notify ui
		bool isDungeonMainActive = hadClearNormalDungeon || hadClearDarkDungeon;
		bool isNormalDungeonActive = false;
		
		// update raid drop down menu notify ui
		bool hadClearNormalRaid = _IsEnableWorldBoss() && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_Raid_New));
		// Taken from Battle_DarkRaid_New, not from an event flag. Together with
		// hadClearNormalRaid, it lights the raid main badge.
		bool canEnterDarkRaid = _IsEnableWorldBoss() && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_DarkRaid_New));
		
		// update raid button notify ui
		bool isRaidMainActive = hadClearNormalRaid || canEnterDarkRaid;
		
		// The dungeon main button gets Notify2 whenever either drop-down entry has its new badge.
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goDungeonButton, "Notify", hadClearNormalDungeon);
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goDarkDungeonButton, "Notify2", hadClearDarkDungeon);
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goDarkDungeonButton, "Notify", canEnterDarkDungeon);
		
		// enter button
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goDungeonMainBtn, "Notify2", isDungeonMainActive);
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goDungeonMainBtn, "Notify", isNormalDungeonActive);
		
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goRaidMainBtn, "Notify", isRaidMainActive);
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goRaidButton, "Notify", hadClearNormalRaid);
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goDarkRaidButton, "Notify", canEnterDarkRaid);
		
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goArenaBtn, "Notify", _IsEnableArena() && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_PVP_New)));
		
		// event dungeon 에 대한 처리
		bool hadClearEventDungeon = _IsEnableEventDungeon() && 
			0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_EventDungeon_New));
		// Like the dark dungeon pair, this excludes hadClearEventDungeon, so Notify and Notify2 on
		// the event dungeon button never show together.
		bool hadClearEventDungeon_IfYouEnterEvenDungeon = _IsEnableEventDungeon() && 
			!hadClearEventDungeon && 0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_EventDungeon_Event));
		
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goEventDungeonBtn, "Notify2", hadClearEventDungeon);
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goEventDungeonBtn, "Notify", hadClearEventDungeon_IfYouEnterEvenDungeon);
		
		// expedition 에 대한 처리
		bool hadClearExpedition = _IsEnableExpedition() && 
			0 < (iNotifyCode & (int)(fcE_NOTIFYUI.Battle_Expedition_New));
		
		fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_goExpeditionBtn, "Notify", hadClearExpedition);
		
		// real pvp 에 대한 처리
		fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goRealPVPBtn, fcSingleton<fcPlayerInfo>.Instance.p_IsPossibleCommunityMenu);
		
		// 튜토리얼 팝업 및 대기 중에는 그대로
		if(_IsEnableArena() || !_scArenaEnableAction.isPlayingAction)
		{
			// pvp focus animation 플레이 중에는 enable menu action에서 제어
			fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goArenaBtn, fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(15) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterPVP);
		}
		
		// 튜토리얼 팝업 및 대기 중에는 그대로
		if(_IsEnableTimeAttack() || !_scTimeAttackEnableAction.isPlayingAction)
		{
			// focus animation 플레이 중에는 enable menu action에서 제어
			fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goTimeAttackBtn, fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(19) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterTimeAttack);
		}
		
		// 튜토리얼 팝업 및 대기 중에는 그대로
		if(_IsEnableDungeon() || !_scDungeonMainEnableAction.isPlayingAction)
		{
			// focus animation 플레이 중에는 enable menu action에서 제어
			fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goDungeonMainBtn, fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(13) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDungeon);
		}
		
		// 튜토리얼 팝업 및 대기 중에는 그대로
		if(_IsEnableEventDungeon() || !_scEventDungeonEnableAction.isPlayingAction)
		{
			// focus animation 플레이 중에는 enable menu action에서 제어
			fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goEventDungeonBtn, fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(18) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterEventDungeon);
		}
		
		// 튜토리얼 팝업 및 대기 중에는 그대로
		if(_IsEnableExpedition() || !_scExpeditionEnableAction.isPlayingAction)
		{
			// focus animation 플레이 중에는 enable menu action에서 제어
			fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goExpeditionBtn, fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(17) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterExpedition);
		}
		
		// 튜토리얼 팝업 및 대기 중에는 그대로
		if(_IsEnableWorldBoss() || !_scRaidMainEnableAction.isPlayingAction)
		{
			// focus animation 플레이 중에는 enable menu action에서 제어
			fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goRaidMainBtn, fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(27) && fcSingleton<fcPlayerInfo>.Instance.p_IsEnterWorldBoss);
		}
		
		// Focus effects are re-synced from contentOpenFocusInfo on each refresh, so a flag set
		// there by any code shows its effect on the next call. Of the drop-down entries, only
		// normal raid, dark raid and dark dungeon have effects.
		fcSingleton<fcUIManager>.Instance.SetActive(_goRaidMainFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidMain);
		fcSingleton<fcUIManager>.Instance.SetActive(_goNormalRaidFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidNormal);
		fcSingleton<fcUIManager>.Instance.SetActive(_goDarkRaidFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidDark);
		fcSingleton<fcUIManager>.Instance.SetActive(_goDungeonMainFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonMain);
		fcSingleton<fcUIManager>.Instance.SetActive(_goDarkDungeonFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDark);
		fcSingleton<fcUIManager>.Instance.SetActive(_goArenaFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArena);
		fcSingleton<fcUIManager>.Instance.SetActive(_goTimeAttackFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttack);
		fcSingleton<fcUIManager>.Instance.SetActive(_goEventDungeonFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusEventDungeon);
		fcSingleton<fcUIManager>.Instance.SetActive(_goExpeditionFocus, fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpedition);
	}
	
	/// <summary>
	/// Handles a click by the button's object name. Main buttons and drop-down entries are handled
	/// here. Any other name, such as time attack, real PVP, wanted info, event dungeon or a Stage_
	/// button, falls through to Run with key 0.
	/// </summary>
	void Event_Click(string strName)
	{
		// raid main button
		if(strName == m_RaidMain)
		{
			// The guest check comes before the unlock check, so guests get the guest message even
			// before raid is unlocked.
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			// 레이드 어느정도 진행했는지 확인
			// 진행하지 않았다면 메세지 창을 통해 언제 사용할 수 있는지 알려줌
			if(!fcSingleton<fcPlayerInfo>.Instance.p_IsEnterWorldBoss)
			{
				// The grade's enum value picks the label key. For example, value 1 reads
				// UI_LABEL_MISSONGRADE_1, the same text the dark entries get in Awake.
				string gradeString = fcSingleton<fcGameText>.Instance.GetText("UI_LABEL_MISSONGRADE_" + (int)fcSingleton<fcDataManager>.Instance.m_OtherData.m_eEnterWorldBossClearStageGrade);
				string message = fcSingleton<fcGameText>.Instance.GetText("USE_RAID").Replace("{StageGradeType}", gradeString);
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			// The focus flag is cleared only after both checks pass, so a refused click leaves the
			// focus effect on.
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidMain = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goRaidMainFocus, false);
			
			// With dark raid unlocked, the drop-down lets the player choose normal or dark;
			// otherwise the raid map opens straight away.
			if(fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDarkRaid)
			{
				fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goRaidDropDown, true);
			}
			else
			{
				// else 여기는 조건 충족이 안되었을 때 발생함
				// 즉! 보스 난이도 체크해야할 쪽이기 때문에! 조건문 따로 걸려있는게 아님
				fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedRaid);
			}
		}
		// pvp button
		else if(strName == m_PVP)
		{
			// Same guest check as raid, again placed before the unlock check.
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			if(!fcSingleton<fcPlayerInfo>.Instance.p_IsEnterPVP)
			{
				// {Level} is replaced with the configured PVP entry level.
				string message = fcSingleton<fcGameText>.Instance.GetText("USE_PVP").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterPVPLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusArena = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goArenaFocus, false);
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedPVP);
		}
		else if(strName == m_Expedition)
		{
			// The level shown is element 0 of m_ExpeditionSlotPlayerLevelOrCostCaratArray.
			// Expedition has no guest check here.
			if(!fcSingleton<fcPlayerInfo>.Instance.p_IsEnterExpedition)
			{
				string strMessage = fcSingleton<fcGameText>.Instance.GetText("USE_EXPEDITION").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_ExpeditionSlotPlayerLevelOrCostCaratArray[0].ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusExpedition = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goExpeditionFocus, false);
			// Expedition goes straight to its own scene and never reaches Run.
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.Expedition, (int)fcGameDefine.ExpeditionType.Invite);
		}
		else if(strName == _strDungeonMain)
		{
			if(!fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDungeon)
			{
				string message = fcSingleton<fcGameText>.Instance.GetText("USE_DUNGEON").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterDungeonLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonMain = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goDungeonMainFocus, false);
			
			// Same choice as for raid: with dark dungeon unlocked the drop-down opens, otherwise
			// the normal dungeon path runs directly.
			if(fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDarkDungeon)
			{
				fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goDungeonDropDown, true);
			}
			else
			{
				// When p_NormalDungeonCount is not above the cleared count, every normal dungeon
				// is done. For example, with 10 dungeons and m_iClearDungeon of 10, the message
				// shows 11 and no scene opens, while 7 cleared goes on to the dungeon map.
				int iLastStageIndex = fcSingleton<fcUIManager>.Instance.p_NormalDungeonCount;

				// check max dungeon
				if(iLastStageIndex <= fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon)
				{
					// MAX 단계 까지 클리어 상태이여서
					string strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_ClearDungeon").Replace("{Value}", (iLastStageIndex + 1).ToString());
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK);
					return;
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedDangeon);
				}
			}
		}
		else if(strName == _strNormalDungeon)
		{
			// The drop-down is closed before the check, so it closes even when the all-cleared
			// message is shown.
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goDungeonDropDown, false, true, _goContents);

			// Same all-cleared check as the main dungeon button's direct path.
			int iLastStageIndex = fcSingleton<fcUIManager>.Instance.p_NormalDungeonCount;

			// check max dungeon
			if(iLastStageIndex <= fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon)
			{
				// MAX 단계 까지 클리어 상태이여서
				string strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_ClearDungeon").Replace("{Value}", (iLastStageIndex + 1).ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedDangeon);
			}
		}
		else if(strName == _strDarkDungeon)
		{
			// There is no unlock check here. In this class the drop-down holding this entry opens
			// only when p_IsEnterDarkDungeon is true.
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusDungeonDark = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goDarkDungeonFocus, false);
			
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goDungeonDropDown, false, true, _goContents);
			
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedDarkDungeon);
		}
		else if(strName == _strNormalRaid)
		{
			// Clearing the flag keeps UpdateNotify from showing the normal raid focus again.
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidNormal = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goNormalRaidFocus, false);
			
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goRaidDropDown, false, true, _goContents);
			
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedRaid);
		}
		else if(strName == _strDarkRaid)
		{
			// Same as normal raid, for the dark raid focus, and then the dark raid map opens.
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusRaidDark = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goDarkRaidFocus, false);
			
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goRaidDropDown, false, true, _goContents);
			
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedDarkRaid);
		}
		else
		{
			// button event
			Run(strName);
		}
	}
	
	/// <summary>
	/// Builds the battle-start prompt for a mode or stage name. Each branch either returns after a
	/// message box or scene change, or sets _iKey, _MissionIndex, the deck type and whether a
	/// confirm step is used. The shared tail then loads the planet, adds the cost line and shows
	/// the prompt with StartMission as callback. Only the event dungeon entry branch uses iKey as
	/// the planet key.
	/// </summary>
	public void Run(string strObjectName, int iKey = 0)
	{
		string strMessage = string.Empty;
		string strAddMessage = string.Empty;

		// Stored before any check, so a refused click still updates the last-selected name and
		// key.
		_lastSelectObjectName = strObjectName;
		_lastSelectStageKey = iKey;
		
		// start key
		_iKey = 0;
		
		// _iKey is reset to 0 just above, so a branch that sets no key makes the tail return
		// without a prompt.
		_MissionIndex = 1;
		fcUIC_BattleStartMessage.DeckType eDeckType = fcUIC_BattleStartMessage.DeckType.Normal;
		
		// Stays true only for the raid, dark raid, event dungeon entry and stage branches; the
		// others set it to false.
		bool isUseConfirm = true;
		
		int selectedPlanetKey = 0;
		
		// Cleared on every Run, so only the guild boss branch sends non-zero values in the start
		// request.
		fcBattleManager.Instance.m_GuildRaidPlanetGrade = 0;
		fcBattleManager.Instance.m_GuildRaidPlanetIndex = 0;
		
		// Event_Click handles this name itself, so this branch runs only when Run is called
		// directly with it.
		if(strObjectName == _strNormalDungeon)
		{
			// 던전은 클리어 하지 않아도 진행 가능해야 한다고 함
			if(!fcSingleton<fcPlayerInfo>.Instance.p_IsEnterDungeon)
			{
				string message = fcSingleton<fcGameText>.Instance.GetText("USE_DUNGEON").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterDungeonLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goDungeonDropDown, false, true, _goContents);
			
			int iMaxDungeonCount = fcSingleton<fcUIManager>.Instance.p_NormalDungeonCount;
			
			// 몇번째 던전을 들어왔는지 따로 알릴 필요 없음(dataInfo 에서 알아볼 수 있는 사항)
			_iKey = fcSingleton<fcUIManager>.Instance.p_DataInfoPlanet_NormalDungeon.m_iKey;
			// Enters the dungeon after the last cleared one. With 3 cleared, both the index and
			// the {Value} in the message are 4.
			_MissionIndex = fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDungeon + 1;
			isUseConfirm = false;
			
			selectedPlanetKey = _iKey;
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_Dungeon").Replace("{Value}", _MissionIndex.ToString());
			// The max-dungeon line is wrapped in color markup, and the tail appends it after the
			// cost line.
			strAddMessage = "\n[00ff00]" + fcSingleton<fcGameText>.Instance.GetText("Msg_MaxDungeon").Replace("{Value}", iMaxDungeonCount.ToString()) + "[-]";
		}
		else if(strObjectName == _strDarkDungeon)
		{
			// Also reached only through direct calls, since Event_Click handles this name. The
			// planet key comes from the dark dungeon data at the cleared count plus 1.
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goDungeonDropDown, false, true, _goContents);

			// get dark dungeon level
			fcDataInfoDarkDungeon dataInfo = fcSingleton<fcDataManager>.Instance.GetDarkDungeonDataInfo(fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_iClearDarkDungeon + 1);
			// dataInfo is used without a null check, so the data table must have an entry for that
			// level.
			fcDataInfoPlanet dataInfoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(dataInfo.m_iPlanetKey, fcE_DATAINFO_TYPE.Planet);
			
			// UseStamina
			int useStamina = dataInfoPlanet.GetUseValue(fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff(), 1);
			
			_iKey = dataInfoPlanet.m_iKey;
			_MissionIndex = 1;
			eDeckType = fcUIC_BattleStartMessage.DeckType.DarkDungeon;
			isUseConfirm = false;
			
			selectedPlanetKey = _iKey;
			
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_DarkDungeon");
			strAddMessage = "\n" + fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_DarkDungeon_VitalityWarn");
		}
		else if(strObjectName == _strTimeAttack)
		{
			// The focus flag is cleared and the buff key reset before the checks, so both happen
			// even when entry is refused.
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusTimeAttack = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goTimeAttackFocus, false);
			
			// time attack selected buff key 초기화(선택된 것 없음)
			fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey = 65535;
			
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			// Entry is allowed at exactly m_iEnterTimeAttackLevel; only a lower player level is
			// refused.
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterTimeAttackLevel)
			{
				string message = fcSingleton<fcGameText>.Instance.GetText("ENTER_TIMEATTACK_LEVEL").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterTimeAttackLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_TimeAttack");
			
			// Time attack uses the fixed planet key 8 and no confirm step.
			_iKey = 8;
			isUseConfirm = false;
			
			selectedPlanetKey = _iKey;
		}
		else if(strObjectName == m_PVP)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			// PVP uses the fixed planet key 10 and the PvP deck.
			_iKey = 10;
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_PVP");
			
			eDeckType = fcUIC_BattleStartMessage.DeckType.PvP;
			isUseConfirm = false;
			
			selectedPlanetKey = _iKey;
		}
		else if(strObjectName == _strRealPVP)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			if(!fcSingleton<fcPlayerInfo>.Instance.p_IsEnterRealPVPLevel)
			{
				string message = fcSingleton<fcGameText>.Instance.GetText("USE_REAL_PVP").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iEnterRealPVPLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_RealPVP");
			// Real PVP asks for an opponent name instead of showing a battle-start message;
			// _RequestBattlePlayer receives the typed text.
			fcSingleton<fcUIManager>.Instance.ShowInputUI(strMessage, _RequestBattlePlayer, string.Empty, null, fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize);
			// Prefilled with m_strBattleName, which _RequestBattlePlayer sets after it sends a
			// request.
			fcUIManager.m_InputUI.SetInputText(fcSingleton<fcPlayerInfo>.Instance.m_strBattleName);
			
			isUseConfirm = false;
			
			// 이 2개의 기능과는 관계 없음
			selectedPlanetKey = _iKey;
			// Returns before the shared tail, so no planet is loaded and _iKey stays 0.
			return;
		}
		else if(strObjectName == m_RaidMain)
		{
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_WorldRaid");
			
			// The map key comes from the current raid boss key. As a raid, this branch keeps the
			// confirm step and the normal deck.
			_iKey = fcDataInfoPlanet.GetWorldBossMapKey(fcBattleManager.Instance.p_iRaidBossKey);
			
			selectedPlanetKey = _iKey;
		}
		else if(strObjectName == _strDarkRaid)
		{
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_DarkRaid");
			
			// The dark raid map key comes from the dark raid boss key, with the DarkRaid deck.
			_iKey = fcDataInfoPlanet.GetDarkRaidMapKey(fcBattleManager.Instance.m_usDarkRaidBossKey);
			
			selectedPlanetKey = _iKey;
			eDeckType = fcUIC_BattleStartMessage.DeckType.DarkRaid;
		}
		else if(strObjectName == m_EventDungeon)
		{
			fcSingleton<fcUIManager>.Instance.contentOpenFocusInfo.isFocusEventDungeon = false;
			fcSingleton<fcUIManager>.Instance.SetActive(_goEventDungeonFocus, false);
			
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			if(fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpecialDungeonLevel)
			{
				string message = fcSingleton<fcGameText>.Instance.GetText("ENTER_SPECIALDUNGEON_LEVEL").Replace("{Level}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iSpecialDungeonLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(message, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			// Event dungeon only opens its map scene. _iKey is still 0, so the tail returns
			// without a prompt.
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.ProceedPlanetMap, (int)fcGameDefine.ProceedPlanetMapType.ProceedEventDungeon);
			
			selectedPlanetKey = _iKey;
		}
		else if(strObjectName == m_EnterEventDungeon)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_EventDungeon");

			// The caller's key is the planet key here. A key of 0 or less makes the tail return
			// without a prompt.
			_iKey = iKey;
			
			selectedPlanetKey = _iKey;
		}
		else if(strObjectName == m_WantedInfo)
		{
			// The key is chosen by the player's current mission grade. The tail sets the mission
			// index to 0 when the planet's mode is Wanted.
			_iKey = fcSingleton<fcDataManager>.Instance.GetWantedMissionKey(fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade);
			
			selectedPlanetKey = _iKey;
			
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_Mission");
			
			isUseConfirm = false;
		}
		else if(strObjectName == m_GuildBoss)
		{
			// Starts from the mission panel's current key. The branch returns silently if there is
			// no rank info or no planet data for that key.
			_iKey = fcUIManager.m_MissionUI.p_MissionPanel.GetCurrentMissionKey();
			
			fcGuildRaidRankInfo guildRaidRankInfo = fcSingleton<fcGuildManager>.Instance.GetGuildRaidRankInfo(_iKey);
			if(guildRaidRankInfo == null)
				return;
			
			fcDataInfoPlanet dataInfoPlanet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(_iKey, fcE_DATAINFO_TYPE.Planet);
			if(dataInfoPlanet == null)
				return;
			
			// select key 보정
			_iKey = fcSingleton<fcDataManager>.Instance.m_OtherData.GetGuildBossPlanetKey(dataInfoPlanet.m_iGuildBossGroupKey, guildRaidRankInfo.m_iBossKey);
			
			// Grade and one-based step index are kept on the battle manager, and the start request
			// sends them.
			fcBattleManager.Instance.m_GuildRaidPlanetGrade = (int)fcSingleton<fcPlayerInfo>.Instance.m_eCurMissionGrade;
			fcBattleManager.Instance.m_GuildRaidPlanetIndex = fcUIManager.m_MissionUI.p_MissionPanel.p_iMissionPlanetStepIndex + 1;
			
			strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_GuildRaid");
			selectedPlanetKey = _iKey;
			
			isUseConfirm = false;
		}
		else
		{
			// Any other name is matched against the stage button names. No match leaves _iKey at
			// 0, and nothing is shown.
			string itemName = string.Empty;
			
			// stage button event
			for(int i = 0; i < fcDataInfoPlanet.MISSION_STAGE_COUNT; i++)
			{
				itemName = _strStage + (i + 1).ToString();
				
				if(strObjectName == itemName)
				{
					// The planet key is the m_iParam1 stored on the matching button component.
					_iKey = _MissionEventButtonList[i].m_iParam1;
					_MissionIndex = i + 1;
					
					selectedPlanetKey = _iKey;
					
					_Enter_planet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(selectedPlanetKey, fcE_DATAINFO_TYPE.Planet);
					int iCurStep = fcUIManager.m_MissionUI.p_MissionPanel.p_iClearedStageStep;
					
					// A stage is open when its zero-based index is at most p_iClearedStageStep.
					// For example, with a cleared step of 2, Stage_3 (i of 2) proceeds and Stage_4
					// (i of 3) is refused.
					if(iCurStep < i)
					{
						string strNotClearText = fcSingleton<fcGameText>.Instance.GetText("Msg_NoClearMission");
						
						// 보상을 가지고 있다면 보상 정보와 함께 표시
						if(_Enter_planet.m_ePresentType != fcGameDefine.PresentFreeType.None)
						{
							// Planets that carry a present show the refusal together with their
							// reward info.
							fcUIManager.m_StageRewardMessage.Show(strNotClearText, selectedPlanetKey, fcUIManager.m_MissionUI.p_MissionPanel.p_bClearedPlanet);
						}
						else
						{
							fcSingleton<fcUIManager>.Instance.ShowMessageBox(strNotClearText, fcE_MESSAGEBOX_TYPE.OK);
						}
						return;
					}
					
					strMessage = fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_Mission");
					
					// Only grades above 0 add a stage-type line, using the type listed at this
					// stage index.
					if(0 < (int)(_Enter_planet.m_eMissionGrade))
					{
						strAddMessage = "\n" + fcSingleton<fcGameText>.Instance.GetText("Msg_StageType" + _Enter_planet.m_eStageTypeList[i].ToString());
					}
					
					break;
				}
			}
			
			// Guests are refused only for keys above 1, and only after a stage match.
			if(1 < _iKey && fcSingleton<fcPlayerInfo>.Instance.m_iKakaoGuestLogin == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_GuestPlayer"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
		}
		
		if(_iKey <= 0)
			return;
		
		// Looked up again by selectedPlanetKey, which equals _iKey in every branch that reaches
		// here.
		_Enter_planet = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlanet>(selectedPlanetKey, fcE_DATAINFO_TYPE.Planet);
		
		if(_Enter_planet == null)
			return;
		
		// 퀘스트 모드는 MissionIndex를 0으로 설정해준다
		int iMissionIndex = _Enter_planet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.Wanted ? _MissionIndex : 0;
		
		// 표시되어야 하는 값 체크(미리)
		_iUseValue = _Enter_planet.GetUseValue(fcSingleton<fcPlayerInfo>.Instance.GetTimeAttackBuff(), iMissionIndex);
		
		// A cost of 0 or less adds no cost line. Otherwise the stamina or energy text, chosen by
		// m_bUseStamina, gets {Value} replaced with the cost.
		if(0 < _iUseValue)
		{
			string kind = string.Empty;
			
			if(_Enter_planet.m_bUseStamina)
				kind = fcSingleton<fcGameText>.Instance.GetText("Msg_Use_Stamina");
			else
				kind = fcSingleton<fcGameText>.Instance.GetText("Msg_Use_Energy");
			
			kind = kind.Replace("{Value}", _iUseValue.ToString());
			
			strMessage = strMessage + "\n" + kind;
		}
		
		// The branch's extra line goes after the cost line.
		if(strAddMessage != string.Empty)
		{
			strMessage += strAddMessage;
		}
		
		// Key, mission index, deck type and isUseConfirm are passed through, with StartMission as
		// the callback.
		fcSingleton<fcUIManager>.Instance.p_BattleStartMessage.ShowMessage(strMessage,
		                                             eDeckType,
		                                             selectedPlanetKey,
		                                             _MissionIndex,
		                                             isUseConfirm,
		                                             StartMission);
	}
	
	// start mission
    private void StartMission(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		// Runs after the battle-start message; only OK is handled, and any other answer does
		// nothing. For a planet that is a PVP map, a raid or time attack, PVP mode with full honor
		// outside a single-play tutorial asks again through ConfirmMaxHonor; every other case
		// joins at once.
		switch (eType)
		{
		case fcE_MESSAGEBOX_CONFIRM_TYPE.OK:
			{
				if (!_Enter_planet.p_IsPvpMap && !_Enter_planet.p_IsRaid && _Enter_planet.m_eMissionModeType != fcE_MISSION_MODE_TYPE.TimeAttack)
				{
					// 정예 모험 | 어둠 모험 | 이계 1층 여부
					bool isCheck = 	(_Enter_planet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Dungeon ||
					                 _Enter_planet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.DarkDungeon ||
					                 (_Enter_planet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Hell && _Enter_planet.m_iContinentIndex == 0));
					
					joinBattle();
				}
				else if (_Enter_planet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.PVP && fcSingleton<fcPlayerInfo>.Instance.p_IsFullHonor && !fcSingleton<fcTutorialManager>.Instance.IsSinglePlayTutorial())
				{
					// 아레나 입장 시 명예포인트를 모두 소모한 상태
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Msg_Enter_MaxHonor"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmMaxHonor);
				}
				else
				{
					// 둘다 아니면 그냥 슥
					joinBattle();
				}
				
				break;
			}
		}
    }
	
	/// <summary>
	/// Ignores the answer. It starts the HeroSlot tutorial and, if that succeeds, opens the
	/// expedition scene with argument 0.
	/// </summary>
	private void ConfirmHeroSlot_NotEnter(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(fcSingleton<fcTutorialManager>.Instance.SetTutorial("HeroSlot"))
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.Expedition, 0);
		}
	}
	
	/// <summary>
	/// OK joins the battle. Any other answer tries the HeroSlot tutorial and opens the expedition
	/// scene if the tutorial starts.
	/// </summary>
	private void ConfirmHeroSlot(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		switch (eType)
		{
		case fcE_MESSAGEBOX_CONFIRM_TYPE.OK:
			{
				joinBattle();
				break;
			}
		default:
			{
				// 튜토리얼 모드 영웅 모험
				if(fcSingleton<fcTutorialManager>.Instance.SetTutorial("HeroSlot"))
				{
					fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcGameDefine.fcSceneKind.Expedition, 0);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Joins only on OK; any other answer to the full-honor warning does nothing.
	/// </summary>
	private void ConfirmMaxHonor(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		switch (eType)
		{
		case fcE_MESSAGEBOX_CONFIRM_TYPE.OK:
			{
				joinBattle();
				break;
			}
		}
	}
	
	/// <summary>
	/// Joins only on OK.
	/// </summary>
	private void ConfirmItemPiece(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			joinBattle();
		}
	}
	
	// planet key or pvp key
	private void joinBattle()
	{
		// Uses the _Enter_planet and _iKey left by Run. PVP maps send only the key.
		if (_Enter_planet.p_IsPvpMap)
		{
			// start pvp
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartPVPReq(_iKey);
		}
		else
		{
			// start mission
			if (_Enter_planet.m_eMissionModeType == fcE_MISSION_MODE_TYPE.Wanted)
			{
                // For Wanted planets, the mission index sent is the wanted info's continent,
                // replacing the value from Run. Without wanted info, the value from Run is kept.
                fcWantedInfo wantedInfo = fcSingleton<fcPlayerInfo>.Instance.GetWantedInfo();
				if (wantedInfo != null)
				{
					_MissionIndex = wantedInfo.m_iContinent;
				}
			}
			
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq(_iKey,
                                                                                _MissionIndex, 
                                                                                _iUseValue, 
                                                                                fcBattleManager.Instance.m_GuildRaidPlanetGrade, 
                                                                                fcBattleManager.Instance.m_GuildRaidPlanetIndex,
			                                                                    true,
			                                                                    fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey);
			
			// start mission 을 가지고 있기 때문에 전달 후 매번 초기화 시켜줌
			// 초기화 이유는 다른 리스트가서 영웅 변경했을 때 꼬이는 현상이 발생 될 수 있기 때문(선택 사항을 enter battle 통해서 작동...)
			fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey = 65535;
		}
		
		// The mission mode is recorded on the UI manager for both PVP and other starts.
		fcSingleton<fcUIManager>.Instance.p_eMissionType = _Enter_planet.m_eMissionModeType;
	}
	
	/// <summary>
	/// Checks the typed opponent name. An empty name, one shorter than 2 characters, or the
	/// player's own nickname shows a message and stops.
	/// </summary>
	private void _RequestBattlePlayer(string strName)
	{
		if (strName.Length <= 0)
		{
			// 입력한 닉네임이 없음
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}
		
		if (strName.Length < 2)
		{
			// 닉네임 길이 부족
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}
		
		if (strName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
		{
			// 자신의 닉네임을 입력함
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_SELF_BATTLE"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}
		
		// 대전 신청
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("WAIT_PVP_PLAYER"), fcE_MESSAGEBOX_TYPE.CANCEL, _WaitBattlePlayer);
		// The cancel-only box opened just before lets the player withdraw the request through
		// _WaitBattlePlayer.
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_RequestPVPReq(strName);
		// Kept so that Run prefills this name the next time the real PVP input opens.
		fcSingleton<fcPlayerInfo>.Instance.m_strBattleName = strName;
		// Real PVP records the mission mode as Normal.
		fcSingleton<fcUIManager>.Instance.p_eMissionType = fcE_MISSION_MODE_TYPE.Normal;
	}
	
	/// <summary>
	/// Only CANCEL sends the cancel request; other answers do nothing.
	/// </summary>
	private void _WaitBattlePlayer(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.CANCEL)
		{
			// 대전 신청 취소
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_RequestPVPCancelReq();
		}
	}
	
	/// <summary>
	/// Closes whichever drop-down is open, passing _goContents as the other close paths do. It
	/// needs both drop-downs to have been found in Awake.
	/// </summary>
	public void CloseScene()
	{
		// drop down menu 가 open 되어있는 상태라면 닫음
		if(_goDungeonDropDown.activeInHierarchy)
		{
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goDungeonDropDown, false, true, _goContents);
		}
		
		if(_goRaidDropDown.activeInHierarchy)
		{
			fcSingleton<fcUIManager>.Instance.ShowPopupUI(_goRaidDropDown, false, true, _goContents);
		}
	}
	
	/// <summary>
	/// Sends the same start request as joinBattle's non-PVP path, but without the Wanted index
	/// change or the buff-key reset.
	/// </summary>
	private void ConfirmJoinBattle(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Battle.Packet_StartBattleReq( 	_iKey,
	                                                                                _MissionIndex, 
	                                                                                _iUseValue, 
	                                                                                fcBattleManager.Instance.m_GuildRaidPlanetGrade, 
	                                                                                fcBattleManager.Instance.m_GuildRaidPlanetIndex,
			                                                                        true,
			                                                                        fcSingleton<fcPlayerInfo>.Instance.m_iTimeAttackSelectBuffKey);
		}
	}
	
	/// <summary>
	/// A content counts as enabled when its tutorial is complete and its unlock action is not
	/// playing. UpdateNotify uses these checks for badges and button colors, with the same tutorial
	/// number per button.
	/// </summary>
	private bool _IsEnableDungeon() { return fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(13) && !_scDungeonMainEnableAction.isPlayingAction; }
	private bool _IsEnableArena() { return fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(15) && !_scArenaEnableAction.isPlayingAction; }
	private bool _IsEnableTimeAttack() { return fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(19) && !_scTimeAttackEnableAction.isPlayingAction; }
	private bool _IsEnableExpedition() { return fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(17) && !_scExpeditionEnableAction.isPlayingAction; }
	private bool _IsEnableWorldBoss() { return fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(27) && !_scRaidMainEnableAction.isPlayingAction; }
	private bool _IsEnableEventDungeon() { return  fcSingleton<fcPlayerInfo>.Instance.IsCompletedTutorial(18) && !_scEventDungeonEnableAction.isPlayingAction; }
	
	/// <summary>
	/// True while any of the eight unlock actions is playing, including the two on the hidden dark
	/// copies.
	/// </summary>
	public bool IsEnableAnimation()
	{
		return _scDungeonMainEnableAction.isPlayingAction || _scArenaEnableAction.isPlayingAction || _scTimeAttackEnableAction.isPlayingAction ||
				_scExpeditionEnableAction.isPlayingAction || _scRaidMainEnableAction.isPlayingAction || _scEventDungeonEnableAction.isPlayingAction ||
				_scDarkDungeonEnableAction.isPlayingAction || _scDarkRaidEnableAction.isPlayingAction;
	}
}
