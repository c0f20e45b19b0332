/*
 * Runs the hero management screen: the hero list, the deck and top panels, the inventory, and the
 * action buttons for party, sell, upgrade, combination, transcendence, revive and reader
 * selection. _Awake caches the child panels and button objects once, and _ChangeScene resets them
 * each time the screen opens. It then fills the hero list on a timed chain (AddHeroList, then
 * DelaySelectHero and, for part 1, SettingReader). Button clicks go through Event_Click, which is
 * debounced by _bEnableButtons and drives ChangeState for the button row and ShowTopUI for the top
 * area. _eState and the selected item of the drag list panel are the shared state that nearly
 * every handler and check reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUIM_Hero_New : fcUIScene
{
	/// <summary>
	/// GameObject names that fcUIEventButtonClick looks up under this scene object. Event_Click
	/// compares the name it receives against these same constants, so a renamed object in the
	/// prefab must be changed here too.
	/// </summary>
	private const string _BtnItem = "Btn_Item";
	private const string _BtnParty = "Btn_Party";
	private const string _BtnPartyRemove = "Btn_RemoveParty";
	private const string _BtnSell = "Btn_Sell";
	private const string _BtnUpgrade = "Btn_Upgrade";
	private const string _BtnUpgradeStart = "Btn_UpgradeStart";
	private const string _BtnUpgradeCancel = "Btn_UpgradeCancel";
	private const string _BtnRevive = "Btn_Revive";
	private const string _BtnClose = "HeroMainCloseButton";
	private const string _BtnSlotAdd = "Btn_SlotAdd";
	private const string _BtnReaderHero = "Btn_ReaderHero";
	private const string _BtnReaderHeroSelect = "Btn_ReaderSelect";
	private const string _BtnReaderHeroSelectCancel = "Btn_ReaderSelectCancel";
	private const string _BtnCombinationStart = "Btn_CombinationStart";
	private const string _BtnCombinationCancel = "Btn_CombinationCancel";
	private const string _BtnTranscendStart = "Btn_TranscendStart";
	private const string _BtnTranscendCancel = "Btn_TranscendCancel";
	private const string _BtnMoveFirst = "Btn_MoveFirst";
	private const string _BtnMoveEnd = "Btn_MoveEnd";
	private const string _BtnAccessory = "Btn_Accessory";
	private const string _BtnManaging = "Btn_Manage";
	private const string _BtnHelp = "Btn_HELP";

	/// <summary>
	/// Names of the help icons, wired with press/release handlers instead of click handlers and
	/// matched again in Event_MouseButtonPress.
	/// </summary>
	private const string _ChangeHelp = "ChangeHelpIcon";
	private const string _CombineHelp = "CombineHelpIcon";
	private const string _TranscendHelp = "TranscendHelpIcon";

	/// <summary>
	/// Cached button objects, filled in _Awake. ChangeState and ButtonsAllHide show and hide them,
	/// so each one must be found before any state change runs.
	/// </summary>
	private GameObject _goItemBtn = null;
	private GameObject _goPartyInBtn = null;
	private GameObject _goPartyRemoveBtn = null;
	private GameObject _goUpgradeBtn = null;
	private GameObject _goUpgradeStartBtn = null;
	private GameObject _goUpgradeCancelBtn = null;
	private GameObject _goReviveBtn = null;
	private GameObject _goSellBtn = null;	
	private GameObject _goReaderHeroBtn = null;
	private GameObject _goReaderHeroSelectBtn = null;
	private GameObject _goReaderHeroSelectCancelBtn = null;
	private GameObject _goCombinationStartBtn = null;
	private GameObject _goCombinationCancelBtn = null;
	private GameObject _goTranscendStartBtn = null;
	private GameObject _goTranscendCancelBtn = null;
	private GameObject _goMoveButtons = null;
	private GameObject _goAccessoryBtn = null;
	private GameObject _goManagingBtn = null;
	private GameObject _goHelpBtn = null;

	private GameObject _goMoneyInfoPanel = null;
	
	/// <summary>
	/// Current screen mode, written only through ChangeState or directly in _ChangeScene; RefreshUI
	/// and EnableCombination branch on it.
	/// </summary>
	private fcE_HEROUI_STATE _eState;
	private fcUIM_Hero_DragUIPanel_New _scHeroListDragPanel;	
		public fcUIM_Hero_DragUIPanel_New p_scHeroListDragPanel { get { return _scHeroListDragPanel; } }
	/// <summary>
	/// Drag list root found scene-wide in _Awake; it is activated in _OnEnable and deactivated in
	/// _OnDisable, since it does not follow this object's activation here.
	/// </summary>
	private GameObject _HeroListDraggableUI = null;
	
	private fcUIM_Hero_InventoryDragUIPanel_New _scDragInventoryPanel;	
		public fcUIM_Hero_InventoryDragUIPanel_New p_scDragInventoryPanel { get { return _scDragInventoryPanel; } }
	private GameObject _InventoryDraggableUI = null;
	private fcUIM_Hero_ListPanel_New _scListPanel = null;
		public fcUIM_Hero_ListPanel_New p_scListPanel { get { return _scListPanel; } }
	private fcUIM_Hero_DeckPanel_New _scDeckPanel = null;
		public fcUIM_Hero_DeckPanel_New p_scDeckPanel { get { return _scDeckPanel; } }
	private fcUIM_Hero_InventoryPanel_New _scInventoryPanel = null;
		public fcUIM_Hero_InventoryPanel_New p_scInventoryPanel { get { return _scInventoryPanel; } }
	private fcUIM_Hero_Revive_New _scMedicalConfirmPanel;
		public fcUIM_Hero_Revive_New p_scMedicalConfirmPanel { get { return _scMedicalConfirmPanel; } }
	private fcUIM_Hero_Upgrade_TopPanel _scUpgradeTopPanel = null;
		public fcUIM_Hero_Upgrade_TopPanel p_scUpgradeTopPanel { get { return _scUpgradeTopPanel; } }
	private fcUIM_Hero_Upgrade_ShowPanel _scUpgradeShowPanel = null;
		public fcUIM_Hero_Upgrade_ShowPanel p_scUpgradeShowPanel { get { return _scUpgradeShowPanel; } }
	private fcUIM_Hero_ReaderSettingPanel _scReaderSettingPanel = null;
		public fcUIM_Hero_ReaderSettingPanel p_scReaderSettingPanel { get { return _scReaderSettingPanel; } }
	private fcUIM_Hero_AccessoryPanel _scAccessoryPanel = null;
		public fcUIM_Hero_AccessoryPanel p_scAccessoryPanel { get { return _scAccessoryPanel; } }
	private fcUIM_Hero_ManagerPanel _scManagingPanel = null;
		public fcUIM_Hero_ManagerPanel p_scManagingPanel { get { return _scManagingPanel; } }
	private fcUIM_TradeItemPanel _scTradeItemPanel = null;
		public fcUIM_TradeItemPanel p_scTradeItemPanel { get { return _scTradeItemPanel; } }

	private UILabel _scGold = null;
	private UILabel _scCarat = null;
	private UILabel _scSlotInfo = null;

	/// <summary>
	/// Hero captured when the sell dialog opens, so ConfirmSellHero and ConfirmSellHeroHighGrade
	/// sell that hero even if the list selection changes while the dialog is up.
	/// </summary>
	private fcCharacterObject _scSelectCO = null;

	/// <summary>
	/// Click debounce flag: Event_Click clears it and EnableButtons restores it 0.2 seconds later,
	/// so a second click inside that window is dropped.
	/// </summary>
	private bool _bEnableButtons = true;
		
	public fcE_HEROUI_STATE p_eState { get { return _eState; } }

	protected override void _Awake()
	{
		// Registers this instance in the static slot first; AddHeroList, DelaySelectHero and
		// Event_Click reach the panels through fcUIManager.m_HeroNewUI, so this must be set before
		// those run.
		fcUIManager.m_HeroNewUI = this;
		// 드래그 리스트
		_HeroListDraggableUI = GameObject.Find("DragHeroListNew");
		// If either drag root is missing, _Awake logs and returns early, so every field assigned
		// below stays null and later calls on them fail.
		if (_HeroListDraggableUI == null)
		{
			fcDebug.LogError("Faild find DragHeroList!");
			return;
		}
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DragUIPanel_New>(_HeroListDraggableUI, "DragUIPanel", ref _scHeroListDragPanel);
		// The drag panel gets a reference to its root object, and the root starts inactive until
		// _OnEnable turns it on.
		_scHeroListDragPanel.m_DragUI = _HeroListDraggableUI;
		fcSingleton<fcUIManager>.Instance.SetActive(_HeroListDraggableUI, false);
		
		_InventoryDraggableUI = GameObject.Find("DragInventoryNew");
		if(_InventoryDraggableUI == null)
		{
			fcDebug.LogError("Faild find DragHeroList!");
			return;
		}
		
		// Same setup as the hero list drag panel: find the component on the "DragUIPanel" child,
		// hand it its root, and start the root inactive so ShowInventory controls when it appears.
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_InventoryDragUIPanel_New>(_InventoryDraggableUI, "DragUIPanel", ref _scDragInventoryPanel);
		_scDragInventoryPanel.m_DragUI = _InventoryDraggableUI;
		fcSingleton<fcUIManager>.Instance.SetActive(_InventoryDraggableUI, false);

		// 리스트 업데이트
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_ListPanel_New>(gameObject, "ListPanel", ref _scListPanel);
		// Each sub-panel is found by child name under this scene object; a missing child leaves
		// its field null, and Show, SetShow or SetActive calls on it later fail.
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_DeckPanel_New>(gameObject, "DeckPanel", ref _scDeckPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_InventoryPanel_New>(gameObject, "InventoryPanel", ref _scInventoryPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Upgrade_TopPanel>(gameObject, "UpgradeTopPanel", ref _scUpgradeTopPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Revive_New>(gameObject, "MedicalConfirmPanel", ref _scMedicalConfirmPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Upgrade_ShowPanel>(gameObject, "State_UpgradeShowPanel", ref _scUpgradeShowPanel);		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_ReaderSettingPanel>(gameObject, "ReaderSettingPanel", ref _scReaderSettingPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_AccessoryPanel>(gameObject, "AccessoryPanel", ref _scAccessoryPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_ManagerPanel>(gameObject, "HeroManagerPanel", ref _scManagingPanel);
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_TradeItemPanel>(gameObject, "TradeItemPanel", ref _scTradeItemPanel);

		// 버튼 이벤트 
		_goItemBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnItem);
		// Buttons whose objects are kept are the ones ChangeState toggles; the close, slot-add and
		// move buttons below are only registered and stay always available.
		_goPartyInBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnParty);
		_goPartyRemoveBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnPartyRemove);
		_goSellBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnSell);
		_goUpgradeBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnUpgrade);
		_goUpgradeStartBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnUpgradeStart);
		_goUpgradeCancelBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnUpgradeCancel);
		_goReviveBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnRevive);
		_goReaderHeroSelectBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnReaderHeroSelect);
		_goReaderHeroSelectCancelBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnReaderHeroSelectCancel);		
		_goReaderHeroBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnReaderHero);
		_goCombinationStartBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnCombinationStart);
		_goCombinationCancelBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnCombinationCancel);
		_goTranscendStartBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnTranscendStart);
		_goTranscendCancelBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnTranscendCancel);
		_goAccessoryBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnAccessory);
		_goManagingBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnManaging);

		_goHelpBtn = fcUIEventButtonClick.AddCompoent(gameObject, _BtnHelp);

		// Parent object of the first/last move buttons; ShowTopUI shows it only in the upgrade,
		// combination and transcend layouts.
		_goMoveButtons = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "ListMoveButtons");

		fcUIEventButtonClick.AddCompoent(gameObject, _BtnClose);
		fcUIEventButtonClick.AddCompoent(gameObject, _BtnSlotAdd);		
		fcUIEventButtonClick.AddCompoent(gameObject, _BtnMoveFirst);
		fcUIEventButtonClick.AddCompoent(gameObject, _BtnMoveEnd);

		fcUIEventButtonPressUP.AddCompoent(gameObject, _ChangeHelp);
		fcUIEventButtonPressUP.AddCompoent(gameObject, _CombineHelp);
		fcUIEventButtonPressUP.AddCompoent(gameObject, _TranscendHelp);
		
		// 소지 재화
		_goMoneyInfoPanel = fcSingleton<fcUIManager>.Instance.FindChild(gameObject, "MoneyInfoPanel");
		// Labels for gold, carat and the used/max hero slot count, written by UpdateMoneyInfo.
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "GoldMount", ref _scGold);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "CaratMount", ref _scCarat);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "SlotInfo", ref _scSlotInfo);

		// 스태틱 텍스트 설정
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goItemBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_Item"));
		// Button captions come from fcGameText by key, set once here and not refreshed when the
		// scene reopens.
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goPartyInBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_Party"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goPartyRemoveBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_PartyRemove"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goSellBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Sell"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goUpgradeBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Upgrade"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goUpgradeStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_UpgradeStart"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goUpgradeCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_UpgradeCancel"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goReviveBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_Revive"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goReaderHeroSelectBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_ReaderSelect"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goReaderHeroSelectCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_ReaderCancel"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goCombinationStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_CombinationStart"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goCombinationCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Main_CombinationCancel"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goTranscendStartBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_TranscendStart"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goTranscendCancelBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_TranscendCancel"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goAccessoryBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Accessory"));
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goManagingBtn, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Hero_Managing"));
	}
	
	protected override void _ChangeScene(int iPart)
	{
		// Shows the full-screen background panel with the given image; _CloseScene passes false
		// with the same image name to hide it.
		fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(true, true, "Stage01_Kepler22b.png");

		// Resets every sub-panel to its closed look before choosing a mode.
		// ToggleAccessoryPanel(1) hides the accessory panel and shows the hero list drag panel,
		// and Expended(true) gives the list its full size.
		fcSingleton<fcUIManager>.Instance.SetActive(_scInventoryPanel.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_InventoryDraggableUI, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scMedicalConfirmPanel.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scUpgradeShowPanel.gameObject, false);
		ToggleAccessoryPanel(1);
		_scManagingPanel.Show(false);
		_scListPanel.Expended(true);
		_scTradeItemPanel.Show(false);

		// Part 0 opens the screen normally: deck panel in Normal order, Normal layout, refreshed
		// money labels, and the hero notification bit cleared before Notify redraws the item
		// badge.
		if(iPart == 0)
		{
			_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Normal, null);
			_eState = fcE_HEROUI_STATE.Normal;
			ShowTopUI(fcE_HEROUI_STATE.Normal);
			ButtonsAllHide();
			UpdateMoneyInfo();
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Hero, false);
			Notify();
		}
		// 리더 선택으로 들어온 경우
		else if(iPart == 1)
		{
			// Part 1 opens straight into reader selection. The reader hero click is replayed at
			// 0.8 seconds, after AddHeroList (0.5 s) and DelaySelectHero (0.6 s) have filled and
			// moved the list, so it reads the list's selected item.
			ButtonsAllHide();
			ChangeState(fcE_HEROUI_STATE.ReaderHero);
			ShowTopUI(fcE_HEROUI_STATE.ReaderHero);			
			p_scReaderSettingPanel.SetShow(true);

			Invoke("SettingReader", 0.8f);
		}

		// Fills the hero list after a 0.5 second delay while a "Processing" message box is shown.
		// The box has a 5 second timeout, and AddHeroList closes it earlier.
		Invoke("AddHeroList", 0.5f);
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Processing"), fcE_MESSAGEBOX_TYPE.NONE, null, 5f);
		// Set explicitly, so that a debounce window left over from before the screen closed cannot
		// block the first click or the replayed SettingReader click.
		_bEnableButtons = true;
	}

	void SettingReader()
	{
		// Runs through the normal click path, so it obeys the _bEnableButtons debounce like a real
		// click.
		Event_Click(_BtnReaderHero);
	}

	void Notify()
	{
		// The badge is a UISprite named "Notify" under the item button. It is enabled when the
		// Item bit is set in the p_iUINotify bitmask: the AND is non-zero only when that bit is
		// on, whatever other bits are set.
		UISprite uiN = null;
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(_goItemBtn, "Notify", ref uiN);
		uiN.enabled = (fcSingleton<fcPlayerInfo>.Instance.p_iUINotify & (int)fcE_NOTIFYUI.Item) > 0;
	}

	void AddHeroList()
	{
		// Invoked by name from _ChangeScene, so renaming this method breaks the call silently. It
		// rebuilds the list, closes the processing box, then schedules DelaySelectHero 0.1 seconds
		// later.
		fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.UpdateHeroList();
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();				
		Invoke("DelaySelectHero", 0.1f);
	}

	void DelaySelectHero() 
	{
		// Calls MoveList with no argument; the move-first button uses the same call, while the
		// move-end button passes false.
		fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.MoveList();
	}

	protected override void _OnEnable()
	{
		// The drag list root is looked up scene-wide in _Awake, so its visibility is switched here
		// to follow this screen being enabled.
		fcSingleton<fcUIManager>.Instance.SetActive(_HeroListDraggableUI, true);
	}
	
	protected override void _OnDisable()
	{
		// The inventory drag root and the confirm and upgrade-show panels are also forced off, so
		// none of them stays visible after the screen is disabled.
		fcSingleton<fcUIManager>.Instance.SetActive(_HeroListDraggableUI, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_InventoryDraggableUI, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scMedicalConfirmPanel.gameObject, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_scUpgradeShowPanel.gameObject, false);
	}
	
	// 카메라 끄기 설정
	public void SetShowHeroList( bool bShow )
	{
		// Turns the drag list's camera component on or off instead of deactivating objects, and
		// does nothing when the panel has no camera object.
		if(p_scHeroListDragPanel.m_goDragCam != null)
		{
			p_scHeroListDragPanel.m_goDragCam.GetComponent<Camera>().enabled = bShow;
		}
	}

	///////////////////////////////////////////////////////////////////////
	// 컨트롤	

	void EnableButtons()
	{
		// Invoked by name 0.2 seconds after each accepted click, which ends the debounce window.
		_bEnableButtons = true;
	}
	
	private void Event_Click(string strGameObjectName)
	{
		// Clicks arriving during the 0.2 second window are dropped entirely, not queued.
		if(!_bEnableButtons)
			return;

		_bEnableButtons = false;		
		Invoke("EnableButtons", 0.2f);

		// The item button toggles: from any other state it opens the inventory and clears the item
		// notification; from Item it returns to Normal. State is set to Normal before RefreshUI,
		// because RefreshUI returns early while the state is still Item.
		if(strGameObjectName == _BtnItem)
		{
			if(_eState != fcE_HEROUI_STATE.Item)
			{
				ChangeState(fcE_HEROUI_STATE.Item);
				ShowInventory(true);
				
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Item, false);
				Notify();
			}
			else 
			{
				ChangeState(fcE_HEROUI_STATE.Normal);
				RefreshUI();
				ShowInventory(false);
			}
		}
		else if(strGameObjectName == _BtnAccessory)
		{
			ToggleAccessoryPanel();
		}
		else if(strGameObjectName == _BtnParty)
		{
			// Puts the deck panel into Setting order with the selected list item, so the next deck
			// action places that hero.
			p_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Setting, p_scHeroListDragPanel.p_SelectItem.gameObject);
		}
		else if(strGameObjectName == _BtnPartyRemove)
		{
			// Looks for the hero in the deck panel first. If it is not there but GetTeamIndex
			// finds it, the message shows that index plus one, so index 0 is shown as 1. Either
			// way nothing is sent.
			int index = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetDeckIndex(p_scHeroListDragPanel.p_SelectItem.p_co);
			if(index == -1)
			{
				// 팀 전투에 있는지 확인.
				index = fcUIManager.m_HeroNewUI.p_scDeckPanel.GetTeamIndex( p_scHeroListDragPanel.p_SelectItem.p_co );
				if(index > -1)
				{
					string strMessage = fcSingleton<fcGameText>.Instance.GetText("OtherInDeck");
					strMessage = strMessage.Replace("{n}", ( index + 1).ToString() );
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMessage, fcE_MESSAGEBOX_TYPE.OK );
				}
				return;
			}

			// Copies the team's uid list and writes 0 into the hero's slot before sending it. For
			// example, with uids [A, B, C] and B at index 1, the request carries [A, 0, C].
			ulong[] arr = fcSingleton<fcPlayerInfo>.Instance.m_Team.GetTeamUidList();
			arr[index] = 0;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SetHeroDeckReq(arr);

			p_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Normal, null);
		}
		else if(strGameObjectName == _BtnSell)
		{
			if(!CheckSellHero())
				return;

			// Captures the hero now; the confirm callbacks use this field rather than the live
			// selection.
			_scSelectCO = p_scHeroListDragPanel.p_SelectItem.p_co;
			
			string str = fcSingleton<fcGameText>.Instance.GetText("ConfirmSell");
			string strColor = fcGAME_TYPE.GetColorForString(_scSelectCO.p_eGrade);
			string strname = fcGAME_TYPE.GetGradeName(_scSelectCO.p_eGrade);
			// The name is built as grade name, then the grade color tag, then the character name,
			// then "[-]" to close the color; the gold amount is wrapped the same way with its own
			// color tag.
			string strValue = strname + strColor + _scSelectCO.p_strCharacterName + "[-]";
			str = str.Replace("{Name}", strValue);

			int iK = fcFormula.SellHero(_scSelectCO.p_eGrade, _scSelectCO.p_iLevel);
			string strGold = "[009900]" + fcGAME_TYPE.ConvertNumberToString(iK) + "[-]";
			str = str.Replace("{Gold}", strGold);
			// Epic grade and above goes through ShowInputUI, where the typed "Keyward_Confirm"
			// text leads to ConfirmSellHeroHighGrade. Lower grades get an OK/Cancel box that calls
			// ConfirmSellHero.
			if(_scSelectCO.p_eGrade >= fcE_GRADE_TYPE.Epic)
			{
				fcSingleton<fcUIManager>.Instance.ShowInputUI(str, ConfirmSellHeroHighGrade, fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"));
			}
			else 
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmSellHero, 0f);
			}
		}
		else if(strGameObjectName == _BtnUpgrade)
		{		
			// Entering upgrade from the main screen puts the selected hero in both the main and
			// the sub slot of the top panel; the player then picks a different sub hero, which
			// RefreshUI applies.
			ChangeState(fcE_HEROUI_STATE.Upgarde);
			ShowTopUI(fcE_HEROUI_STATE.Upgarde);
			p_scUpgradeTopPanel.SetMainHero(p_scHeroListDragPanel.p_SelectItem.p_co, fcE_HEROUI_STATE.Upgarde);
			p_scUpgradeTopPanel.SetSubHero(p_scHeroListDragPanel.p_SelectItem.p_co, fcE_HEROUI_STATE.Upgarde);
		}
		else if(strGameObjectName == _BtnUpgradeStart)
		{
			ChangeState(fcE_HEROUI_STATE.Upgarde);
			ShowTopUI(fcE_HEROUI_STATE.Upgarde);
			// Re-applies the main hero already held by the top panel, so the main slot stays fixed
			// while the list selection stands for the material hero that CheckUpgradeSubHero
			// validates.
			p_scUpgradeTopPanel.SetMainHero(p_scUpgradeTopPanel.p_scMainHero.p_co, fcE_HEROUI_STATE.Upgarde);

			// 강화 가능 여부 체크.
			if(!CheckUpgradeSubHero(true)) 
				return;

			p_scUpgradeTopPanel.Upgrade();
		}
		else if(strGameObjectName == _BtnUpgradeCancel)
		{
			GoMain();
		}
		else if(strGameObjectName == _BtnCombinationStart)
		{
			if(!CheckCombination())
				return;

			// Besides the general combination checks, the material hero must match the main hero's
			// grade exactly.
			if(p_scUpgradeTopPanel.p_scMainHero.p_co.p_eGrade != p_scHeroListDragPanel.p_SelectItem.p_co.p_eGrade)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedNotEqualGrade"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			p_scUpgradeTopPanel.Combination();
		}
		else if(strGameObjectName == _BtnCombinationCancel)
		{
			GoMain();
		}
		else if(strGameObjectName == _BtnTranscendStart)
		{
			ChangeState(fcE_HEROUI_STATE.Transcend);
			ShowTopUI(fcE_HEROUI_STATE.Transcend);
			// Same pattern as upgrade start, but CheckUpgradeSubHero(false) skips the
			// transcended-material check, so a transcended hero may be used here.
			p_scUpgradeTopPanel.SetMainHero(p_scUpgradeTopPanel.p_scMainHero.p_co, fcE_HEROUI_STATE.Transcend);
			// 초월 가능 여부 체크.
			if(!CheckUpgradeSubHero(false)) 
				return;

			p_scUpgradeTopPanel.Transcend();
		}
		else if(strGameObjectName == _BtnTranscendCancel)
		{
			GoMain();
		}
		else if(strGameObjectName == _BtnClose)
		{
			Close();
		}
		else if(strGameObjectName == _BtnRevive)
		{
			// 완전 부활 가능 여부.			
			if(p_scHeroListDragPanel.p_SelectItem.p_co.p_eAliveState 
			   == fcE_HERO_ALIVE_STATE.CompleteRevive)
			{				
				// A hero in the CompleteRevive state is revived by a direct request with its uid;
				// any other state opens the confirm panel for the selected item.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_CompleteRevivalHeroReq(p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid);
			}
			else 
			{
				p_scMedicalConfirmPanel.Show(true, p_scHeroListDragPanel.p_SelectItem);
			}
		}
		else if(strGameObjectName == _BtnSlotAdd)
		{
			// Slot expansion stops at 100 slots. Cost is taken for the next slot number minus 20:
			// with 40 slots, ExpandSlotNeedGold receives 21. A result of -1 ends the click with no
			// message.
			if(fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax >= 100)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ExpandHeroSlotLimit"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}	

			int cost = fcFormula.ExpandSlotNeedGold(fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax + 1 - 20 );
			if(cost == -1)
				return;

			string str = fcSingleton<fcGameText>.Instance.GetText("ExpandHeroSlotCost");
			str = str.Replace("{Gold}", fcGAME_TYPE.ConvertNumberToString(cost));
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmSlotAdd, 0f);
		}
		else if(strGameObjectName == _BtnReaderHero)
		{
			// Opens the reader setting panel with the current reader hero as the old value and the
			// selected list hero as the new one; RefreshUI later updates the new value as the
			// selection changes.
			ChangeState(fcE_HEROUI_STATE.ReaderHero);						
			ShowTopUI(fcE_HEROUI_STATE.ReaderHero);
			p_scReaderSettingPanel.SetShow(true);
			p_scReaderSettingPanel.SetOldReader(fcSingleton<fcPlayerInfo>.Instance.GetReaderHero() );
			p_scReaderSettingPanel.SetNewReader(p_scHeroListDragPanel.p_SelectItem.p_co);
		}
		else if(strGameObjectName == _BtnReaderHeroSelect)
		{
			// With no selected item the click does nothing. Heroes below Rare grade and the hero
			// already set as reader are refused with a message.
			if(p_scHeroListDragPanel.p_SelectItem != null)
			{
				if( (int)p_scHeroListDragPanel.p_SelectItem.p_co.p_CharacterData.m_CharacterData.m_eGradeType < (int)fcE_GRADE_TYPE.Rare )
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Leader_RareGrade"), fcE_MESSAGEBOX_TYPE.OK);
					return;
				}

				if( p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID )
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Already_Leader"), fcE_MESSAGEBOX_TYPE.OK);
					return;
				}

				// GoMain runs right after the request is sent, without waiting for a reply, and
				// recomputes the button state from the selected hero's current data.
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.SetReaderHero( p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid );

				GoMain();
			}
		}
		else if(strGameObjectName == _BtnReaderHeroSelectCancel)
		{
			GoMain();
		}
		else if(strGameObjectName == _BtnMoveFirst)
		{
			p_scHeroListDragPanel.MoveList();
		}
		else if(strGameObjectName == _BtnMoveEnd)
		{
			p_scHeroListDragPanel.MoveList(false);
		}
		else if(strGameObjectName == _BtnManaging)
		{
			_scManagingPanel.Show(true);
		}
	}

	public void Event_MouseButtonPress(string strName)
	{
		// Each help icon shows its own text as a tooltip at Vector3.zero; a name that matches none
		// of them shows nothing.
		if(strName == _ChangeHelp)
		{
			string strHelp = fcSingleton<fcGameText>.Instance.GetText("ChangeHelpDesc");

			fcSingleton<fcUIManager>.Instance.ShowTooltip(strHelp, Vector3.zero);
		}
		else if(strName == _CombineHelp)
		{
			string strHelp = fcSingleton<fcGameText>.Instance.GetText("CombineHelpDesc");

			fcSingleton<fcUIManager>.Instance.ShowTooltip(strHelp, Vector3.zero);
		}
		else if(strName == _TranscendHelp)
		{
			string strHelp = fcSingleton<fcGameText>.Instance.GetText("TranscendHelpDesc");

			fcSingleton<fcUIManager>.Instance.ShowTooltip(strHelp, Vector3.zero);
		}
	}

	public void Event_MouseButtonUp(string strName)
	{
		// Closes the tooltip on any release, whichever icon sent it.
		fcSingleton<fcUIManager>.Instance.CloseTooltip();
	}

	public void HeroManaging(fcE_HERO_UPGRADE_STATE eState)
	{
		// Combination and transcendence both load the selected hero as main and sub in the top
		// panel and close the managing panel, but only after their own checks pass; a failed check
		// leaves the managing panel open.
		if(eState == fcE_HERO_UPGRADE_STATE.Combination)
		{
			if(!CheckCombination())
				return;

			ChangeState(fcE_HEROUI_STATE.Combination);
			ShowTopUI(fcE_HEROUI_STATE.Combination);
			p_scUpgradeTopPanel.SetMainHero(p_scHeroListDragPanel.p_SelectItem.p_co, fcE_HEROUI_STATE.Combination);
			p_scUpgradeTopPanel.SetSubHero(p_scHeroListDragPanel.p_SelectItem.p_co, fcE_HEROUI_STATE.Combination);

			_scManagingPanel.Show(false);
		}
		else if(eState == fcE_HERO_UPGRADE_STATE.Transcend)
		{
			// Transcendence at or above the hero's maximum is refused. Heroes of Rare grade or
			// lower get the low-grade message instead of the "no more" message.
			if(p_scHeroListDragPanel.p_SelectItem.p_co.p_iTranscendence >= p_scHeroListDragPanel.p_SelectItem.p_co.p_iMaxTranscendence)
			{
				string strErrorMore = fcSingleton<fcGameText>.Instance.GetText("NoMoreTranscend");

				if(p_scHeroListDragPanel.p_SelectItem.p_co.p_eGrade <= fcE_GRADE_TYPE.Rare)
				{
					strErrorMore = fcSingleton<fcGameText>.Instance.GetText("FailedLowGradeTranscend");
				}

				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strErrorMore, fcE_MESSAGEBOX_TYPE.OK);
					return;
			}

			// 처음 초월시 제한 레벨 체크
			if( p_scHeroListDragPanel.p_SelectItem.p_co.p_iTranscendence == 0 && p_scHeroListDragPanel.p_SelectItem.p_co.p_iLevel != 30 )
			{
				// The first transcendence requires level exactly 30: a hero at level 29 or 31 with
				// transcendence 0 is refused, while later transcendences skip this check.
				string str = fcSingleton<fcGameText>.Instance.GetText("CheckTranscendLevel");
				str = str.Replace("{level}", 30.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(str, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			ChangeState(fcE_HEROUI_STATE.Transcend);
			ShowTopUI(fcE_HEROUI_STATE.Transcend);
			p_scUpgradeTopPanel.SetMainHero(p_scHeroListDragPanel.p_SelectItem.p_co, fcE_HEROUI_STATE.Transcend);
			p_scUpgradeTopPanel.SetSubHero(p_scHeroListDragPanel.p_SelectItem.p_co, fcE_HEROUI_STATE.Transcend);

			_scManagingPanel.Show(false);
		}
		else if(eState == fcE_HERO_UPGRADE_STATE.Change)
		{
			// 덱에 있으면 불가능.
			if(!CheckHeroChange())
				return;
			
			// Hero change does not call ShowTopUI; it hands the hero to the upgrade show panel
			// and, through ChangeState, hides the inventory and all action buttons.
			ChangeState(fcE_HEROUI_STATE.Change);
			p_scUpgradeShowPanel.StartHeroChange(p_scHeroListDragPanel.p_SelectItem.p_co);

			_scManagingPanel.Show(false);
		}
	}

	public void GoMain()
	{
		// Picks the main-screen state from the selected hero: alive and in any of the five decks
		// gives InParty, alive otherwise gives Normal, not alive gives Dead. The top area always
		// uses the Normal layout.
		if(p_scHeroListDragPanel.p_SelectItem.p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.Alive)
		{
		if(IsDeckHero())
				ChangeState(fcE_HEROUI_STATE.InParty);
		else 
			ChangeState(fcE_HEROUI_STATE.Normal);
		}
		else 
			ChangeState(fcE_HEROUI_STATE.Dead);

		ShowTopUI(fcE_HEROUI_STATE.Normal);		
	}

	public void Close()
	{
		// Hides the inventory before leaving, then returns to the UI and part stored as previous
		// in fcUIManager.
		ShowInventory(false);
		fcSingleton<fcUIManager>.Instance.ChangeScene(fcSingleton<fcUIManager>.Instance.m_iPrevUI, fcSingleton<fcUIManager>.Instance.m_iPrevPart);
		// Outside friend mode the main scene is told to re-add the player's hero info and to
		// reload the main hero.
		if(!fcUIManager.m_VisitUI.p_bFriendMode)
		{
			fcSingleton<fcMainSceneManager>.Instance.AddInfoPlayerHero();
			fcSingleton<fcMainSceneManager>.Instance.p_bReloadMainHero = true;
		}
	}

	/// <summary>
	/// The cost is computed again when OK is pressed, with the same formula as the click handler,
	/// and the request is sent only if fcPaymentConfirm.CheckGold passes.
	/// </summary>
	void ConfirmSlotAdd(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{
		if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			int cost = fcFormula.ExpandSlotNeedGold(fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax + 1 - 20);
			if(cost == -1)
				return;

			// 골드 확인
			if(!fcPaymentConfirm.CheckGold(cost))
				return;

			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_ExpandHeroSlotReq();
		}
	}	
		
	void ConfirmSellHero(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{
		if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			// Cancel does nothing, and a null captured hero sends nothing.
			if(_scSelectCO != null)
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SellHeroReq(_scSelectCO.p_iUid);			
		}
	}
	
	void ConfirmSellHeroHighGrade(string str)
	{		
		if(_scSelectCO != null) 
		{	
			// The input UI is closed only after the sell request is made; with no captured hero it
			// stays open.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Hero.Packet_SellHeroReq(_scSelectCO.p_iUid);
			fcSingleton<fcUIManager>.Instance.CloseInputUI();
		}
	}

	public void ShowInventory(bool bShow) 
	{
		// Showing the inventory collapses the hero list and shows the inventory drag root; hiding
		// reverses both.
		_scListPanel.Expended(!bShow);
		_scInventoryPanel.Show(bShow);
		fcSingleton<fcUIManager>.Instance.SetActive(_InventoryDraggableUI, bShow);
		
		// 인벤이 오픈되는 것이면 한번 불러오도록 수정.
		if( bShow )
		{
			// When IsNewItem returns false the item list is requested from the server; otherwise
			// the inventory panel is redrawn from what it already holds.
			if(!_scDragInventoryPanel.IsNewItem())
			{
				fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_GetItemListReq();
			}
			else 
			{
				p_scInventoryPanel.UpdateInventory();
			}
		}
	}
	void AddItem()
	{
		// Redraws the inventory panel from its current data, without a server request.
		p_scInventoryPanel.UpdateInventory();
	}

	// 강화 재료   
	private bool CheckUpgradeSubHero(bool bUpgrade)
	{
		// 덱에 있으면 불가능.
		if(IsDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co) > -1)
		{
			// Checks the selected list hero as a material, in this order: not in any of the five
			// decks, not in the PVP team, not the reader hero, and, for upgrade only, not
			// transcended. The first failure shows its message and returns false.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntSubMatInDeck"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		// PVP 덱에 있으면 불가능.
		if(IsPVPDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntSubMatInPVPDeck"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		// 리더 캐릭터.
		if( p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NoUpgradeLeaderHero"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		// 초월재료 불가.
		if(bUpgrade && p_scHeroListDragPanel.p_SelectItem.p_co.p_iTranscendence > 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SubHeroTranscend"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// The combination checks run in this order: grade not above the data table's m_eHeroMixGrade,
	/// not in a deck, not in the PVP team, not the reader, then level and upgrade level.
	/// </summary>
	private bool CheckCombination()
	{
		// 조합 제한 걸림.
		if(p_scHeroListDragPanel.p_SelectItem.p_co.p_eGrade > fcSingleton<fcDataManager>.Instance.m_OtherData.m_eHeroMixGrade)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntOverCombination"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		// 덱에 있으면 불가능.
		if(IsDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co) > -1)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntCombinationInDeck"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		// PVP 덱에 있으면 불가능.
		if(IsPVPDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntCombinationInPVPDeck"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		// 리더 캐릭터.
		if( p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NoCombinationLeaderHero"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		// 레벨 레벨.
		if(p_scHeroListDragPanel.p_SelectItem.p_co.p_iLevel < 30 || p_scHeroListDragPanel.p_SelectItem.p_co.p_iUpgradeLevel != 5)
		{
			// The hero must be at least level 30 with upgrade level exactly 5; for example, level
			// 35 with upgrade level 4 is refused.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CannotqualificationCombination"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		return true; 
	}
	
	private bool CheckSellHero()
	{		
		// Selling is refused only for the reader hero and for PVP team members. Ordinary deck
		// membership is not checked here.
		fcCharacterObject lastSelectCO = p_scHeroListDragPanel.p_SelectItem.p_co;

		// 리더캐릭터.
		if( fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID == lastSelectCO.p_iUid )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CantSellReaderHero"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		// PVP 덱에 있으면 불가능.
		if(IsPVPDeckHero(lastSelectCO))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CanntSellInPVPDeck"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		return true; 		
	}

	/// <summary>
	/// Hero change is refused for deck members, PVP team members and the reader hero, checked in
	/// that order.
	/// </summary>
	private bool CheckHeroChange()
	{
		// 덱에 있으면 불가능.
		if(IsDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co) > -1)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("HeroChange_Error_Deck"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		// PVP 덱에 있으면 불가능.
		if(IsPVPDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("HeroChange_Error_PVP"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		// 리더 캐릭터.
		if( p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID )
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("HeroChange_Error_Reader"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		return true; 
	}

	private void ButtonsAllHide()
	{
		// Hides every action button so ChangeState can enable just the set for the new state. The
		// move buttons and the close button are not handled here.
		fcSingleton<fcUIManager>.Instance.SetActive(_goItemBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goPartyInBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goSellBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeStartBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeCancelBtn, false);
		
		// Puts the party-remove button back at the party-in button's position, undoing the move
		// ChangeState makes for InParty.
		_goPartyRemoveBtn.transform.localPosition = _goPartyInBtn.transform.localPosition;
		fcSingleton<fcUIManager>.Instance.SetActive(_goPartyRemoveBtn, false);
		
		fcSingleton<fcUIManager>.Instance.SetActive(_goReviveBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroSelectBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroSelectCancelBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goCombinationStartBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goCombinationCancelBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendStartBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendCancelBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goAccessoryBtn, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goManagingBtn, false);

		fcSingleton<fcUIManager>.Instance.SetActive(_goHelpBtn, false);
	}

	// 탑 부분 자동 설정
	private void ShowTopUI(fcE_HEROUI_STATE eState)
	{
		// 메시지 오브젝트들 비활성화
		_scDeckPanel.SetShow(false);
		// Everything in the top area is hidden first, so exactly one layout is visible afterwards.
		_scUpgradeTopPanel.SetShow(false, eState);
		_scReaderSettingPanel.SetShow(false);		
		fcSingleton<fcUIManager>.Instance.SetActive(_goMoneyInfoPanel, false);
		fcSingleton<fcUIManager>.Instance.SetActive(_goMoveButtons, false);

		// The help button, when it has an fcUIC_HELPButton component, is told the state so it can
		// match the layout shown.
		fcUIC_HELPButton scHelpBtn = _goHelpBtn.GetComponent<fcUIC_HELPButton>();
		if(scHelpBtn != null)
		{
			scHelpBtn.SetType(eState);
		}
		// 강화, 초월, 조합
		switch(eState)
		{
		// Upgrade, combination and transcend share the top upgrade panel plus the money info and
		// move buttons; ReaderHero shows only the reader panel; every other state shows the deck
		// panel and money info.
		case fcE_HEROUI_STATE.Upgarde:
		case fcE_HEROUI_STATE.Combination:
		case fcE_HEROUI_STATE.Transcend:
			_scUpgradeTopPanel.SetShow(true, eState);
			fcSingleton<fcUIManager>.Instance.SetActive(_goMoneyInfoPanel, true);			
			fcSingleton<fcUIManager>.Instance.SetActive(_goMoveButtons, true);			
			break;	
		case fcE_HEROUI_STATE.ReaderHero:
			_scReaderSettingPanel.SetShow(true);
			break;		
		default:
			_scDeckPanel.SetShow(true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goMoneyInfoPanel, true);			
			break;
		}		
	}

	private void ChangeState(fcE_HEROUI_STATE eState) 
	{
		// The state is stored and passed to the list panel before the buttons are rebuilt, so the
		// list reflects the same mode.
		_eState = eState;
		_scListPanel.ChangeState(eState);
		ButtonsAllHide();
		
		switch(eState)
		{
		case fcE_HEROUI_STATE.Normal:
			fcSingleton<fcUIManager>.Instance.SetActive(_goItemBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goSellBtn, true);			
			fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroBtn, true);			
			fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goManagingBtn, true);
			
			// In Normal, the party button shown depends on membership in any of the five decks,
			// while Dead uses only the current deck.
			if(IsDeckHero())
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goPartyRemoveBtn, true);			
			}
			else 
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goPartyInBtn, true);				
			}
			ToggleAccessoryPanel(1);

			break;		
		case fcE_HEROUI_STATE.Dead:
			fcSingleton<fcUIManager>.Instance.SetActive(_goItemBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goManagingBtn, true);
			
			// Only the deck at p_iDeckIndex is checked here, so a hero sitting in another deck
			// still gets the party-in button in the Dead state.
			if(IsCurDeckHero())
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goPartyRemoveBtn, true);			
			}
			else 
				fcSingleton<fcUIManager>.Instance.SetActive(_goPartyInBtn, true);
			
			fcSingleton<fcUIManager>.Instance.SetActive(_goReviveBtn, true);
			
			// The revive caption follows the hero's alive state: CompleteRevive gets its own text,
			// every other dead state gets the plain revive text.
			UILabel label = _goReviveBtn.GetComponentInChildren<UILabel>();
			if(p_scHeroListDragPanel.p_SelectItem.p_co.p_eAliveState == fcE_HERO_ALIVE_STATE.CompleteRevive)
			{
				label.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateCompleteRevive");
			}
			else 
			{
				label.text = fcSingleton<fcGameText>.Instance.GetText("HeroStateReviveBtn");
			}
			
			break;
		case fcE_HEROUI_STATE.InParty:
			fcSingleton<fcUIManager>.Instance.SetActive(_goItemBtn, true);		
			
			ShowUpgradeAndCombination();

			// In InParty the remove button takes the sell button's position while the party-in
			// button is also shown, and sell itself stays hidden.
			_goPartyRemoveBtn.transform.localPosition = _goSellBtn.transform.localPosition;
			fcSingleton<fcUIManager>.Instance.SetActive(_goPartyRemoveBtn, true);
			
			fcSingleton<fcUIManager>.Instance.SetActive(_goPartyInBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goManagingBtn, true);
			break;
		case fcE_HEROUI_STATE.Upgarde:
		case fcE_HEROUI_STATE.Combination:
		case fcE_HEROUI_STATE.Transcend:
		case fcE_HEROUI_STATE.Change:
			// GetHero에서 리스트 값 갱신해줌.
			if(_scInventoryPanel.gameObject.activeInHierarchy)
			{
				// The inventory is closed when entering any of these working states, so the list
				// panel expands back over it.
				ShowInventory(false);
			}
				
			if(eState == fcE_HEROUI_STATE.Upgarde)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeStartBtn, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_goUpgradeCancelBtn, true);
			}
			else if(eState == fcE_HEROUI_STATE.Combination)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goCombinationStartBtn, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_goCombinationCancelBtn, true);
			}
			else if(eState == fcE_HEROUI_STATE.Transcend)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendStartBtn, true);
				fcSingleton<fcUIManager>.Instance.SetActive(_goTranscendCancelBtn, true);
			}	
			
			break;
		case fcE_HEROUI_STATE.Item:
			fcSingleton<fcUIManager>.Instance.SetActive(_goItemBtn, true);
			// In Item state the accessory button appears only when the player's content level
			// flags accessories as open.
			if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bAccessory)
			{
				fcSingleton<fcUIManager>.Instance.SetActive(_goAccessoryBtn, true);		
			}
			break;
		case fcE_HEROUI_STATE.ReaderHero:
			fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroSelectBtn, true);
			fcSingleton<fcUIManager>.Instance.SetActive(_goReaderHeroSelectCancelBtn, true);
			break;
		}
	}

	void ShowUpgradeAndCombination()
	{
	}

	/// <summary>
	/// Returns true only for a non-null hero, outside Item state, at level 30 or higher with
	/// upgrade level exactly 5; the same level rule appears in CheckCombination.
	/// </summary>
	private bool EnableCombination(fcCharacterObject co)
	{
		if(co == null)
			return false;

		// Hero 가지고 있지 않은 캐릭터 인벤토리에서...
		if(p_eState == fcE_HEROUI_STATE.Item) 
		{
			return false;
		}

		if(co.p_iLevel < 30 || co.p_iUpgradeLevel != 5 )
		{
			return false;
		}
	
		return true;
	}

	// 기존에 해당리스트에 있었던 것은 포커스를 잃지 않게.
	public void RefreshUI()
	{
		// Called when the list selection changes. It leaves the inventory view untouched and keeps
		// the current mode, so a new selection updates the sub hero or the new reader instead of
		// leaving the mode.
		if(p_scHeroListDragPanel.p_SelectItem == null)
			return;

		// 아이템 리스트 설정이면 아무 이상도 하지 않음.
		if(p_eState == fcE_HEROUI_STATE.Item) 
			return;
		
		fcCharacterObject co = p_scHeroListDragPanel.p_SelectItem.p_co;

		if(p_eState == fcE_HEROUI_STATE.Upgarde)
		{
			p_scUpgradeTopPanel.SetSubHero(co, p_eState);
		}
		else if(p_eState == fcE_HEROUI_STATE.Combination)
		{
			p_scUpgradeTopPanel.SetSubHero(co, p_eState);
		}
		else if(p_eState == fcE_HEROUI_STATE.Transcend)
		{
			p_scUpgradeTopPanel.SetSubHero(co, p_eState);
		}
		else if(p_eState == fcE_HEROUI_STATE.ReaderHero)
		{
			p_scReaderSettingPanel.SetNewReader(co);
		}
		else 
		{
			// 파티 설정 NORMAL 상태로 전환
			if(p_scDeckPanel.m_eOrder != fcE_HERO_DECK_ORDER.Normal)
			{
				// Any pending deck placement is cancelled before the main buttons are rebuilt for
				// the newly selected hero.
				p_scDeckPanel.SetOrder(fcE_HERO_DECK_ORDER.Normal, null);
			}

			if(co.p_eAliveState == fcE_HERO_ALIVE_STATE.Alive)
			{
				if(IsDeckHero(co) > -1)
				{
					ChangeState(fcE_HEROUI_STATE.InParty);
				}
				else 
				{
					ChangeState(fcE_HEROUI_STATE.Normal);
				}
			}
			else 
			{
				ChangeState(fcE_HEROUI_STATE.Dead);
			}
		}
	}
	
	public string GetClassIcon(fcE_CLASS_TYPE eType)
	{
		// Maps a class to its sprite name; a class with no case returns the empty string.
		string strType = string.Empty;
	
		switch(eType)
		{
		case fcE_CLASS_TYPE.Defender:
			strType = "UI_Deck_Class_TankerIcon";
			break;
		case fcE_CLASS_TYPE.Attacker:
			strType = "UI_Deck_Class_FighterIcon";
			break;
		case fcE_CLASS_TYPE.Supporter:
			strType = "UI_Deck_Class_SupporterIcon";
			break;
		case fcE_CLASS_TYPE.Hybrid:
			strType = "UI_Deck_Class_HybridIcon";
			break;
		}
		
		return strType;
	}

	///////////////////////////////////////////////////////////////////////
	//	소지 골드/급여	
	public void UpdateMoneyInfo()
	{
		// Gold and carat text come from the info UI, and slots read owned count over maximum, for
		// example "37/40".
		_scGold.text = fcUIManager.m_InfoUI.GetGoldString();
		_scCarat.text = fcUIManager.m_InfoUI.GetCaratString();
		_scSlotInfo.text = fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Count.ToString() + "/" + fcSingleton<fcPlayerInfo>.Instance.m_iHeroSlotMax.ToString();
	}

	protected override void _CloseScene()
	{
		// Hides the background panel that _ChangeScene showed.
		fcSingleton<fcUIManager>.Instance.SetShowFullScreenPanelCustom(false, true, "Stage01_Kepler22b.png");

		p_scMedicalConfirmPanel.Show(false, null);

		// 신규 히어로 안 보이게.
		foreach(fcCharacterObject co in fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Values )
		{
			// Clears the new flag on every owned hero when the screen closes, so heroes are marked
			// new only until the first visit after they arrive.
			co.m_bNewHero = false;
		}
		
		// Both drag panels are told the screen is closing, and every sub-panel is put back to
		// hidden, so the next _ChangeScene starts from a closed layout.
		_scHeroListDragPanel.OnCloseUI();
		_scDragInventoryPanel.OnCloseUI();
		p_scMedicalConfirmPanel.Show(false, null);
		p_scUpgradeShowPanel.ClosePanel();
		p_scAccessoryPanel.Show(false);
		p_scManagingPanel.Show(false);
		p_scTradeItemPanel.Show(false);

		_scListPanel.ShowListAlignUI(false);
	}
	
	private bool IsDeckHero()
	{
		// Shorthand that checks the selected list hero against all five decks.
		return IsDeckHero(p_scHeroListDragPanel.p_SelectItem.p_co) > -1;		
	}
	
	private bool IsCurDeckHero()
	{
		// Reads only the deck at p_iDeckIndex and compares uids; a null deck counts as not
		// containing the hero.
		List<ulong> deck = fcSingleton<fcPlayerInfo>.Instance.p_DeckList[fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex];
		if(deck != null)
		{
			for(int n = 0; n < deck.Count; n++)
			{
				if(deck[n] == p_scHeroListDragPanel.p_SelectItem.p_co.p_iUid)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	public int IsDeckHero(fcCharacterObject co)
	{
		// Scans five deck lists by uid and returns the index of the first deck holding the hero,
		// or -1. A hero in decks 2 and 4 returns 2; null decks are skipped.
		for(int i = 0; i < 5 ; i++)
		{
			if(fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i] != null)
			{
				for(int j = 0; j < fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i].Count; j++)
				{
					if(fcSingleton<fcPlayerInfo>.Instance.p_DeckList[i][j] == co.p_iUid)
						return i;
				}
			}
		}
		return -1;
	}

	public bool IsPVPDeckHero( fcCharacterObject co)
	{
		// Compares character objects by reference, not by uid, so the hero must be the same object
		// held in the PVP team list.
		foreach( fcCharacterObject member in fcSingleton<fcPlayerInfo>.Instance.m_PVPTeam.m_CharacterObjectList )
		{
			if( co == member )
			{
				return true;
			}
		}

		return false;
	}

	// 1 SHOW, 0 HIDE
	public void ToggleAccessoryPanel(int iParam = -1)
	{
		// iParam 1 hides the accessory panel and shows the hero list drag panel, and 0 does the
		// opposite. With the default -1 the current state flips: if the accessory panel is active
		// it is hidden and the list is shown.
		bool bShow = _scAccessoryPanel.gameObject.activeInHierarchy;
		if(iParam > -1)
		{
			bShow = iParam == 1 ? true : false;			
		}
		_scAccessoryPanel.Show(!bShow);

		fcSingleton<fcUIManager>.Instance.SetActive(_scHeroListDragPanel.gameObject, bShow);
	}

	// 1 SHOW, 0 HIDE
	public void ToggleManagingPanel(int iParam = -1)
	{
		// Same parameter rule as ToggleAccessoryPanel, but the managing panel's object is switched
		// with SetActive instead of its Show method, and no other panel is touched.
		bool bShow = _scManagingPanel.gameObject.activeInHierarchy;
		if(iParam > -1)
		{
			bShow = iParam == 1 ? true : false;			
		}

		fcSingleton<fcUIManager>.Instance.SetActive(_scManagingPanel.gameObject, !bShow);
	}
}
