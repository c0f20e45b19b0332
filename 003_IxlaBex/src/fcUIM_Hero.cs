/*
 * Runs the hero menu scene. It finds its child panels and buttons once in _Awake; each
 * _ChangeScene call then resets every sub-panel and picks a starting state from the requested hero
 * part. Button clicks arrive as names in Event_Click, which works on the hero selected in the drag
 * list panel: it opens panels, sends deck or sell requests, or calls ChangeState. ChangeState
 * holds _eState and decides which action buttons are visible from that state, the deck panel's
 * index and the selected hero. The Check and IsHero methods gate selling, upgrade materials,
 * combination, change, transcendence, awakening, level-up and promotion, and most show a message
 * box when they refuse. Scene entry is staged through Invoke: AddHeroList runs half a second after
 * _ChangeScene, and DelaySelectHero a tenth of a second after that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 영웅 메뉴 씬 처리
/// </summary>

public enum fcE_PartyMode
{
	/// <summary>
	/// SetPartyButton maps these modes as follows: None hides both party buttons, Normal shows
	/// both, and Arena shows only the add button and also hides sell and manage. _CloseScene
	/// returns the mode to Normal.
	/// </summary>
	None = -1,
	Normal,
	Arena,
}


/// <summary>
/// _Awake registers the instance as fcUIManager.m_HeroUI, so sibling panels reach it through that
/// static. Several methods here also go through m_HeroUI rather than this.
/// </summary>
public class fcUIM_Hero : fcUIScene
{
	fcUIM_Hero_ListPanel	_scListPanel;
    fcUIM_Hero_DeckPanel _scDeckPanel;
	fcUIM_Hero_Info			_scHeroInfo;

	/// <summary>
	/// This panel sits under the separate DragInventory root, found by name, not under this scene's
	/// object. _Awake points its m_DragUI back at that root.
	/// </summary>
	fcUIM_Hero_InventoryDragUIPanel	_scDragInventoryPanel;
	GameObject					_InventoryDraggableUI;

	fcUIM_Hero_InventoryPanel		_scInventoryPanel;
	fcUIM_Hero_AccessoryPanel_New	_scAccessoryPanel;
	fcUIM_TradeItemPanel			_scTradeItemPanel;
	fcUIM_Hero_ManagerPanel_New		_scManagerPanel;
	fcUIM_Hero_UpgradePanel			_scUpgradePanel;
	fcUIM_Hero_Upgrade_ShowPanel_New _scUpgradeShowPanel;
	fcUIM_Hero_ChangePanel			_scChangePanel;
	fcUIM_Hero_Combine				_scCombine;
	fcUIM_Hero_Transcend			_scTranscend;
	fcUIM_Hero_Slot					_scHeroSlot;
	fcUIM_Hero_Awakening			_scHeroAwakening;
	fcUIM_Hero_Awakening_Material	_scMaterial;
	fcUIM_Hero_Expedition			_scHeroExpedtion;
	fcUIM_Hero_ItemDisarm			_scItemDisarm;
	fcUIM_Hero_LevelUp				_scHeroLevelUp;
	fcUIM_Hero_AdvancementPanel		_scHeroAdvancementPanel;
	fcUIM_Hero_Combine_ResultPanel	_scHeroCombineResultPanel;

	GameObject 			_goBtnAccessory;
	GameObject 			_goBtnItem;
	GameObject 			_goBtnManage;
	GameObject 			_goBtnParty;
	GameObject 			_goBtnRemoveParty;
	GameObject 			_goBtnRevive;
	GameObject 			_goBtnRecover;
	GameObject 			_goBtnSell;
	GameObject 			_goBtnEquipItem;
	GameObject 			_goBtnListButtons;
	GameObject 			_goBtnSellItem;
	GameObject 			_goBtnHeroClose;

	/// <summary>
	/// Each name is used twice: as the child object given to fcUIEventButtonClick.AddCompoent in
	/// _Awake, and as the string Event_Click compares strName against. Both uses have to match.
	/// </summary>
	readonly string 	_strBtnAccessory = "Btn_Accessory";
	readonly string 	_strBtnItem = "Btn_Item";
	readonly string 	_strBtnManage = "Btn_Manage";
	readonly string 	_strBtnParty = "Btn_Party";
	readonly string 	_strBtnRemoveParty = "Btn_RemoveParty";
	readonly string 	_strBtnRevive = "Btn_Revive";
	readonly string 	_strBtnRecover = "Btn_Recover";
	readonly string 	_strBtnSell = "Btn_Sell";
	readonly string 	_strBtnEquipItem = "EquipItem";
	readonly string 	_strBtnListButtons = "ListButtons";
	readonly string 	_strBtnSellItem = "SellItem";
	readonly string 	_strBtnClose = "HeroMainCloseButton";
	readonly string 	_strBtnPrev = "Btn_Prev";
	readonly string 	_strBtnNext = "Btn_Next";

	GameObject			_go3Dview;
	fcUIM_Hero_List_Align_New 	_Align;

	fcUIM_Hero_DragUIPanel	_scHeroListDragPanel;
	GameObject				_HeroListDraggableUI;

	/// <summary>
	/// Current panel mode. It is written by ChangeState, by _ChangeScene's dark dungeon and raid
	/// cases, and by _OnDisable. Event_Click, RefreshUI, ToggleAccessoryPanel and SetPartyButton
	/// read it.
	/// </summary>
	fcE_HEROUI_STATE	_eState;
	/// <summary>
	/// HeroSell captures this hero when the sell prompt opens. The confirm callbacks send its uid,
	/// so the request targets the hero named in the prompt even if the list selection changes while
	/// the prompt is open.
	/// </summary>
	fcCharacterObject	_scSelectCO;

	fcE_PartyMode		_ePartyMode = fcE_PartyMode.Normal;

	// 덱
	fcE_HERO_PART _scenePart;

	/// <summary>
	/// NoSaveArenaPartyItem sets this when it opens the item view. When the item view is closed, a
	/// true value sets the deck panel back to index 5 before the panel is shown. _OnDisable clears
	/// it.
	/// </summary>
	bool _bPVPDeck = false;

	// 장착 리스트 스크롤 끝 원래 값과 마지막으로 적용한 값
	float _fAccessoryEndBaseY;
	/// <summary>
	/// Starts as NaN so that the first SetItemListCamera(true) call records the list's current end
	/// as the base, because NaN compares unequal to every float.
	/// </summary>
	float _fAccessoryEndScaledY = float.NaN;

	/// <summary>
	/// The focus effect created on the close button in _Awake. It starts hidden, and Event_Click
	/// hides it again when close is pressed.
	/// </summary>
	GameObject _goCloseFocus;


	// pulic member method
	public fcUIM_Hero_ListPanel			p_scListPanel				{ get { return _scListPanel; } }
    public fcUIM_Hero_DeckPanel p_scDeckPanel { get { return _scDeckPanel; } }
	public fcUIM_Hero_Info				p_scHeroInfo				{ get { return _scHeroInfo; } }
	public fcUIM_Hero_InventoryDragUIPanel p_scDragInventoryPanel   { get { return _scDragInventoryPanel; } }
	public GameObject					p_goInventoryDraggableUI	{ get { return _InventoryDraggableUI; } }
	public fcUIM_Hero_InventoryPanel	p_scInventoryPanel			{ get { return _scInventoryPanel; } }
	public fcUIM_Hero_AccessoryPanel_New	p_scAccessoryPanel		{ get { return _scAccessoryPanel; } }
	public fcUIM_TradeItemPanel			p_scTradeItemPanel			{ get { return _scTradeItemPanel; } }
	public fcUIM_Hero_ManagerPanel_New	p_scManagerPanel			{ get { return _scManagerPanel; } }
	public fcUIM_Hero_UpgradePanel		p_scUpgradePanel			{ get { return _scUpgradePanel; } }
	public fcUIM_Hero_Upgrade_ShowPanel_New	p_scUpgradeShowPanel	{ get { return _scUpgradeShowPanel; } }
	public fcUIM_Hero_ChangePanel		p_scChangePanel				{ get { return _scChangePanel; } }
	public fcUIM_Hero_Combine			p_scCombine					{ get { return _scCombine; } }
	public fcUIM_Hero_Transcend			p_scTranscend				{ get { return _scTranscend; } }
	public fcUIM_Hero_Slot				p_scHeroSlot				{ get { return _scHeroSlot; } }
	public fcUIM_Hero_Awakening			p_scHeroAwakening			{ get { return _scHeroAwakening; } }
	public fcUIM_Hero_Awakening_Material p_scMaterial				{ get { return _scMaterial; } }
	public fcUIM_Hero_Expedition		p_scHeroExpedtion			{ get { return _scHeroExpedtion; } }
	public fcUIM_Hero_ItemDisarm		p_scItemDisarm				{ get { return _scItemDisarm; } }
	public fcUIM_Hero_LevelUp			p_scHeroLevelUp				{ get { return _scHeroLevelUp; } }
	public fcUIM_Hero_AdvancementPanel	p_scHeroAdvancementPanel	{ get { return _scHeroAdvancementPanel; } }
	public fcUIM_Hero_Combine_ResultPanel p_scHeroCombineResultPanel { get { return _scHeroCombineResultPanel; } }

	public GameObject	p_goBtnEquipItem							{ get { return _goBtnEquipItem; } }

	public GameObject			p_go3Dview							{ get { return _go3Dview; } }
	public fcUIM_Hero_List_Align_New p_Align						{ get { return _Align; } }
	public fcUIM_Hero_DragUIPanel p_scHeroListDragPanel				{ get { return _scHeroListDragPanel; } }
    /// <summary>
    /// True only when the hero list drag panel exists and its object is active in the hierarchy.
    /// The comparison with tmpbool reduces to activeInHierarchy itself.
    /// </summary>
    public bool p_IsActiveHeroListDragPanel { get { bool tmpbool = true; return (_scHeroListDragPanel != null) && (_scHeroListDragPanel.gameObject.activeInHierarchy == tmpbool ? true : false); } }

	public fcE_HEROUI_STATE	p_eState				{ get { return _eState; } }

	public fcE_PartyMode p_ePartyMode				{ get { return _ePartyMode; } }

	// 덱
	public fcE_HERO_PART p_scenePart				{ get { return _scenePart; } }

	public GameObject	p_goCloseFocus				{ get { return _goCloseFocus; } }

	// override
	protected override void	_Awake()
	{
		// Published before any lookups so that code reached from the calls below through
		// fcUIManager.m_HeroUI finds this instance. SetItemListCamera, called a few lines down, is
		// one such case.
		fcUIManager.m_HeroUI = this;

		// Set Draggable UI
		_HeroListDraggableUI = GameObject.Find("DragHeroList");
		// If either drag root is missing, _Awake returns here and none of the panels or buttons
		// below are looked up, which leaves those fields null.
		if( _HeroListDraggableUI == null )
		{
			fcDebug.LogError("Failed find DragHeroList!");
			return;
		}

		// InventoryPanel Set Draggable UI
		_InventoryDraggableUI = GameObject.Find("DragInventory");
		if( _InventoryDraggableUI == null )
		{
			fcDebug.LogError("Failed find DragHeroList!");
			return;
		}

		// DragPanel 가져오기
		fcUIManager.Instance.FindComponent<fcUIM_Hero_DragUIPanel>( _HeroListDraggableUI, "DragUIPanel", ref _scHeroListDragPanel );
		_scHeroListDragPanel.m_DragUI = _HeroListDraggableUI;
		fcUIManager.Instance.SetActive( _HeroListDraggableUI, false );

		// List Panel
		fcUIManager.Instance.FindComponent<fcUIM_Hero_ListPanel>( gameObject, "ListPanel", ref _scListPanel );
        // DeckPanel
        fcUIManager.Instance.FindComponent<fcUIM_Hero_DeckPanel>(gameObject, "DeckPanel", ref _scDeckPanel);

        // HeroInfo
        fcUIManager.Instance.FindComponent<fcUIM_Hero_Info>( gameObject, "HeroInfoPanel", ref _scHeroInfo );
		// Inventory
		fcUIManager.Instance.FindComponent<fcUIM_Hero_InventoryPanel>( gameObject, "InventoryPanel", ref _scInventoryPanel );
		// Drag Inventory
		fcUIManager.Instance.FindComponent<fcUIM_Hero_InventoryDragUIPanel>( _InventoryDraggableUI, "DragUIPanel", ref _scDragInventoryPanel );
		_scDragInventoryPanel.m_DragUI = _InventoryDraggableUI;
		// This runs while the inventory root is still active. SetItemListCamera finds
		// DragInventory with GameObject.Find, which only returns active objects, and the root is
		// hidden on the next line.
		SetItemListCamera( false );
		fcUIManager.Instance.SetActive( _InventoryDraggableUI, false );
		// TradeItemPanel
		fcUIManager.Instance.FindComponent<fcUIM_TradeItemPanel>( gameObject, "TradeItemPanel", ref _scTradeItemPanel );
		// AccessoryPanel
		fcUIManager.Instance.FindComponent<fcUIM_Hero_AccessoryPanel_New>( gameObject, "AccessoryPanel", ref _scAccessoryPanel );
		// ManagerPanel
		fcUIManager.Instance.FindComponent<fcUIM_Hero_ManagerPanel_New>( gameObject, "HeroManagerPanel", ref _scManagerPanel );
		// UpgradePanel
		fcUIManager.Instance.FindComponent<fcUIM_Hero_UpgradePanel>( gameObject, "HeroUpgrade", ref _scUpgradePanel );
		// UpgradeShowPanel
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Upgrade_ShowPanel_New>( gameObject, "State_UpgradeShowPanel", ref _scUpgradeShowPanel );
		fcUIManager.Instance.FindComponent<fcUIM_Hero_ChangePanel>( gameObject, "HeroChange", ref _scChangePanel );
		// 영웅 합성
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Combine>( gameObject, "HeroCombine", ref _scCombine );
		// 초월
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Transcend>( gameObject, "HeroTranscendPanel", ref _scTranscend );
		// 영웅 슬롯
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Slot>( gameObject, "AddSlot", ref _scHeroSlot );
		// 각성 버튼
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Awakening>( gameObject, "HeroAwakening", ref _scHeroAwakening );
		// 각성 재료
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Awakening_Material>( gameObject, "Popup_MaterialsMessage", ref _scMaterial );
		// 영웅 파견
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Expedition>( gameObject, "HeroExpedition", ref _scHeroExpedtion );
		// 장착 해제
		fcUIManager.Instance.FindComponent<fcUIM_Hero_ItemDisarm>( gameObject, "Popup_AccessoryOff", ref _scItemDisarm );
		// 레벨업
		fcUIManager.Instance.FindComponent<fcUIM_Hero_LevelUp>( gameObject, "HeroLevelUp", ref _scHeroLevelUp );
		// 승급
		fcUIManager.Instance.FindComponent<fcUIM_Hero_AdvancementPanel>( gameObject, "HeroAdvancementPanel", ref _scHeroAdvancementPanel );
		// 합성 결과
		fcUIManager.Instance.FindChild(gameObject, "HeroFusionItem").AddComponent<fcUIM_Hero_Combine_ResultPanel>();
		fcUIManager.Instance.FindComponent<fcUIM_Hero_Combine_ResultPanel>( gameObject, "HeroFusionItem", ref _scHeroCombineResultPanel );

		// Accessory Button
		_goBtnAccessory = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnAccessory, true );
		fcUIManager.Instance.SetUILabel( _goBtnAccessory, fcGameText.Instance.GetText( "UI_Label_Hero_Accessory" ) );
		fcUIManager.Instance.SetActive( _goBtnAccessory, false );

		// Item Button
		_goBtnItem = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnItem, true );
		fcUIManager.Instance.SetUILabel( _goBtnItem, fcGameText.Instance.GetText( "UI_Label_Hero_Main_Item" ) );
		
		// Manage Button
		_goBtnManage = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnManage, true );
		fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Hero_Managing" ) );
		
		// Party Button
		_goBtnParty = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnParty, true );
		fcUIManager.Instance.SetUILabel( _goBtnParty, fcGameText.Instance.GetText( "UI_Label_Hero_Main_Party" ) );
		
		// RemoveParty Button
		_goBtnRemoveParty = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnRemoveParty, true );
		fcUIManager.Instance.SetUILabel( _goBtnRemoveParty, fcGameText.Instance.GetText( "UI_Label_Hero_Main_PartyRemove" ) );

		// Revive Button
		_goBtnRevive = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnRevive, true );
		fcUIManager.Instance.SetUILabel( _goBtnRevive, fcGameText.Instance.GetText( "UI_Label_Hero_Main_Revive" ) );
		fcUIManager.Instance.SetActive( _goBtnRevive, false );

		// Recover Button
		_goBtnRecover = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnRecover, true );
		fcUIManager.Instance.SetUILabel( _goBtnRecover, fcGameText.Instance.GetText( "UI_Label_Hero_Main_Recover" ) );
		fcUIManager.Instance.SetActive( _goBtnRecover, false );

		// Sell Button
		_goBtnSell = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnSell, true );
		fcUIManager.Instance.SetUILabel( _goBtnSell, fcGameText.Instance.GetText( "UI_Label_Hero_Sell" ) );
		fcUIManager.Instance.SetActive( _goBtnSell, false );

		_goBtnEquipItem = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnEquipItem, true );
		fcUIManager.Instance.SetUILabel( _goBtnEquipItem, fcGameText.Instance.GetText( "UI_Label_Hero_Item_Equip" ) );

		_goBtnListButtons = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnListButtons, true );
		fcUIManager.Instance.SetUILabel( _goBtnListButtons, fcGameText.Instance.GetText( "UI_Label_Hero_Search" ) );

		_goBtnSellItem = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnSellItem, true );
		fcUIManager.Instance.SetUILabel( _goBtnSellItem, fcGameText.Instance.GetText( "UI_Label_Hero_Sell" ) );

		_goBtnHeroClose = fcUIEventButtonClick.AddCompoent( gameObject, _strBtnClose, true );
		// The focus effect is placed relative to the close button using the given offset and
		// scale, and it is hidden straight away.
		fcUIManager.Instance.CreateFocusEffect( out _goCloseFocus, _goBtnHeroClose, new Vector3( -8.0f, 2.0f, 0.0f ), new Vector3( 0.8f, 0.8f, 0.8f ), string.Empty );
		fcUIManager.Instance.SetActive( _goCloseFocus, false );

		// Prev and Next are registered but not kept in fields. Event_Click routes them to the drag
		// panel's previous and next camera steps.
		fcUIEventButtonClick.AddCompoent( gameObject, _strBtnPrev, true );
		fcUIEventButtonClick.AddCompoent( gameObject, _strBtnNext, true );

		// The align component lives on the ListButtons button object itself. _OnEnable and
		// _OnDisable null-check p_Align before resetting it.
		fcUIManager.Instance.FindComponent<fcUIM_Hero_List_Align_New>( _goBtnListButtons, "ListButtons", ref _Align );

		_go3Dview	=	fcUIManager.Instance.FindChild( gameObject , "3Dview");
	}
	
	/// <summary>
	/// Resets the whole scene for the requested part. Hero info is cleared, the deck panel is shown
	/// and every sub-panel is hidden before the switch assigns the starting state. List sets Normal
	/// and clears the hero notification. Expedition goes through SetExpedition, which calls
	/// ChangeState. The dark modes only set _eState and leave button visibility for a later
	/// ChangeState or RefreshUI call.
	/// </summary>
	protected override void	_ChangeScene( int iPart )
	{
		_scenePart = (fcE_HERO_PART)iPart;

		fcUIManager.Instance.SetActive( _scHeroListDragPanel.gameObject, true );

		ShowInventory( false );
		SetHeroListCamera();

		p_Align.Show( false );

		SetButtonState( iPart );

		_scListPanel.Expended( true );

		// The list is filled by AddHeroList half a second later, and the Processing box covers
		// that wait. AddHeroList closes the box unless the expedition panel is showing.
		Invoke( "AddHeroList", 0.5f );
		fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "Processing" ), fcE_MESSAGEBOX_TYPE.NONE, null, 5.0f );
		fcUIManager.m_HeroUI.p_scHeroInfo.SetData( null );
	

		// 덱
        p_scDeckPanel.SetShow(true);

        // 장착
        ToggleAccessoryPanel(1);
		p_scAccessoryPanel.Show( false );

		// 교환소
		p_scTradeItemPanel.Show( false );
		// 관리
		p_scManagerPanel.Show( false );
		// 업그레이드
		p_scUpgradePanel.Show( false );
		// 변경
		p_scChangePanel.Show( false );
		// 합성
		p_scCombine.Show( false );
		// 초월
		p_scTranscend.Show( false );
		// 영웅 슬롯 추가
		p_scHeroSlot.Show( false );
		// 각성
		p_scHeroAwakening.Show( false );
		// 각성 재료
		p_scMaterial.Show( false );
		// 영웅 파견
		fcUIManager.Instance.SetActive( _go3Dview, false );
		p_scHeroExpedtion.Show( false );
		// 장착 해제
		p_scItemDisarm.Show( false );
		// 레벨업
		p_scHeroLevelUp.Show( false );
		// 승급
		p_scHeroAdvancementPanel.Show( false );
		// This is the one panel here that is null-checked; it is the one created by AddComponent
		// in _Awake.
		if( p_scHeroCombineResultPanel != null )
		{
			p_scHeroCombineResultPanel.Show( false );
		}

		// The chat button and info bar are hidden while the hero scene is up. _OnDisable shows the
		// info bar again outside friend mode.
		fcUIManager.m_ChatUI.ShowChattingButton( false );
		fcUIManager.m_InfoUI.SetShow( false );

		fcUIManager.Instance.SetActive( _goBtnAccessory, false );
		fcUIManager.Instance.SetActive( _goBtnSell, false );

		switch( (fcE_HERO_PART)iPart )
		{
		case fcE_HERO_PART.List:
			_eState = fcE_HEROUI_STATE.Normal;
			fcPlayerInfo.Instance.SetNotify( fcE_NOTIFYUI.Hero, false );
			Notify();
			break;
		case fcE_HERO_PART.Expedition:
			SetExpedition();
			break;
		case fcE_HERO_PART.DarkDungeonAttack:
			_eState = fcE_HEROUI_STATE.DarkDungeonAttack;
			break;
		case fcE_HERO_PART.DarkDungeonDefense:
			_eState = fcE_HEROUI_STATE.DarkDungeonDefense;
			break;
		case fcE_HERO_PART.DarkRaid:
			_eState = fcE_HEROUI_STATE.DarkRaid;
			break;
		}
	}


	/// <summary>
	/// Handles every registered button, keyed by its child name. While an upgrade, combine, change,
	/// transcend, awakening, level-up or promotion is running, all clicks are dropped, close
	/// included, so none of these buttons can interrupt those flows.
	/// </summary>
	void	Event_Click( string strName )
	{
		// 업글, 조합 중에 다른 버튼 클릭막기
		if( fcUIManager.m_HeroUI.p_scUpgradePanel.p_bStartUpgrade ||
			fcUIManager.m_HeroUI.p_scCombine.p_bStartCombine ||
			fcUIManager.m_HeroUI.p_scChangePanel.p_bStartChangae ||
			fcUIManager.m_HeroUI.p_scTranscend.p_bStartTranscend ||
			fcUIManager.m_HeroUI.p_scHeroAwakening.p_bStartAwakening ||
			fcUIManager.m_HeroUI.p_scHeroLevelUp.p_bStartLevelUp ||
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion )
		{
			return;
		}

		if( strName == _strBtnClose )
		{
			// The focus effect is hidden before the deck check. If CheckAndSendSetDeckReq returns
			// false, the scene stays open.
			fcUIManager.Instance.SetActive( _goCloseFocus, false );
			// 셋팅되지 않은 덱 처리
            if(!p_scDeckPanel.CheckAndSendSetDeckReq())
            {
				return;
			}

			Close();

		}
		else if( strName == _strBtnParty )
		{
			// Adds the selected hero to the deck. It is refused first when the deck panel reports
			// a same-key or advancement-key hero already in the deck, then by the mode rules for
			// _scenePart. Only after that is the deck panel put into its Setting order with the
			// selected list item.
			fcCharacterObject			co;
			co = _scHeroListDragPanel.p_SelectItem.p_co;
			if( p_scDeckPanel.HasSameCharacterKeyHeroInDeck(co) )
			{
				fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "EQUAL_HERO_IN_DECK" ), fcE_MESSAGEBOX_TYPE.OK );
				return;
			}

			if(p_scDeckPanel.HasAdvancementCharacterKeyHeroInDeck(co))
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("EQUAL_ADVANCEMENT_HERO_IN_DECK"), fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			// In DarkDungeonAttack the hero is rejected, in this order, if dead, if needing rest,
			// if on expedition (IsHeroExpedition shows its own message), if failing the entry
			// conditions, or if the player info says it cannot attend.
			if( _scenePart == fcE_HERO_PART.DarkDungeonAttack )
			{
				if( co.p_bDarkDungeonDead )
				{
					fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "UI_Label_DarkDungeon_Hero_CantJoinParty_Dead" ), fcE_MESSAGEBOX_TYPE.OK );
					return;
				}
				
				if( co.p_bDarkDungeonVitalityNeedRest )
				{
					fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "UI_Label_DarkDungeon_Hero_CantJoinParty_NoVitality" ), fcE_MESSAGEBOX_TYPE.OK );
					return;
				}

				if( IsHeroExpedition( co ) == true )
				{
					return;
				}
				if ( co.p_bIsDarkDungeonConditions == false )
				{
					// The conditions text has {Grade}, {Level} and {Upgrade} filled from the dark
					// dungeon entry thresholds in m_OtherData. For example, a level threshold of
					// 40 turns {Level} into 40.
					string	strDesc = "";
					strDesc = fcGameText.Instance.GetText( "UI_Label_DarkDungeon_Hero_CantJoinParty_Conditions" );
					strDesc = strDesc.Replace( "{Grade}", fcGAME_TYPE.GetGradeName( (fcE_GRADE_TYPE)fcDataManager.Instance.m_OtherData.m_iDarkDungeonEnterHeroGrade ) );
					strDesc = strDesc.Replace( "{Level}", fcDataManager.Instance.m_OtherData.m_iDarkDungeonEnterHeroLevel.ToString() );
					strDesc = strDesc.Replace( "{Upgrade}", fcDataManager.Instance.m_OtherData.m_iDarkDungeonEnterHeroUpgrade.ToString() );
					fcUIManager.Instance.ShowMessageBox( strDesc, fcE_MESSAGEBOX_TYPE.OK );
					return;
				}
				if( fcPlayerInfo.Instance.CanHeroAttendDarkDungeon( co ) == false )
				{
					fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "UI_Label_DarkDungeon_Hero_CantJoinParty_OtherAttended" ), fcE_MESSAGEBOX_TYPE.OK );
					return;
				}
			}
			else if( _scenePart == fcE_HERO_PART.DarkDungeonDefense )
			{
				// Defense enforces only the entry conditions; death, rest and expedition are not
				// checked in this mode.
				if ( co.p_bIsDarkDungeonConditions == false )
				{
					string	strDesc = "";
					strDesc = fcGameText.Instance.GetText( "UI_Label_DarkDungeon_Hero_CantJoinParty_Conditions" );
					strDesc = strDesc.Replace( "{Grade}", fcGAME_TYPE.GetGradeName( (fcE_GRADE_TYPE)fcDataManager.Instance.m_OtherData.m_iDarkDungeonEnterHeroGrade ) );
					strDesc = strDesc.Replace( "{Level}", fcDataManager.Instance.m_OtherData.m_iDarkDungeonEnterHeroLevel.ToString() );
					strDesc = strDesc.Replace( "{Upgrade}", fcDataManager.Instance.m_OtherData.m_iDarkDungeonEnterHeroUpgrade.ToString() );
					fcUIManager.Instance.ShowMessageBox( strDesc, fcE_MESSAGEBOX_TYPE.OK );
					return;
				}
			}
			else if( _scenePart == fcE_HERO_PART.DarkRaid )
			{
				// DarkRaid refuses only heroes flagged as needing rest.
				if( co.p_bNeedDarkRaidRest == true )
				{
					fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "UI_Label_DarkRaid_Hero_CantJoinParty_Resting" ), fcE_MESSAGEBOX_TYPE.OK );
					return;
				}
			}
			p_scDeckPanel.SetOrder( fcE_HERO_DECK_ORDER.Setting, _scHeroListDragPanel.p_SelectItem.gameObject );
		}
		else if( strName == _strBtnRemoveParty )
		{
			// The removal request goes through the deck panel, and RefreshUI then recomputes the
			// buttons for the selection.
			p_scDeckPanel.RemoveHeroFromDeckAndSendReq(_scHeroListDragPanel.p_SelectItem.p_co);
			RefreshUI();
		}
		else if( strName == _strBtnSell )
		{
            // CheckSellHero shows its own messages when it refuses. The collection entry is
            // indexed by the hero's player index minus one. Both the warning path, through
            // ConfirmHeroSell, and the direct path end in HeroSell.
            if(!CheckSellHero())
            {
				return;
			}

			if( fcPlayerInfo.Instance.p_HeroCollection[p_scHeroListDragPanel.p_SelectItem.p_co.p_CharacterData.m_CharacterData.m_iPlayerIndex - 1].m_collectionFlag != 2 )//도감에 등록되지 않는 육성중 영웅도 보상이 있기 때문에 아직 도감에 등록되지 않은 상황이라면 메세지박스를 띄운다. +["HeroSellNotMaster" : "잠재력 봉인 이전 영웅입니다.\n판매하면 도감보상을 받을 수 없습니다.\n판매하시겠습니까?"]
			{
				fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("HeroSellNotMaster"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmHeroSell);
				return;
			}
			else
			{
				HeroSell();
			}
		}
		else if( strName == _strBtnItem )
		{
			// Entering and leaving the item view both require CheckAndSendSetDeckReq to pass
			// first. Entering switches to Item, opens the inventory, clears the item notification
			// and hides the deck. Leaving restores the state that matches _scenePart, recomputes
			// the buttons, hides the accessory panel and shows the deck again.
			if(!p_scDeckPanel.CheckAndSendSetDeckReq())
			{
				return;
			}

			if( _eState != fcE_HEROUI_STATE.Item )
			{
				ChangeState( fcE_HEROUI_STATE.Item );

                ShowInventory(true);

				fcPlayerInfo.Instance.SetNotify( fcE_NOTIFYUI.Item, false );
				Notify();

				// 덱 끄기
				fcUIManager.Instance.SetActive( p_scDeckPanel.gameObject, false );

			}
			else
			{
				ShowInventory( false );

				if( _scenePart == fcE_HERO_PART.DarkDungeonAttack )
				{
					ChangeState( fcE_HEROUI_STATE.DarkDungeonAttack );
				}
				else if( _scenePart == fcE_HERO_PART.DarkDungeonDefense )
				{
					ChangeState( fcE_HEROUI_STATE.DarkDungeonDefense );
				}
				else if( _scenePart == fcE_HERO_PART.DarkRaid )
				{
					ChangeState( fcE_HEROUI_STATE.DarkRaid );
				}
				else
				{
					ChangeState( fcE_HEROUI_STATE.Normal );
				}
				
				// Called after ChangeState. RefreshUI returns early for Item and the panel states,
				// and from Normal it only changes state when the party mode is not Normal.
				RefreshUI();

				// 장착창 끄기
				ToggleAccessoryPanel(1);

                // A true _bPVPDeck, set by NoSaveArenaPartyItem, puts the deck panel back on index
                // 5 before it is shown again.
                if (_bPVPDeck == true)
                {
                    p_scDeckPanel.p_iDeckIndex = 5;
                }

                // 덱 켜기
                fcUIManager.Instance.SetActive(p_scDeckPanel.gameObject, true);


			}
		}
		else if( strName == _strBtnEquipItem )
		{
			p_scInventoryPanel.EquipItem();
		}
		else if( strName == _strBtnSellItem )
		{
            p_scInventoryPanel.SellItem();
		}
		else if( strName == _strBtnAccessory )
		{
			// 장착창 토글
            ToggleAccessoryPanel(-1);
			
		}
		else if( strName == _strBtnManage )
		{
			// Refused with a level message while the manager menu is unusable; {Level} comes from
			// m_iEnableHeroManagerLevel. Otherwise the first switch closes the panel the current
			// state owns, or opens the manager panel from a state that owns none. The second
			// switch then picks the next state.
			if( fcPlayerInfo.Instance.p_IsUsingHeroManagerMenu == false )
			{
				string	strLevelCondition = fcGameText.Instance.GetText( "USE_HERO_MANAGER" ).Replace( "{Level}",  fcDataManager.Instance.m_OtherData.m_iEnableHeroManagerLevel.ToString() );
				fcUIManager.Instance.ShowMessageBox(strLevelCondition, fcE_MESSAGEBOX_TYPE.OK);
				return;
			}

			switch( _eState )
			{
			case fcE_HEROUI_STATE.Upgarde:
				// Leaving Upgrade, Combination or Promotion with no hero selected asks the drag
				// panel to select one again before the panel closes.
				if( _scHeroListDragPanel.p_SelectItem == null )
				{
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.DelaySelectHero();
				}
				p_scUpgradePanel.Show( false );
				break;
			case fcE_HEROUI_STATE.Change:
				p_scChangePanel.Show( false );
				break;
			case fcE_HEROUI_STATE.Combination:
				if( _scHeroListDragPanel.p_SelectItem == null )
				{
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.DelaySelectHero();
				}
				p_scCombine.Show( false );
				break;
			case fcE_HEROUI_STATE.Transcend:
				p_scTranscend.Show( false );
				break;
			case fcE_HEROUI_STATE.Manage:
				p_scManagerPanel.Show( false );
				break;
			case fcE_HEROUI_STATE.Awakening:
				p_scHeroAwakening.Show( false );
				p_scMaterial.Show (false);
				break;
			case fcE_HEROUI_STATE.Expedition:
				p_scHeroExpedtion.Show( false );
				break;
			case fcE_HEROUI_STATE.DarkDungeonAttack:
			case fcE_HEROUI_STATE.DarkDungeonDefense:
			case fcE_HEROUI_STATE.DarkRaid:
				break;
			case fcE_HEROUI_STATE.LevelUp:
				p_scHeroLevelUp.Show( false );
				break;
			case fcE_HEROUI_STATE.Promotion:
				if( _scHeroListDragPanel.p_SelectItem == null )
				{
					fcUIManager.m_HeroUI.p_scHeroListDragPanel.DelaySelectHero();
				}
				p_scHeroAdvancementPanel.Show( false );
				break;
			default:
				p_scManagerPanel.Show( true );
				break;
			}

            // 덱 토글
            p_scDeckPanel.SetShow(!p_scManagerPanel.gameObject.activeInHierarchy);

			// Panel states fall back to Normal, and dark modes re-enter themselves, which
			// refreshes their buttons. Any other state moves to Manage. From Normal, for example,
			// the default branch above opens the manager panel and the state becomes Manage; a
			// second click finds Manage, hides the panel and returns to Normal.
			switch( _eState )
			{
			case fcE_HEROUI_STATE.Upgarde:
			case fcE_HEROUI_STATE.Combination:
			case fcE_HEROUI_STATE.Transcend:
			case fcE_HEROUI_STATE.Change:
			case fcE_HEROUI_STATE.Manage:
			case fcE_HEROUI_STATE.Awakening:
			case fcE_HEROUI_STATE.LevelUp:
			case fcE_HEROUI_STATE.Promotion:
				ChangeState( fcE_HEROUI_STATE.Normal );
				break;
			case fcE_HEROUI_STATE.DarkDungeonAttack:
				ChangeState( fcE_HEROUI_STATE.DarkDungeonAttack );
				break;
			case fcE_HEROUI_STATE.DarkDungeonDefense:
				ChangeState( fcE_HEROUI_STATE.DarkDungeonDefense );
				break;
			case fcE_HEROUI_STATE.DarkRaid:
				ChangeState( fcE_HEROUI_STATE.DarkRaid );
				break;
			default:
				ChangeState( fcE_HEROUI_STATE.Manage );
				break;
			}
		}
		else if( strName == _strBtnPrev )
		{
			_scHeroListDragPanel.SetPrevCamera();
		}
		else if( strName == _strBtnNext )
		{
			_scHeroListDragPanel.SetNextCamera();
		}
		else if( strName == _strBtnRevive || strName == _strBtnRecover )
		{
			// Revive and Recover share this handler; the single call on the character object
			// covers both.
			if( _scHeroListDragPanel.p_SelectItem.p_co != null )
			{
                _scHeroListDragPanel.p_SelectItem.p_co.CheckAndSendDarkDungeonReviveOrRecoverPacket();
            }
		}
	}

	/// <summary>
	/// Reuses the Manage click path, so the deck and state are restored as they would be by a user
	/// click. It acts only when the state is Manage and the manager panel is visible, and
	/// Event_Click's in-progress guard still applies.
	/// </summary>
	public void	CloseManagePanel_IfOpened()
	{
		if( p_eState == fcE_HEROUI_STATE.Manage && _scManagerPanel.gameObject.activeInHierarchy )
		{
			Event_Click( _strBtnManage );
		}
	}

	/// <summary>
	/// Callback of the collection warning. Only OK continues into HeroSell, which then asks for the
	/// usual sale confirmation.
	/// </summary>
	void ConfirmHeroSell(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			HeroSell();
		}
	}


	/// <summary>
	/// Builds the ConfirmSell text. {Name} becomes grade name, grade colour and character name
	/// closed by [-], and {Gold} becomes the price from fcFormula.SellHero wrapped in a colour tag.
	/// The price is only displayed; the sell request carries just the uid. Rare grade and above
	/// need the typed confirmation of ShowInputUI, while lower grades get a plain OK/Cancel box.
	/// </summary>
	void HeroSell()
	{
		// 판매
		_scSelectCO = _scHeroListDragPanel.p_SelectItem.p_co;

		string strSell;

		strSell = fcGameText.Instance.GetText("ConfirmSell");

		string strGradeColor;
		string strGrade;
		string strName;
		strGradeColor = fcGAME_TYPE.GetColorForString( _scSelectCO.p_eGrade );
		strGrade = fcGAME_TYPE.GetGradeName( _scSelectCO.p_eGrade );
		strName = strGrade + strGradeColor + _scSelectCO.p_strCharacterName + "[-]";

		// 이름 치환
		strSell = strSell.Replace("{Name}", strName);

		// 가격 구하기 (보여주기만)
		int iGold;
		iGold = fcFormula.SellHero( _scSelectCO.p_eGrade, _scSelectCO.p_iLevel );

		// 치환
		string strValue;
		strValue = "[009900]" + fcGAME_TYPE.ConvertNumberToString(iGold) + "[-]";
		strSell = strSell.Replace("{Gold}", strValue);

		if( _scSelectCO.p_eGrade >= fcE_GRADE_TYPE.Rare )
		{
			fcUIManager.Instance.ShowInputUI( strSell, ConfirmSellHeroHighGrade, fcGameText.Instance.GetText("Keyward_Confirm" ) );
		}
		else
		{
			fcUIManager.Instance.ShowMessageBox( strSell, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmSellHero );
		}
	}


	/// <summary>
	/// Closes any open tooltip on every button release; the button name is not read.
	/// </summary>
	public void		Event_MouseButtonUp( string strName )
	{
		fcUIManager.Instance.CloseTooltip();
	}
	/// <summary>
	/// Hides the inventory first. Outside friend mode it returns to the previous scene and flags
	/// the main scene to reload its hero; in friend mode it changes to the Visit scene instead.
	/// </summary>
	public void		Close()
	{
		ShowInventory( false );

		if( fcUIManager.m_VisitUI.p_bFriendMode == false )
		{
			fcUIManager.Instance.ChangeScene_Prev();
			fcMainSceneManager.Instance.AddInfoPlayerHero();
			fcMainSceneManager.Instance.p_bReloadMainHero = true;
		}
		else
		{
			fcUIManager.Instance.ChangeScene( (int)fcE_UI_TYPE.Visit, 0 );
		}
	}

	/// <summary>
	/// Only List turns on the item, party, remove, manage and list buttons here. Every other part
	/// leaves the buttons unchanged.
	/// </summary>
	void		SetButtonState( int iPart )
	{
		switch( (fcE_HERO_PART)iPart )
		{
		case fcE_HERO_PART.List:
			// 아이템 버튼 다음 씬에서 출력 상태 지정
			fcUIManager.Instance.SetActive( _goBtnItem, true );
			fcUIManager.Instance.SetActive( _goBtnParty, true );
			fcUIManager.Instance.SetActive( _goBtnRemoveParty, true );
			fcUIManager.Instance.SetActive( _goBtnManage, true );
			fcUIManager.Instance.SetActive( _goBtnListButtons, true );
			break;
		case fcE_HERO_PART.Expedition:
			break;
		case fcE_HERO_PART.DarkDungeonAttack:
			break;
		case fcE_HERO_PART.DarkDungeonDefense:
			break;
		case fcE_HERO_PART.DarkRaid:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Invoked by name from _ChangeScene, so renaming it needs the string updated as well. It
	/// rebuilds the drag list, closes the Processing box unless the expedition panel is showing,
	/// and schedules DelaySelectHero 0.1 seconds later. Selection therefore happens about 0.6
	/// seconds after the scene change.
	/// </summary>
	void		AddHeroList()
	{
		fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList();

		if( _scHeroExpedtion.gameObject.activeInHierarchy == false )
		{
			fcUIManager.Instance.CloseMessageBox();
		}

		Invoke( "DelaySelectHero", 0.1f );
	}

	/// <summary>
	/// Selects a hero in the drag list and hides the full-screen panel. When the combine result
	/// panel has reserved a selection, the scene is re-entered as List, the result view is prepared
	/// and shown, and the list selection is cleared.
	/// </summary>
	void DelaySelectHero()
	{
		fcUIManager.m_HeroUI.p_scHeroListDragPanel.DelaySelectHero();
		fcUIManager.Instance.SetShowFullScreenPanel( false );

        //조합 결과 화면 조건문에 들어올때(조합,승급) 처리
        if (true == fcUIManager.m_HeroUI.p_scHeroCombineResultPanel.p_bReserveSelectHero)
        {
            //화살표 문제로 list창을 띄워서 선택하는 방식을 취하지 못 하고
            //결과창3dview 에서 강제로 3d영웅객체를 set시켜주고 result 창을 킴
            {
                fcUIManager.m_HeroUI.ChangeScene((int)fcE_HERO_PART.List);
                fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetReadyCombineResultView();
                fcUIManager.m_HeroUI.p_scHeroCombineResultPanel.Show(true);

                fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.SetSelectHero(false);
                fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = null;
            }
        }
	}

	/// <summary>
	/// Resets the list sort buttons and shows the hero drag root, which _Awake left hidden.
	/// </summary>
	protected override void		_OnEnable()
	{
		if( p_Align != null )
		{
			p_Align.SetDefault();
		}
		fcUIManager.Instance.SetActive( _HeroListDraggableUI, true );
	}

	/// <summary>
	/// Undoes scene-wide state: resets the align buttons, hides the hero drag root and the upgrade
	/// show panel, closes the manager panel, sets _eState back to Normal, restores the info bar
	/// outside friend mode and clears _bPVPDeck.
	/// </summary>
	protected override void		_OnDisable()
	{
		if( p_Align != null )
		{
			p_Align.SetDefault();
		}

		fcUIManager.Instance.SetActive( _HeroListDraggableUI, false );
		fcUIManager.Instance.SetActive( _scUpgradeShowPanel.gameObject, false );
		_scManagerPanel.Show( false );

		_eState = fcE_HEROUI_STATE.Normal;

		if( fcUIManager.m_VisitUI.p_bFriendMode == false && fcUIManager.m_InfoUI != null )
		{
			fcUIManager.m_InfoUI.SetShow( true );
		}

		_bPVPDeck = false;
	}


	/// <summary>
	/// Reads the current list selection, so p_SelectItem has to be set. True when the hero is in
	/// any of the first five decks.
	/// </summary>
	bool		IsDeckHero()
	{ 
		return ( IsDeckHero( _scHeroListDragPanel.p_SelectItem.p_co ) > -1 );
	}

	/// <summary>
	/// Scans decks 0 to 4 of p_DeckList, skipping null ones, and returns the first deck index whose
	/// uid list contains the hero, or -1. A hero whose uid is in decks 2 and 4 gives 2. The callers
	/// here only test the result against -1.
	/// </summary>
	public int 		IsDeckHero( fcCharacterObject co )
	{
        for (int i = 0; i < 5; i++)
        {
            if (fcPlayerInfo.Instance.p_DeckList[i] == null)
                continue;

            for (int j = 0; j < fcPlayerInfo.Instance.p_DeckList[i].Count; j++)
            {
                if (fcPlayerInfo.Instance.p_DeckList[i][j] == co.p_iUid)
                {
                    return i;
                }
            }
        }
        return -1;
	}

	/// <summary>
	/// Matches by object reference, not by uid. When the deck panel is on index 5 it checks the
	/// panel's own m_PVPTeam, otherwise the player's stored m_PVPTeam, so the answer depends on
	/// which deck the panel is showing.
	/// </summary>
	public bool 	IsPVPDeckHero( fcCharacterObject co )
	{
		if( _scDeckPanel.p_iDeckIndex == 5 )
		{
			foreach( fcCharacterObject heroCO in _scDeckPanel.m_PVPTeam.m_CharacterObjectList )
			{
				if( co == heroCO )
				{
					return true;
				}
			}
		}
		else
		{
			foreach( fcCharacterObject heroCO in fcPlayerInfo.Instance.m_PVPTeam.m_CharacterObjectList )
			{
				if( co == heroCO )
				{
					return true;
				}
			}
		}

		return false;
	}
	/// <summary>
	/// This method and the two below compare by reference against the deck panel's team lists for
	/// dark dungeon attack, dark dungeon defense and dark raid.
	/// </summary>
	public bool 	IsDarkDungeonAttackHero( fcCharacterObject co )
	{
		foreach( fcCharacterObject heroCO in _scDeckPanel.m_DarkDungeonAttackTeam.m_CharacterObjectList )
		{
			if( co == heroCO )
			{
				return true;
			}
		}

		return false;
	}
	public bool 	IsDarkDungeonDefenseHero( fcCharacterObject co )
	{
		foreach( fcCharacterObject heroCO in _scDeckPanel.m_DarkDungeonDefenseTeam.m_CharacterObjectList )
		{
			if( co == heroCO )
			{
				return true;
			}
		}

		return false;
	}
	public bool 	IsDarkRaidHero( fcCharacterObject co )
	{
		foreach( fcCharacterObject heroCO in _scDeckPanel.m_DarkRaidTeam.m_CharacterObjectList )
		{
			if( co == heroCO )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Recomputes buttons after a deck change, but only for a selected hero outside the item and
	/// panel states. Any deck order other than Normal is reset first. Dark modes re-run ChangeState
	/// with the same state. Otherwise the state switches between InParty and Normal only when
	/// _ePartyMode is not Normal, so in Normal party mode nothing more changes.
	/// </summary>
	public void RefreshUI()
	{
		if( _scHeroListDragPanel.p_SelectItem == null )
		{
			return;
		}

		// 이펙트 보류 될 수 있으니 선언한다.
		if( p_eState == fcE_HEROUI_STATE.Item ||
			p_eState == fcE_HEROUI_STATE.Upgarde ||
			p_eState == fcE_HEROUI_STATE.Combination ||
			p_eState == fcE_HEROUI_STATE.Transcend ||
			p_eState == fcE_HEROUI_STATE.ReaderHero ||
			p_eState == fcE_HEROUI_STATE.Manage ||
			p_eState == fcE_HEROUI_STATE.Change ||
			p_eState == fcE_HEROUI_STATE.LevelUp ||
			p_eState == fcE_HEROUI_STATE.Promotion )
		{
			return;
		}

		if( _scDeckPanel.m_eOrder != fcE_HERO_DECK_ORDER.Normal )
		{
			_scDeckPanel.SetOrder( fcE_HERO_DECK_ORDER.Normal );
		}

		if( _eState == fcE_HEROUI_STATE.DarkDungeonAttack || _eState == fcE_HEROUI_STATE.DarkDungeonDefense || _eState == fcE_HEROUI_STATE.DarkRaid )
		{
			ChangeState( _eState );
			return;
		}

		fcCharacterObject			co;

		co = _scHeroListDragPanel.p_SelectItem.p_co;
		if( _ePartyMode != fcE_PartyMode.Normal )
		{
			if( IsDeckHero( co ) > -1 )
			{
				ChangeState( fcE_HEROUI_STATE.InParty );
			}
			else
			{
				ChangeState( fcE_HEROUI_STATE.Normal );
			}
		}
	}

	/// <summary>
	/// Maps a class to its deck icon sprite name. Summon shares the hybrid sprite, and a class not
	/// listed yields an empty string.
	/// </summary>
	public string	GetClassIcon( fcE_CLASS_TYPE eType )
	{
		string strIconSpirte = string.Empty;

		switch( eType )
		{
		case fcE_CLASS_TYPE.Defender:
			strIconSpirte = "UI_Deck_Class_TankerIcon";
			break;
		case fcE_CLASS_TYPE.Attacker:
			strIconSpirte = "UI_Deck_Class_FighterIcon";
			break;
		case fcE_CLASS_TYPE.Supporter:
			strIconSpirte = "UI_Deck_Class_SupporterIcon";
			break;
		case fcE_CLASS_TYPE.Hybrid:
			strIconSpirte = "UI_Deck_Class_HybridIcon";
			break;
		case fcE_CLASS_TYPE.Summon:
			strIconSpirte = "UI_Deck_Class_HybridIcon";
			break;
		}

		return strIconSpirte;
	}


	/// <summary>
	/// Sets the state, passes it to the list panel, then works out every action button from
	/// scratch: all flags start false and each case turns on what its state allows. Labels changed
	/// by earlier states are reset first. In friend mode every button except the list buttons is
	/// hidden, and the method returns before the switch.
	/// </summary>
	public void		ChangeState( fcE_HEROUI_STATE eState )
	{
		_eState = eState;

		_scListPanel.ChangeState( eState );

		// 버튼 상태 알아보기
		bool bItem;
		bool bManage;
		bool bParty;
		bool bRemoveParty;
		bool bSell;
		bool bRevive;
		bool bRecover;
		bool bListButtons;
		bool bAccessory;
		bool bSellItem;
		bool bEquipItem;

		bItem = false;
		bManage = false;
		bParty = false;
		bRemoveParty = false;
		bSell = false;
		bRevive = false;
		bRecover = false;
		bListButtons = false;
		bAccessory = false;
		bSellItem = false;
		bEquipItem = false;

		// The close button is shown again on every state change.
		fcUIManager.Instance.SetActive( _goBtnHeroClose, true );

		// 멤버 관리로 변경되었던 UI를 복원시킴
		fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Hero_Managing" ) );
		fcUIManager.Instance.SetUILabel( _goBtnItem, fcGameText.Instance.GetText( "UI_Label_Hero_Main_Item" ) );

		// Hero - 승급의 경우 패널을 2개로 찢지 않고 초상화와 능력치를 사용하므로 예외처리(2016.04.28)
		if( eState == fcE_HEROUI_STATE.Promotion )
		{
			_scHeroInfo.Show(false);
		}
		else if( eState != fcE_HEROUI_STATE.Awakening )
		{
			_scHeroInfo.Show( true );
		}

		if( fcUIManager.m_VisitUI.p_bFriendMode )
		{
			ButtonsAllHide();
			fcUIManager.Instance.SetActive( _goBtnListButtons, true );
			return;
		}

		switch( eState )
		{
		// Remove is offered only for heroes in decks 0 to 4. Sell is offered only when the hero is
		// in none of those decks, not in the PVP team, not on expedition, and the deck panel is
		// not on index 5. A hero on expedition also loses Party, and Manage is hidden on deck
		// index 5.
		case fcE_HEROUI_STATE.Normal:
			bItem = true;
            if (_scDeckPanel.p_iDeckIndex == 5)
            {
                bManage = false;
            }
            else
            {
                bManage = true;
            }
			bListButtons = true;
			bParty = true;
			if( IsDeckHero() == true )
			{
				bRemoveParty = true;
			}
            else if (IsPVPDeckHero(_scHeroListDragPanel.p_SelectItem.p_co))
            {
                bRemoveParty = false;
                bSell = false;
            }
            else if (_scHeroListDragPanel.p_SelectItem.p_co.p_eHeroState == fcE_HERO_STATE.Expedition)
            {
				bSell = false;
				bParty = false;
				bRemoveParty = false;
            }
            else if (_scDeckPanel.p_iDeckIndex == 5)
            {
                bSell = false;
            }
			else
			{
				bSell = true;
			}
			break;
		// On deck index 5, Remove and Manage are hidden. Otherwise item, manage, list, party and
		// remove all show.
		case fcE_HEROUI_STATE.InParty:
            if (_scDeckPanel.p_iDeckIndex == 5)
            {
                bItem = true;
                bManage = false;
                bListButtons = true;
                bParty = true;
                bRemoveParty = false;
            }
            else
            {
                bItem = true;
                bManage = true;
                bListButtons = true;
                bParty = true;
                bRemoveParty = true;
            }
			break;
		// The accessory button appears only when the accessory content is unlocked in
		// m_ContentsDataLevel. The item button is relabelled with the party-selection text, and
		// clicking it in this state leaves the item view.
		case fcE_HEROUI_STATE.Item:
			bItem = true;
			bSellItem = true;
			bEquipItem = true;
			if( fcPlayerInfo.Instance.m_ContentsDataLevel.m_bAccessory == true )
			{
				bAccessory = true;
			}

			fcUIManager.Instance.SetUILabel( _goBtnItem, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );

			bListButtons = true;
			break;
		// Panel states show only the manage and list buttons, with manage relabelled to the
		// party-selection text. Clicking it closes the panel through Event_Click's Manage branch.
		case fcE_HEROUI_STATE.Upgarde:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Manage:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Change:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Combination:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Transcend:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Awakening:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Expedition:
			bManage = false;
			bListButtons = true;
			bParty = false;
			break;
		// With a selected hero, Party is shown, Revive for a dead hero and Recover otherwise, and
		// Remove when the deck panel finds the hero in a deck.
		case fcE_HEROUI_STATE.DarkDungeonAttack:
			bListButtons = true;
			{
				fcCharacterObject			co;
				
				co = _scHeroListDragPanel.p_SelectItem.p_co;
				if( co != null )
				{
					bParty = true;
					if( co.p_bDarkDungeonDead == true )
					{
						bRevive = true;
					}
					else
					{
						bRecover = true;
					}
					if( _scDeckPanel.GetDeckIndex( co ) >= 0 )
					{
						bRemoveParty = true;
					}
				}
			}
			break;
		// Defense offers only Party for a selected hero; Remove stays hidden in this state.
		case fcE_HEROUI_STATE.DarkDungeonDefense:
			bListButtons = true;
			{
				fcCharacterObject			co;
				
				co = _scHeroListDragPanel.p_SelectItem.p_co;
				if( co != null )
				{
					bParty = true;
				}
			}
			break;
		// Raid shows Party for a selected hero, and Remove when the deck panel finds the hero in a
		// deck.
		case fcE_HEROUI_STATE.DarkRaid:
			bListButtons = true;
			{
				fcCharacterObject			co;
				
				co = _scHeroListDragPanel.p_SelectItem.p_co;
				if( co != null )
				{
					bParty = true;
					if( _scDeckPanel.GetDeckIndex( co ) >= 0 )
					{
						bRemoveParty = true;
					}
				}
			}
			break;
		case fcE_HEROUI_STATE.LevelUp:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		case fcE_HEROUI_STATE.Promotion:
			bManage = true;
			bListButtons = true;

			fcUIManager.Instance.SetUILabel( _goBtnManage, fcGameText.Instance.GetText( "UI_Label_Select_Party" ) );
			break;
		}

		// 상태 반영
		if( _goBtnAccessory.activeInHierarchy != bAccessory )
		{
			fcUIManager.Instance.SetActive( _goBtnAccessory, bAccessory );
		}

		if( _goBtnItem.activeInHierarchy != bItem )
		{
			fcUIManager.Instance.SetActive( _goBtnItem, bItem );
		}
		if( _goBtnManage.activeInHierarchy != bManage )
		{
			fcUIManager.Instance.SetActive( _goBtnManage, bManage );
		}
		if( _goBtnParty.activeInHierarchy != bParty )
		{
			fcUIManager.Instance.SetActive( _goBtnParty, bParty );
		}
		if( _goBtnRemoveParty.activeInHierarchy != bRemoveParty )
		{
			fcUIManager.Instance.SetActive( _goBtnRemoveParty, bRemoveParty );
		}
		if( _goBtnRevive.activeInHierarchy != bRevive )
		{
			fcUIManager.Instance.SetActive( _goBtnRevive, bRevive );
		}
		if( _goBtnRecover.activeInHierarchy != bRecover )
		{
			fcUIManager.Instance.SetActive( _goBtnRecover, bRecover );
		}
		if( _goBtnSell.activeInHierarchy != bSell )
		{
			fcUIManager.Instance.SetActive( _goBtnSell, bSell );
		}
		if( _goBtnEquipItem.activeInHierarchy != bEquipItem )
		{
			fcUIManager.Instance.SetActive( _goBtnEquipItem, bEquipItem );
		}
		if( _goBtnListButtons.activeInHierarchy != bListButtons )
		{
			fcUIManager.Instance.SetActive( _goBtnListButtons, bListButtons );
		}
		if( _goBtnSellItem.activeInHierarchy != bSellItem )
		{
			fcUIManager.Instance.SetActive( _goBtnSellItem, bSellItem );
		}

		// While the manage button is visible, its colour follows whether the manager menu is
		// usable; clicking it while unusable shows the level message in Event_Click.
		if( _goBtnManage.activeInHierarchy )
		{
			fcUIManager.Instance.EnableButtonColor( _goBtnManage, fcPlayerInfo.Instance.p_IsUsingHeroManagerMenu );
		}
	}

	/// <summary>
	/// Hides every action button except close. ChangeState shows the list buttons again after
	/// calling this in friend mode.
	/// </summary>
	public void		ButtonsAllHide()
	{
		fcUIManager.Instance.SetActive( _goBtnAccessory, false );
		fcUIManager.Instance.SetActive( _goBtnItem, false );
		fcUIManager.Instance.SetActive( _goBtnManage, false );
		fcUIManager.Instance.SetActive( _goBtnParty, false );
		fcUIManager.Instance.SetActive( _goBtnRemoveParty, false );
		fcUIManager.Instance.SetActive( _goBtnRevive, false );
		fcUIManager.Instance.SetActive( _goBtnSell, false );
		fcUIManager.Instance.SetActive( _goBtnEquipItem, false );
		fcUIManager.Instance.SetActive( _goBtnListButtons, false );
		fcUIManager.Instance.SetActive( _goBtnSellItem, false );
		fcUIManager.Instance.SetActive( _goBtnRecover, false );
	}
	
	/// <summary>
	/// Binds the hero list's drag camera to the screen. DragAnchor anchors to Main's Camera,
	/// DragCam's UICamera is enabled, and its UIViewport takes that camera as source and clips to
	/// the list panel's TL and BR markers. GameObject.Find skips inactive objects, so DragHeroList
	/// and Main have to be active.
	/// </summary>
	public void	SetHeroListCamera()
	{
		GameObject			goMgr;
		GameObject			go;
		
		goMgr = GameObject.Find( "DragHeroList" );
		
		UIAnchor			LocalAnchor;
		
		// 캠에 Anchor 붙이기
		go = fcUIManager.Instance.FindChild( goMgr, "DragAnchor" );
		LocalAnchor = go.GetComponent<UIAnchor>();
		go = fcUIManager.Instance.FindChild( GameObject.Find( "Main" ), "Camera" );
		LocalAnchor.uiCamera = go.GetComponent<UICamera>().GetComponent<Camera>();
		
		// UIViewport
		go = fcUIManager.Instance.FindChild( goMgr, "DragCam" );

		UICamera			LocalCamera;
		UIViewport			View;
		LocalCamera = go.GetComponent<UICamera>();
		LocalCamera.enabled = true;
		View = go.GetComponent<UIViewport>();
		
		// View Port 지정
		View.sourceCamera = fcUIManager.Instance.FindChild( GameObject.Find( "Main" ), "Camera" ).GetComponent<UICamera>().GetComponent<Camera>();
		
		go = fcUIManager.Instance.FindChild( _scListPanel.gameObject, "TL" );
		View.topLeft = go.transform;
		go = fcUIManager.Instance.FindChild( _scListPanel.gameObject, "BR" );
		View.bottomRight = go.transform;
	}

	/// <summary>
	/// Does the same binding for the inventory drag camera. Without the accessory panel, the
	/// viewport spans the inventory's TL to BR and the drag panel scrolls its own list from
	/// CameraPos. With it, the bottom edge moves to BR2, the camera starts from CameraPos2, and the
	/// accessory panel's list view is scrolled instead. Returns without change when DragInventory
	/// cannot be found.
	/// </summary>
	public void	SetItemListCamera( bool Accessory )
	{
		GameObject			goMgr;
		GameObject			go;
		
		goMgr = GameObject.Find( "DragInventory" );
		
		if( goMgr == null )
		{
			return;
		}

		UIAnchor			LocalAnchor;
		
		// 캠에 Anchor 붙이기
		go = fcUIManager.Instance.FindChild( goMgr, "DragAnchor" );
		LocalAnchor = go.GetComponent<UIAnchor>();
		go = fcUIManager.Instance.FindChild( GameObject.Find( "Main" ), "Camera" );
		LocalAnchor.uiCamera = go.GetComponent<UICamera>().GetComponent<Camera>();

		// UIViewport
		go = fcUIManager.Instance.FindChild( goMgr, "DragCam" );
		
		UICamera			LocalCamera;
		UIViewport			View;
		LocalCamera = go.GetComponent<UICamera>();
		LocalCamera.enabled = true;
		View = go.GetComponent<UIViewport>();
		
		// View Port 지정
		View.sourceCamera = fcUIManager.Instance.FindChild( GameObject.Find( "Main" ), "Camera" ).GetComponent<UICamera>().GetComponent<Camera>();

		if( Accessory == true )
		{
			go = fcUIManager.Instance.FindChild( _scInventoryPanel.gameObject, "BR" );
			Vector3	v = go.transform.localPosition;
			go = fcUIManager.Instance.FindChild( _scInventoryPanel.gameObject, "BR2" );
			Vector3	v2 = go.transform.localPosition;

			// ratio compares the heights of the two bottom markers; for example, BR at y -300 and
			// BR2 at -200 give 1.5.
			float ratio = v.y / v2.y;

			View.bottomRight = go.transform;

			fcScroll_ListView fcScrollListView = fcUIManager.m_HeroUI.p_scAccessoryPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();

			_scAccessoryPanel.SetScroll( _scInventoryPanel.gameObject );
			_scDragInventoryPanel.m_goDragCamStartPos = fcUIManager.Instance.FindChild( goMgr, "CameraPos2" );

			_scDragInventoryPanel.InitCameraPos();
			_scDragInventoryPanel.SetScroll( fcScrollListView );
			_scDragInventoryPanel.UpdateScroll();

			if( fcScrollListView != null)
			{
				// The list's end is scaled from its original value, which is kept while the end
				// still holds the value last written here.
				if( fcScrollListView.m_vEnd.y != _fAccessoryEndScaledY )
				{
					_fAccessoryEndBaseY = fcScrollListView.m_vEnd.y;
				}
				// With a base end of -600 and a ratio of 1.5, the end becomes -900 and -900 is
				// remembered. A later call finds -900 still there and scales from -600 again, so
				// opening the panel repeatedly does not compound the scale.
				fcScrollListView.m_vEnd.y = _fAccessoryEndBaseY * ratio;
				_fAccessoryEndScaledY = fcScrollListView.m_vEnd.y;
			}
		}
		else
		{
			go = fcUIManager.Instance.FindChild( _scInventoryPanel.gameObject, "TL" );
			View.topLeft = go.transform;
			go = fcUIManager.Instance.FindChild( _scInventoryPanel.gameObject, "BR" );
			View.bottomRight = go.transform;
			_scDragInventoryPanel.m_goDragCamStartPos = fcUIManager.Instance.FindChild( goMgr, "CameraPos" );
			fcScroll_ListView fcScrollListView = fcUIManager.m_HeroUI.p_scDragInventoryPanel.gameObject.GetComponentInChildren<fcScroll_ListView>();
			_scDragInventoryPanel.SetScroll( fcScrollListView );
			_scDragInventoryPanel.UpdateScroll();
		}
	}

	/// <summary>
	/// Sends the sell request for the hero captured by HeroSell, then closes the input UI. It does
	/// nothing if no hero was captured.
	/// </summary>
	void	ConfirmSellHeroHighGrade( string	str )
	{
		if( _scSelectCO != null )
		{
			fcNetManager.Instance.m_PacketHandler_Hero.Packet_SellHeroReq( _scSelectCO.p_iUid );
			fcUIManager.Instance.CloseInputUI();
		}
	}
	/// <summary>
	/// OK/Cancel callback for lower grades; only OK sends the request for the captured hero.
	/// </summary>
	void	ConfirmSellHero( fcE_MESSAGEBOX_CONFIRM_TYPE type )
	{
		if( type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK && _scSelectCO != null )
		{
			fcNetManager.Instance.m_PacketHandler_Hero.Packet_SellHeroReq( _scSelectCO.p_iUid );
		}
	}

	/// <summary>
	/// Tears the scene down on leaving. It restores the full-screen panel with a stage image,
	/// clears m_bNewHero on every owned hero, lets both drag panels close, and hides the
	/// sub-panels; the list panel stays, with only its align UI hidden. Finally it resets the party
	/// mode to Normal.
	/// </summary>
	protected override void	_CloseScene()
	{
		fcUIManager.Instance.SetShowFullScreenPanelCustom( false, true, "Stage01_Kepler22b.png" );
		foreach( fcCharacterObject cO in fcPlayerInfo.Instance.m_HavePlayerCharacterList.Values )
		{
            cO.m_bNewHero = false;  //가지고 있는 모든 영웅의 newHero 체크를 지운다.
		}
		_scHeroListDragPanel.OnCloseUI();
		_scDragInventoryPanel.OnCloseUI();
		
		p_scUpgradeShowPanel.ClosePanel();
		fcUIManager.Instance.SetActive( p_scUpgradeShowPanel.gameObject, false );
		
		p_scAccessoryPanel.Show( false );
		p_scTradeItemPanel.Show( false );
		
		p_scListPanel.ShowListAlignUI( false );
		// List는 표기할 패널이 많아서 유지시킴
		
		// 변경
		p_scChangePanel.Show( false );
		// 합성
		p_scCombine.Show( false );
		// 초월
		p_scTranscend.Show( false );
		// 영웅 슬롯 추가
		p_scHeroSlot.Show( false );
		// 각성
		p_scHeroAwakening.Show( false );
		// 각성재료
		p_scMaterial.Show( false );
		// 영웅 파견
		fcUIManager.Instance.SetActive( _go3Dview, false );
		p_scHeroExpedtion.Show( false );
		// 장착 해제
		p_scItemDisarm.Show( false );
		// 레벨업
		p_scHeroLevelUp.Show( false );
		// 승급
		p_scHeroAdvancementPanel.Show( false );

		_ePartyMode = fcE_PartyMode.Normal;
	}

	/// <summary>
	/// Ignored in Manage state, where ChangeState keeps the party buttons hidden. Otherwise it sets
	/// the buttons for the mode and records it.
	/// </summary>
	public void		SetPartyButton( fcE_PartyMode eMode )
	{
		if( _eState == fcE_HEROUI_STATE.Manage )
		{
			return;
		}

		switch( eMode )
		{
		case fcE_PartyMode.None:
			fcUIManager.Instance.SetActive( _goBtnParty, false );
			fcUIManager.Instance.SetActive( _goBtnRemoveParty, false );
			break;
		case fcE_PartyMode.Normal:
			fcUIManager.Instance.SetActive( _goBtnParty, true );
			fcUIManager.Instance.SetActive( _goBtnRemoveParty, true );
			break;
		case fcE_PartyMode.Arena:
			fcUIManager.Instance.SetActive( _goBtnParty, true );
			fcUIManager.Instance.SetActive( _goBtnRemoveParty, false );
			fcUIManager.Instance.SetActive( _goBtnSell, false );
			fcUIManager.Instance.SetActive( _goBtnManage, false );
			break;
		}
		_ePartyMode = eMode;
	}

	/// <summary>
	/// Shows or hides the inventory panel and its drag root together. When showing, an inventory
	/// with no new items sends a fresh item list request, while one with new items only redraws
	/// locally. The camera is then bound in its plain, non-accessory layout.
	/// </summary>
	public void		ShowInventory( bool bShow )
	{
		_scInventoryPanel.Show( bShow );
		fcUIManager.Instance.SetActive( _InventoryDraggableUI, bShow );
		if( bShow == true )
		{
            if(_scDragInventoryPanel.IsNewItem() == false)
            {
			    fcNetManager.Instance.m_PacketHandler_Item.Packet_GetItemListReq();
            }
            else
            {
                _scInventoryPanel.UpdateInventory();
            }
			fcUIManager.m_HeroUI.SetItemListCamera( false );
		}
	}

	/// <summary>
	/// iParam -1 flips the current visibility, 1 treats the panel as open and so closes it, and 0
	/// opens it. In Item state the inventory side mirrors this. Closing the accessory panel
	/// (bActive true) brings back the item, sell, equip, accessory and list buttons, the inventory,
	/// the hero list, hero info and the plain camera. Opening it hides all of these and switches to
	/// the accessory camera.
	/// </summary>
	public void		ToggleAccessoryPanel( int iParam = -1 )
	{
		bool bActive = _scAccessoryPanel.gameObject.activeInHierarchy;

		if(iParam > -1)
		{
			bActive = iParam == 1 ? true : false;
		}

		p_scAccessoryPanel.Show(!bActive);
		
		if( _eState == fcE_HEROUI_STATE.Item )
		{
			fcUIManager.Instance.SetActive( _goBtnItem, bActive );
			fcUIManager.Instance.SetActive( _goBtnSellItem, bActive );
			fcUIManager.Instance.SetActive( _goBtnEquipItem, bActive );
			_scInventoryPanel.Show( bActive, false );
			fcUIManager.Instance.SetActive( _goBtnAccessory, bActive );
			fcUIManager.Instance.SetActive( fcUIManager.m_HeroUI.p_scHeroListDragPanel.gameObject, bActive );
			fcUIManager.Instance.SetActive( _goBtnListButtons, bActive );
			if( bActive == true )
			{
				SetItemListCamera( false );
			}
			else
			{
				SetItemListCamera( true );
			}

			_scHeroInfo.Show( bActive );
		}
	}

	

	/// <summary>
	/// Shows the item button's Notify sprite when p_iUINotify has the Item flag bit set, and hides
	/// it otherwise.
	/// </summary>
	void	Notify()
	{
		bool bNotify;
		UISprite goSprite = null;
		
		if( ( fcPlayerInfo.Instance.p_iUINotify & (int)fcE_NOTIFYUI.Item ) > 0 )
		{
			bNotify = true;
		}
		else
		{
			bNotify = false;
		}
		
		fcUIManager.Instance.FindComponent<UISprite>( _goBtnItem, "Notify", ref goSprite );
		goSprite.enabled = bNotify;
	}

	/// <summary>
	/// Equip and sell start hidden. They come back only for the EquipItem inventory state, and only
	/// while the accessory panel is closed.
	/// </summary>
	public void		UpdateItemButton( fcE_INVENTORY_STATE eState )
	{
		fcUIManager.Instance.SetActive( _goBtnEquipItem, false );
		fcUIManager.Instance.SetActive( _goBtnSellItem, false );

		// 장착 패널 열려 있으면 열지 않는다.
		if( _scAccessoryPanel.gameObject.activeInHierarchy == true )
		{
			return;
		}
		switch( eState )
		{
		case fcE_INVENTORY_STATE.EquipItem:
			fcUIManager.Instance.SetActive( _goBtnEquipItem, true );
			fcUIManager.Instance.SetActive( _goBtnSellItem, true );
            break;

		case fcE_INVENTORY_STATE.CreateAccessory:
		case fcE_INVENTORY_STATE.TradedItem:
		case fcE_INVENTORY_STATE.TradedItem_Expiration:
			break;
		}
	}

	/// <summary>
	/// Returns 0 when SubCo cannot be material for MainCo (a message is shown; the IsHero checks
	/// show their own), -1 when SubCo already has upgrade levels, and 1 when it is usable. Order
	/// matters: the -1 case comes after the grade rule but before the awakening and character-key
	/// rules, so an upgraded sub hero returns -1 without those being checked.
	/// </summary>
	public int		CheckUpgradeSubHero( fcCharacterObject MainCo, fcCharacterObject SubCo, bool bUpgrade )
	{	
		if( IsHeroLock( SubCo ) == true )
		{
			return 0;
		}
		
		if( IsHeroExpedition( SubCo ) == true )
		{
			return 0;
		}
		
		if( IsHeroDarkDungeonAttack( SubCo ) == true )
		{
			return 0;
		}

		// Once MainCo is at fcE_HERO_UPGRADE.Max, every material is refused.
		if( MainCo.p_iUpgradeLevel >= (int)fcE_HERO_UPGRADE.Max )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "NoMoreUpgrade" ), fcE_MESSAGEBOX_TYPE.OK );
			return 0;
		}
		
		if( IsDeckHero( SubCo ) > -1 )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntSubMatInDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return 0;
		}
		
		if( IsPVPDeckHero( SubCo ) == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntSubMatInPVPDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return 0;
		}
		
		if( SubCo.p_iUid == fcPlayerInfo.Instance.m_iReaderHeroUID )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "NoUpgradeLeaderHero" ), fcE_MESSAGEBOX_TYPE.OK );
			return 0;
		}
		
		// Transcended sub heroes are refused only when bUpgrade is true.
		if( bUpgrade == true && SubCo.p_iTranscendence > 0 )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "SubHeroTranscend" ), fcE_MESSAGEBOX_TYPE.OK );
			return 0;
		}
		
		// A sub hero of higher grade than the main hero is refused; an equal or lower grade
		// passes.
		if( MainCo.p_eGrade < SubCo.p_eGrade )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "FailedUpgrade_UpperGrade" ), fcE_MESSAGEBOX_TYPE.OK );
			return 0;
		}
		
		if( SubCo.p_iUpgradeLevel > 0 )
		{
			return -1;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == SubCo.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return 0;
		}

		// Character key 239 is refused while the player's level is under 3. The same rule appears
		// in CheckCombination and CheckSellHero, each with its own message key.
		if(fcPlayerInfo.Instance.p_iPlayerLevel < 3 && SubCo.p_iCharacterKey == 239)
		{
			string strHiddenHeroCombinerror = fcGameText.Instance.GetText("HeroCantSubMat").Replace("{Hero}", SubCo.p_CharacterData.m_CharacterData.m_strName);
			fcUIManager.Instance.ShowMessageBox(strHiddenHeroCombinerror, fcE_MESSAGEBOX_TYPE.OK);
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Runs the same chain as CheckUpgradeSubHero without the main-hero, grade, transcendence,
	/// upgrade-level and key rules. Returns true only when no check refuses.
	/// </summary>
	public bool		IsHeroUse( fcCharacterObject co )
	{
		if( IsHeroLock( co ) == true )
		{
			return false;
		}
		
		if( IsHeroExpedition( co ) == true )
		{
			return false;
		}
		
		if( IsHeroDarkDungeonAttack( co ) == true )
		{
			return false;
		}
		
		if( IsDeckHero( co ) > -1 )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntSubMatInDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( IsPVPDeckHero( co ) == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntSubMatInPVPDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( co.p_iUid == fcPlayerInfo.Instance.m_iReaderHeroUID )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "NoUpgradeLeaderHero" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Checks, in order: lock, expedition, dark dungeon attack, grade above m_eHeroMixGrade, any
	/// deck, PVP team, leader hero, level under 30 or upgrade level not exactly Max, pending
	/// awakening, then the key 239 rule. A level 35 hero at Max upgrade passes the level rule,
	/// while a level 30 hero one step below Max fails it.
	/// </summary>
	public bool CheckCombination( fcCharacterObject co )
	{
		if( IsHeroLock( co ) == true )
		{
			return false;
		}
		
		if( IsHeroExpedition( co ) == true )
		{
			return false;
		}
		
		if( IsHeroDarkDungeonAttack( co ) == true )
		{
			return false;
		}
		
		if( co.p_eGrade > fcDataManager.Instance.m_OtherData.m_eHeroMixGrade )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntOverCombination" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		if( IsDeckHero( co ) > -1 )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntCombinationInDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( IsPVPDeckHero( co ) == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntCombinationInPVPDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( co.p_iUid == fcPlayerInfo.Instance.m_iReaderHeroUID )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "NoCombinationLeaderHero" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		// 조합 가능 체크
		// Lv 30 이상 Upgrade 5 이상
		if( co.p_iLevel < 30 || co.p_iUpgradeLevel != (int)fcE_HERO_UPGRADE.Max )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CannotqualificationCombination" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		if(fcPlayerInfo.Instance.p_iPlayerLevel < 3 && co.p_iCharacterKey == 239)
		{
			string strHiddenHeroCombinerror = fcGameText.Instance.GetText("HeroCantCombine").Replace("{Hero}", co.p_CharacterData.m_CharacterData.m_strName);
			fcUIManager.Instance.ShowMessageBox(strHiddenHeroCombinerror, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Reads the current list selection. Deck membership is left to ChangeState, which hides Sell
	/// for heroes in decks 0 to 4. Here the PVP team, leader hero and pending awakening are
	/// refused.
	/// </summary>
	public bool		CheckSellHero()
	{
		fcCharacterObject		co;
		
		co = _scHeroListDragPanel.p_SelectItem.p_co;
		
		if( IsHeroLock( co ) == true )
		{
			return false;
		}
		
		if( IsHeroExpedition( co ) == true )
		{
			return false;
		}
		
		if( IsHeroDarkDungeonAttack( co ) == true )
		{
			return false;
		}
		
		if( fcPlayerInfo.Instance.m_iReaderHeroUID == co.p_iUid )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CantSellReaderHero" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( IsPVPDeckHero( co ) == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CanntSellInPVPDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		if(fcPlayerInfo.Instance.p_iPlayerLevel < 3 && co.p_iCharacterKey == 239)
		{
			string strHiddenHeroSellerror = fcGameText.Instance.GetText("HeroCantSell").Replace("{Hero}", co.p_CharacterData.m_CharacterData.m_strName);
			fcUIManager.Instance.ShowMessageBox(strHiddenHeroSellerror, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		return true;
	}

	/// <summary>
	/// The gate HeroManaging uses before the change flow. It refuses locked, expedition, dark
	/// dungeon attack, deck, PVP team, leader and pending-awakening heroes.
	/// </summary>
	public bool		CheckHeroChange()
	{
		fcCharacterObject		co;
		
		co = _scHeroListDragPanel.p_SelectItem.p_co;

		if( IsHeroLock( co ) == true )
		{
			return false;
		}
		
		if( IsHeroExpedition( co ) == true )
		{
			return false;
		}
		
		if( IsHeroDarkDungeonAttack( co ) == true )
		{
			return false;
		}
		
		if( IsDeckHero( co ) > -1 )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "HeroChange_Error_Deck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		
		if( IsPVPDeckHero( co ) == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "HeroChange_Error_PVP" ), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		if( co.p_iUid == fcPlayerInfo.Instance.m_iReaderHeroUID )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "HeroChange_Error_Reader" ), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		return true;
		
	}

	/// <summary>
	/// At the transcendence cap, the message depends on grade: Rare or lower gets the low-grade
	/// text. The first transcendence needs level exactly 30, with {level} filled as 30; later steps
	/// have no level rule here.
	/// </summary>
	public bool CheckTranscend()
	{
		fcCharacterObject co = _scHeroListDragPanel.p_SelectItem.p_co;

		if (co.p_iTranscendence >= co.p_iMaxTranscendence)
		{
			string strErr = fcGameText.Instance.GetText("NoMoreTranscend");

			if (co.p_eGrade <= fcE_GRADE_TYPE.Rare)
				strErr = fcGameText.Instance.GetText("FailedLowGradeTranscend");

			fcUIManager.Instance.ShowMessageBox(strErr, fcE_MESSAGEBOX_TYPE.OK);

			return false;
		}

		if( co.p_iTranscendence == 0 && co.p_iLevel != 30  )
		{
			string strErr = fcGameText.Instance.GetText("CheckTranscendLevel");

			strErr = strErr.Replace ("{level}", "30");

			fcUIManager.Instance.ShowMessageBox(strErr, fcE_MESSAGEBOX_TYPE.OK);

			return false;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Any pending awakening (a non-zero m_ulHeroAwakeningNo) stops a new one and offers, through
	/// ConfirmSelectSkill, to jump to that hero instead. Heroes of Rare grade or lower are refused.
	/// </summary>
	public bool CheckAwakening(fcCharacterObject co)
	{
		if(co == null )
		{
			return false;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo != 0 )
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmSelectSkill);
			return false;
		}

		if( co.p_eGrade <= fcE_GRADE_TYPE.Rare )
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("FailedLowGradeAwakening"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Refuses grades above m_iHeroLevelUp_LimitHeroGrade, and names the limit through a Grade_
	/// text key built from the enum name plus the grade icon. Heroes already at p_iMaxLevel are
	/// refused as well.
	/// </summary>
	public bool CheckLevelUp(fcCharacterObject co)
	{
		if(co == null)
		{
			return false;
		}
		if(fcDataManager.Instance.m_OtherData.m_iHeroLevelUp_LimitHeroGrade < (int)co.p_eGrade)
		{
			fcE_GRADE_TYPE eGrade = (fcE_GRADE_TYPE)fcDataManager.Instance.m_OtherData.m_iHeroLevelUp_LimitHeroGrade;
			string strError = fcGameText.Instance.GetText("CannotHeroLevelUp");
			strError = strError.Replace("{GradeName}", fcGameText.Instance.GetText("Grade_" + eGrade.ToString()) );
			strError = strError.Replace ("{GradeIcon}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcDataManager.Instance.m_OtherData.m_iHeroLevelUp_LimitHeroGrade));
			fcUIManager.Instance.ShowMessageBox(strError, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		//Hero - 최대레벨에 도달하면 경고 메세지 [130416]
		if(co.p_iLevel >= co.p_iMaxLevel)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("CannotHeroLevelUpMax"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Needs a grade of at least m_iHeroPromotionNeedGrade and a hero that is free of lock,
	/// expedition, dark dungeon attack, decks, the PVP team, the leader role and a pending
	/// awakening.
	/// </summary>
	public bool CheckPromotion(fcCharacterObject co)
	{
		if(co == null)
		{
			return false;
		}
		if( IsHeroLock( co ) == true )
		{
			return false;
		}
		if( IsHeroExpedition( co ) == true )
		{
			return false;
		}
		if( IsHeroDarkDungeonAttack( co ) == true )
		{
			return false;
		}
		if(co.p_eGrade < (fcE_GRADE_TYPE)fcDataManager.Instance.m_OtherData.m_iHeroPromotionNeedGrade)
		{
			string strPromotionError = fcGameText.Instance.GetText("CannotOpenPromotionHero");
			strPromotionError = strPromotionError.Replace("{Grade}", fcGAME_TYPE.GetGradeName((fcE_GRADE_TYPE)fcDataManager.Instance.m_OtherData.m_iHeroPromotionNeedGrade));
			fcUIManager.Instance.ShowMessageBox(strPromotionError, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		if( IsDeckHero( co ) > -1 )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CannotPromotionInDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		if( IsPVPDeckHero( co ) == true )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "CannotPromotionInPVPDeck" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		if( co.p_iUid == fcPlayerInfo.Instance.m_iReaderHeroUID )
		{
			fcUIManager.Instance.ShowMessageBox( fcGameText.Instance.GetText( "NoPromotionLeaderHero" ), fcE_MESSAGEBOX_TYPE.OK );
			return false;
		}
		if( fcPlayerInfo.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcUIManager.Instance.ShowMessageBox(fcGameText.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		return true;
	}
	/// <summary>
	/// On OK, finds the list item of the pending awakening hero and selects it. It then opens the
	/// awakening panel with that hero, switches to Awakening and closes the manager panel. Nothing
	/// happens if the hero is not in the list.
	/// </summary>
	void ConfirmSelectSkill(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcUIM_Hero_DragItemInfo co = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(fcPlayerInfo.Instance.m_ulHeroAwakeningNo);
			if( co == null)
			{
				return;
			}
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(co);
			fcUIManager.m_HeroUI.p_scHeroAwakening.Show(true);
			fcUIManager.m_HeroUI.p_scHeroAwakening.SetData(fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co);
			fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Awakening);
			p_scManagerPanel.Show(false);
		}
	}

    /// <summary>
    /// Only the Change option is handled. After CheckHeroChange passes, the state becomes Change
    /// and the upgrade show panel starts the change with the selected hero.
    /// </summary>
    public void HeroManaging(fcE_HERO_UPGRADE_STATE eState)
    {
		switch( eState )
		{
		case fcE_HERO_UPGRADE_STATE.Change:
			if( CheckHeroChange() == false )
			{
				return;
			}
			
			ChangeState( fcE_HEROUI_STATE.Change );
			p_scUpgradeShowPanel.StartHeroChange(_scHeroListDragPanel.p_SelectItem.p_co);
			break;
		}
    }
	/// <summary>
	/// Expedition mode shows the expedition panel in place of the deck and hero info, and clears
	/// any list selection, leaving p_SelectItem null.
	/// </summary>
	void		SetExpedition()
	{
		ChangeState( fcE_HEROUI_STATE.Expedition );
		_scHeroExpedtion.Show( true );
		p_scDeckPanel.SetShow( false );
		_scHeroInfo.Show( false );
		
		if( _scHeroListDragPanel.p_SelectItem != null )
		{
			_scHeroListDragPanel.p_SelectItem.SetSelectHero( false );
			_scHeroListDragPanel.p_SelectItem = null;
		}
	}

	/// <summary>
	/// Shows a message and returns true for a locked hero; {name} becomes grade name, grade colour,
	/// name and [-]. A null hero returns false, so callers move on to their next check. Like the
	/// two checks below, it shows the box as a side effect of being asked.
	/// </summary>
	public bool IsHeroLock( fcCharacterObject co )
	{
		if( co != null && co.p_CharacterData.m_bLock == true )
		{
			string strTemp = fcGameText.Instance.GetText( "Hero_Lock_" );

			string strGradeColor;
			string strGrade;
			string strName;
			strGradeColor = fcGAME_TYPE.GetColorForString( co.p_eGrade );
			strGrade = fcGAME_TYPE.GetGradeName( co.p_eGrade );
			strName = strGrade + strGradeColor + co.p_strCharacterName + "[-]";

			// {name}으로 치환
			strTemp = strTemp.Replace("{name}", strName);

			fcUIManager.Instance.ShowMessageBox( strTemp, fcE_MESSAGEBOX_TYPE.OK );
			return true;
		}
		return false;
	}

	/// <summary>
	/// True, with a message naming the hero, when the hero's state is Expedition.
	/// </summary>
	public bool IsHeroExpedition( fcCharacterObject co )
	{
		if( co != null && co.p_eHeroState == fcE_HERO_STATE.Expedition )
		{
			string strTemp = fcGameText.Instance.GetText( "Hero_Expedition" ).Replace( "{name}", co.p_strCharacterName_GradeEmoticonColor );
			
			fcUIManager.Instance.ShowMessageBox( strTemp, fcE_MESSAGEBOX_TYPE.OK );
			return true;
		}
		return false;
	}

	/// <summary>
	/// True, with a message, when the player info finds the hero in a dark dungeon attack party.
	/// </summary>
	public bool IsHeroDarkDungeonAttack( fcCharacterObject co )
	{
		if( co != null && fcPlayerInfo.Instance.IsDarkDungeonAttackPartyHero( co ) >= 0 )
		{
			string strTemp = fcGameText.Instance.GetText( "Hero_DarkDungeonAttack" ).Replace( "{name}", co.p_strCharacterName_GradeEmoticonColor );
			
			fcUIManager.Instance.ShowMessageBox( strTemp, fcE_MESSAGEBOX_TYPE.OK );
			return true;
		}
		return false;
	}

	/// <summary>
	/// Closes the scene on OK.
	/// </summary>
	private void	NoSaveArenaParty( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK )
		{
			Close();
		}
	}
    
    /// <summary>
    /// On OK, enters the item view the same way the Item button does. It also sets _bPVPDeck so
    /// that leaving the item view later restores deck index 5.
    /// </summary>
    private void NoSaveArenaPartyItem(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            ChangeState(fcE_HEROUI_STATE.Item);

            ShowInventory(true);

            fcPlayerInfo.Instance.SetNotify(fcE_NOTIFYUI.Item, false);
            Notify();

            // 덱 끄기
            fcUIManager.Instance.SetActive(_scDeckPanel.gameObject, false);
            _bPVPDeck = true; 
        }
    }
}
