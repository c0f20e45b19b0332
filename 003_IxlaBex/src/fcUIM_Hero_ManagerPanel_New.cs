/*
 * Drives the hero management menu panel, which hands a chosen hero to the upgrade, change,
 * combine, transcend, awakening, level-up and promotion screens. Awake looks up the separate
 * draggable menu list by name, registers the help and close buttons, sets the title and caches the
 * name, icon and grade widgets. Show(true) turns the panel and the list on together, rebuilds the
 * menu for the cached hero _co, wires the list's cameras, and then calls SetData to pick the
 * current hero again. Event_Click sends each action button to its target screen. Each action first
 * requires the Manage state, runs its checks, and then switches the state and hides this panel.
 */
using UnityEngine;

public class fcUIM_Hero_ManagerPanel_New : MonoBehaviour
{
	private const string _UpgradeBtn="BtnUpgrade";
	private const string _CombineBtn="BtnCombine";
	private const string _ChangeBtn="BtnChange";
	private const string _TranscendBtn="BtnTranscend";
	private const string _AwakeningBtn="BtnAwakening";
	private const string _LevelUpBtn="BtnLevelUp";
	private const string _CloseBtn="Btn_Back";
	private const string _AdvancementBtn="BtnAdvancement";
	private const string _HelpBtn="Btn_Help";
	
	public string p_strUpgrade {
		get { return _UpgradeBtn; }}
	
	public string p_strCombineBtn {
		get { return _CombineBtn; }}
	
	public string p_strChangeBtn {
		get { return _ChangeBtn; }}
	
	public string p_strTranscendBtn {
		get { return _TranscendBtn; }}
	
	public string p_strAwakeningBtn {
		get { return _AwakeningBtn; }}
	
	public string p_strLevelUpBtn {
		get { return _LevelUpBtn; }}
	
	public string p_strCloseBtn {
		get { return _CloseBtn; }}
	
	public string p_strAdvancementBtn {
		get { return _AdvancementBtn; }}
	
	
	/// <summary>
	/// Menu panel found under the draggable list in Awake; it stays null if that list object cannot
	/// be found.
	/// </summary>
	private fcUIM_Hero_Manage_DragMenuPanel _scHeroManageListDragPanel;
	public fcUIM_Hero_Manage_DragMenuPanel p_scHeroManageListDragPanel {
		get { return _scHeroManageListDragPanel; }}
	private GameObject _HeroManageListDraggableUI;
	
	private UILabel	_scName;
	private GameObject _goIcon;
	private GameObject _goInstIcon;
	private UISprite _scGrade;
	
	private fcCharacterObject _co;
	private GameObject _goParent; // 없으면 자동으로 셋팅 됨
	
	void Awake()
	{
		// If this lookup fails, Awake returns at once, so every later field stays unset and Show
		// would fail on them.
		_HeroManageListDraggableUI = GameObject.Find("DragHeroManagerList");
		if(_HeroManageListDraggableUI == null)
		{
			fcDebug.LogError( "Failed find DragHeroManagerList");
			return;
		}
		
		// Only help and close are registered here; the action button names are exposed through the
		// properties above.
		fcUIEventButtonClick.AddCompoent(this.gameObject, _HelpBtn, true);
		// 기본으로 추가되는 버튼
		fcUIEventButtonClick.AddCompoent(this.gameObject, _CloseBtn, true);
		
		// 문구 변경
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "Title", fcSingleton<fcGameText>.Instance.GetText("SelectHeroManager"));
		
		_goIcon = fcSingleton<fcUIManager>.Instance.FindChild(this.gameObject, "Icon"); // Icon이름으로 해서 다른 UI와 뒤섞이지 않도록 한다.
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(this.gameObject, "Name", ref _scName);
		fcSingleton<fcUIManager>.Instance.FindComponent<UISprite>(this.gameObject, "GradeIcon", ref _scGrade);
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Hero_Manage_DragMenuPanel>(_HeroManageListDraggableUI, "DragUIPanel", ref _scHeroManageListDragPanel);
		_scHeroManageListDragPanel.m_DragUI = _HeroManageListDraggableUI;
		fcSingleton<fcUIManager>.Instance.SetActive(_HeroManageListDraggableUI, false);
		
		_goParent = this.gameObject.transform.parent.gameObject;
	}
	
	//-------------------------------------------------------------------
	public void SetData()
	{
		// The hero list selection wins over the hero info panel's hero. If neither has a hero, _co
		// keeps its previous value.
		if(fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem != null)
			_co = fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co;
		//보유 영웅 없을 때 보관대등록정보-능력치보기-인벤토리의 보관하러가기에서 진입시
		else if(fcUIManager.m_HeroUI.p_scHeroInfo.p_co != null)
			_co = fcUIManager.m_HeroUI.p_scHeroInfo.p_co;
		
		if(_co != null)
		{
			// Show(true) already rebuilt the menu with the old _co before calling here, so this
			// second update is the one that uses the newly resolved hero.
			_scHeroManageListDragPanel.UpdateManageMenuList(_co);
		
			// Selects the hero's entry in the hero list by uid. When no entry is found, or when no
			// hero is known, DelaySelectHero is called instead.
			fcUIM_Hero_DragItemInfo itemInfo = fcUIManager.m_HeroUI.p_scHeroListDragPanel.GetItem(_co.p_iUid);
			if(itemInfo != null)
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.SetSelectHero(itemInfo);
			else
				fcUIManager.m_HeroUI.p_scHeroListDragPanel.DelaySelectHero();
		}
		else
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.DelaySelectHero();
	}
	
	//-------------------------------------------------------------------
	private void Event_Click(string strName)
	{
		// Closing goes back to the deck view and the Normal state, with no state guard.
		if(strName == _CloseBtn)	// 닫기 버튼
		{
			Show(false);
			fcUIManager.m_HeroUI.p_scDeckPanel.SetShow(true);
			fcUIManager.m_HeroUI.ChangeState(fcE_HEROUI_STATE.Normal );
			return;
		}
		else if(strName == _UpgradeBtn)	// 강화 버튼
		{
			// Action buttons do nothing unless the hero UI is in the Manage state, so a stray
			// click after a state change is ignored.
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			// IsUpgrade shows its own message on failure; the upgrade panel opens only for a known
			// hero below upgrade level 5.
			if(IsUpgrade() == false)
				return;
			
			fcUIManager.m_HeroUI.p_scUpgradePanel.Show(true);
			Show(false);
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Upgarde );
		}
		else if(strName == _ChangeBtn)		// 환생 버튼
		{
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			#region 콘텐츠 오픈 검사 - 9_환생 오픈
			// The same content gate is checked again inside IsChange, so a locked feature shows
			// the message here first.
			if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bChangeHero == false)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("Msg_Contents_Ready"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			#endregion

			if(IsChange(_co) == false)
				return;
			
			// The change panel receives the hero only after the state has switched and this panel
			// is hidden.
			fcUIManager.m_HeroUI.p_scChangePanel.Show(true);
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Change );
			Show(false);
			fcUIManager.m_HeroUI.p_scChangePanel.SetData(_co);
		}
		else if(strName == _CombineBtn)	// 환영 버튼
		{
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			// The combine screen takes the list item, not _co. A false result aborts. After the
			// screen is shown the item is passed again, then deselected and cleared from the list.
			if(fcUIManager.m_HeroUI.p_scCombine.SetSelectHero( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem ) == false)
				return;
			
			fcUIManager.m_HeroUI.p_scCombine.Show(true);
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Combination );
			Show(false);
			fcUIManager.m_HeroUI.p_scCombine.SetSelectHero( fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem );
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.SetSelectHero( false ); // 리스트 개별 버튼은 종료한다.
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem = null;
		}
		else if(strName == _TranscendBtn)	// 초월 버튼
		{
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			#region 콘텐츠 오픈 검사 - 7_초월 오픈
			if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTranscendence == false)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(
					fcSingleton<fcGameText>.Instance.GetText("Msg_Contents_Ready"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			#endregion

			// Unlike the other checks, CheckTranscend is not given _co.
			if(fcUIManager.m_HeroUI.CheckTranscend() == false)
				return;
			
			fcUIManager.m_HeroUI.p_scTranscend.Show( true );
			// Transcend, awakening, level-up and promotion screens get _co, the hero resolved
			// in SetData from the list selection or the hero info fallback.
			fcUIManager.m_HeroUI.p_scTranscend.SetData( _co);
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Transcend );
			Show(false);
		}
		else if(strName == _AwakeningBtn)	// 각성 버튼
		{
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			if(fcUIManager.m_HeroUI.CheckAwakening(_co) == false)
				return;
			
			fcUIManager.m_HeroUI.p_scHeroAwakening.Show(true);
			fcUIManager.m_HeroUI.p_scHeroAwakening.SetData( _co);
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Awakening );
			Show(false);
		}
		else if(strName == _LevelUpBtn)	// 레벨업 버튼
		{
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			if(fcUIManager.m_HeroUI.CheckLevelUp(_co) == false)
				return;
			
			fcUIManager.m_HeroUI.p_scHeroLevelUp.Show(true);
			fcUIManager.m_HeroUI.p_scHeroLevelUp.SetData(_co );
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.LevelUp );
			Show(false);
		}
		else if(strName == _AdvancementBtn)	// 진급 버튼
		{
			if(fcUIManager.m_HeroUI.p_eState != fcE_HEROUI_STATE.Manage)
				return;
			
			if(fcUIManager.m_HeroUI.CheckPromotion(_co) == false)
				return;
			
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.Show(true);
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.SetSelectHero(_co );
			fcUIManager.m_HeroUI.ChangeState( fcE_HEROUI_STATE.Promotion );
			Show(false);

		}
		else if(strName == _HelpBtn)	// 영웅 훈련소 도움말
		{
			// Does nothing while a tooltip is already open.
			if(fcSingleton<fcUIManager>.Instance.IsShowToolTipWindow())
				return;
			fcSingleton<fcUIManager>.Instance.ShowToolTipWindow(fcSingleton<fcGameText>.Instance.GetText("HeroManager_DESC1"), fcSingleton<fcGameText>.Instance.GetText("HeroManager_DESC_TITLE"));
		}	
	}

	public void Show(bool bShow)
	{
		// The panel and the draggable list are always toggled together. Hiding also calls
		// OnCloseUI on the menu list.
		fcSingleton<fcUIManager>.Instance.SetActive(this.gameObject, bShow);
		fcSingleton<fcUIManager>.Instance.SetActive(_HeroManageListDraggableUI.gameObject, bShow);
		
		if(bShow == true)
		{
			_scHeroManageListDragPanel.UpdateManageMenuList(_co);
			_SetManageMenuListCamera();
		}
		else
		{
			_scHeroManageListDragPanel.OnCloseUI();
		}

		// 영웅 선택
		if(bShow == true)
			SetData();
	}
	
	//-------------------------------------------------------------------
	private void ConfirmHeroChange(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		// Only the OK answer is handled. Legend heroes price the change by the player's change
		// count, while other grades pass 0. When the gold check fails, the panel is hidden.
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			int iHeroChangeCount = _co.p_eGrade == fcE_GRADE_TYPE.Legend ? fcSingleton<fcPlayerInfo>.Instance.m_iHeroChangeCount : 0;
			int iNeedGold = fcSingleton<fcDataManager>.Instance.m_OtherData.GetHeroChangeGold(_co.p_eGrade, iHeroChangeCount);
			if(fcPaymentConfirm.CheckGold(iNeedGold) == false)
			{
				Show(false);
				return;
			}
			
		}
	}

	/// <summary>
	/// Checks in order: with no hero, CannotUpgrade is shown; at upgrade level 5 or more,
	/// NoMoreUpgrade is shown. For example, level 4 passes and level 5 is refused.
	/// </summary>
	public bool IsUpgrade()
	{
		if(_co == null)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("CannotUpgrade"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		else if (_co.p_iUpgradeLevel >= 5)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("NoMoreUpgrade"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		
		return true;
		
	}
	
	/// <summary>
	/// Runs its checks in order and returns false at the first one that fails. The lock, expedition
	/// and dark dungeon checks show no message here; the later checks each show their own text.
	/// </summary>
	public bool IsChange(fcCharacterObject co)
	{
		if(co == null)
			return false;
		
		#region 콘텐츠 오픈 검사 - 9_환생 오픈
		if(fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bChangeHero == false)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(
				fcSingleton<fcGameText>.Instance.GetText("Msg_Contents_Ready"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		#endregion
		
		#region 영웅상태검사
		if(fcUIManager.m_HeroUI.IsHeroLock(co) == true )
			return false;
		if(fcUIManager.m_HeroUI.IsHeroExpedition(co) == true)
			return false;
		if(fcUIManager.m_HeroUI.IsHeroDarkDungeonAttack(co) == true)
			return false;
		// IsDeckHero returns an index, and any value above -1 counts as being in a deck.
		if(fcUIManager.m_HeroUI.IsDeckHero(co) >-1)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("HeroChange_Error_Deck"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		if(fcUIManager.m_HeroUI.IsPVPDeckHero(co) == true)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("HeroChange_Error_PVP"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		if(co.p_iUid == fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("HeroChange_Error_Reader"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		if(fcSingleton<fcPlayerInfo>.Instance.m_ulHeroAwakeningNo == co.p_iUid)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("SelectAwakeningSkill3"), fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		#endregion
		
		
		// 이행 등급 확인
		fcE_GRADE_TYPE enableHeroChageGrade = fcSingleton<fcDataManager>.Instance.m_OtherData.EnableHeroChageGrade();
		// Grades are compared by enum order, so any grade below the configured minimum is refused.
		// The message fills in that grade's name and icon.
		if(co.p_eGrade < enableHeroChageGrade)
		{
			string strText = fcSingleton<fcGameText>.Instance.GetText("HeroChange_CheckGrade");
			strText = strText.Replace("{GradeName}", fcSingleton<fcGameText>.Instance.GetText("Grade_" + enableHeroChageGrade));
			strText = strText.Replace("{GradeIcon}", fcGAME_TYPE.GetGradeName(enableHeroChageGrade));
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		
		// 조건 확인 (만렙)
		bool bAvailable = true;
		
		// 도감 숙달 및 5강 확인
		if(fcSingleton<fcPlayerInfo>.Instance.p_HeroCollection[ co.p_CharacterData.m_CharacterData.m_iPlayerIndex-1 ].m_collectionFlag != 2)
			bAvailable = false;
		else
		{
			// With the collection entry at index m_iPlayerIndex-1 holding flag 2, a hero still
			// fails when its upgrade level is not 5 and its level is 30 or more. For example,
			// upgrade 3 at level 29 passes, upgrade 3 at level 30 fails, and upgrade 5 at level 40
			// passes.
			if(co.p_iUpgradeLevel != 5 && co.p_iLevel >= 30)
				bAvailable =false;
		}
		
		if(bAvailable == false)
		{
			string strText = fcSingleton<fcGameText>.Instance.GetText("HeroChange_CheckMasterAndLevel");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strText, fcE_MESSAGEBOX_TYPE.OK, null);
			return false;
		}
		else
			return true; // 만렙
	}
	
	/// <summary>
	/// Looks up both UI roots by name on every call. The list's anchor and viewport are pointed at
	/// the Main camera, and the list's own UICamera is enabled.
	/// </summary>
	private void _SetManageMenuListCamera()
	{
		GameObject goDragUI = GameObject.Find("DragHeroManagerList");
		GameObject goUI = GameObject.Find("Main");
		
		GameObject goAnchor = fcSingleton<fcUIManager>.Instance.FindChild(goDragUI, "DragAnchor");
		UIAnchor ua = goAnchor.GetComponent<UIAnchor>();
		GameObject goCam = fcSingleton<fcUIManager>.Instance.FindChild(goUI, "Camera");
		UICamera uic = goCam.GetComponent<UICamera>();
		ua.uiCamera = uic.GetComponent<Camera>();
		
		GameObject goDragCam = fcSingleton<fcUIManager>.Instance.FindChild(goDragUI, "DragCam");
		
		UICamera dragCam = goDragCam.GetComponent<UICamera>();
		dragCam.enabled = true;
		UIViewport uiVP = goDragCam.GetComponent<UIViewport>();
		uiVP.sourceCamera = uic.GetComponent<Camera>();
		
		// The viewport corners come from the manager panel held by the hero UI, taken from its
		// children TL and BR.
		GameObject goVPTL = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_HeroUI.p_scManagerPanel.gameObject, "TL");
		uiVP.topLeft = goVPTL.transform;
		
		GameObject goVPBR = fcSingleton<fcUIManager>.Instance.FindChild(fcUIManager.m_HeroUI.p_scManagerPanel.gameObject, "BR");
		uiVP.bottomRight = goVPBR.transform;
	}
	
}
