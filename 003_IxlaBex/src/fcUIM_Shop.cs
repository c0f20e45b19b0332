/*
 * Runs the main shop scene: category tabs, a draggable item list, coupon entry, and the age and
 * guardian prompts in front of the carat shop. _Awake registers the scene as fcUIManager.m_ShopUI
 * and finds the global DragShopItemList panel and the tab toggles. _ChangeScene stores the
 * requested category and fills the list 0.3 seconds later through AddItem. ChangeBuyType is the
 * one path that empties the list, checks the matching tab and refills the list from the shop data
 * tables, sorted by m_iOrder. Tab state, notification tags and click routing all index
 * _listCheckButton by category value, so its insertion order must match fcE_SHOPITEM_CATEGORY. The
 * Enable/Disable methods switch colliders so that clicks can be limited to chosen items or
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Scene lifecycle comes from the fcUIScene overrides _Awake, _ChangeScene, _OnEnable, _OnDisable
/// and _CloseScene.
/// </summary>
public class fcUIM_Shop : fcUIScene
{
	//===============
	fcUIM_Shop_DragPanel _scDragPanel;
	public fcUIM_Shop_DragPanel p_scDragPanel { get { return _scDragPanel; } }

	/// <summary>
	/// Category currently shown. AddItem reads it when its delayed call fires, and a refused carat
	/// click restores the tabs to it.
	/// </summary>
	fcE_SHOPITEM_CATEGORY _ePart;
	public fcE_SHOPITEM_CATEGORY p_ePart { get { return _ePart; } }

	/// <summary>
	/// Found by global name rather than as a child of this scene, so it is shown and hidden
	/// explicitly in _OnEnable and _OnDisable.
	/// </summary>
	GameObject _DraggableUI;
	public GameObject p_DraggableUI { get { return _DraggableUI; } }
	
	
	//===============
	const string _strHeroBtn		= "Check_Hero";
	const string _strItemBtn		= "Check_Item";
	const string _strCaratBtn		= "Check_CaratShop";
	const string _strGoldBtn		= "Check_CashShop";
	const string _CaratShop			= "Check_CaratShop";

	const string _HonorShop			= "Check_HonorShop";
	const string _CashShop			= "Check_CashShop";
	const string _strResourceBtn	= "Check_Resource";
	const string _strEtcBtn			= "Check_Etc";
    const string _Coupon            = "CouponBtn";
    const string _strWebViewBtn     = "WebViewBtn";

    UIToggle _scChkHeroShop;
	UIToggle _scChkItemSHop;
	UIToggle _scChkCaratShop;
	UIToggle _scChkGoldShop;
	UIToggle _scChkResoureShop;
	UIToggle _scChkEtcShop;
	
	/// <summary>
	/// Holds the tabs in the order _Awake finds them: Hero, Item, CaratShop, CashShop, Resource,
	/// Etc. Index i must equal the category value the tab stands for, and that match only holds
	/// when every toggle is found.
	/// </summary>
	List<UIToggle> _listCheckButton = new List<UIToggle>();
	
	const string _CloseButton = "CloseButton";
	GameObject _goBtnClose;

	fcUIM_Shop_ComfirmPaymentUI _scComfirmPayment;
	public fcUIM_Shop_ComfirmPaymentUI p_scComfirmPayment { get { return _scComfirmPayment; } }

    GameObject _goCouponBtn;

    /// <summary>
    /// Product to scroll to after the next list fill. It is set from outside, used once by
    /// AddShopItem or AddCashShopItem, and cleared on disable.
    /// </summary>
    int _reserveFocusProductKey = 0;
    public int p_ReserveFocusProductKey { set { _reserveFocusProductKey = value; } }

    #region 초기화
	protected override void _Awake()
	{
		// Registered first, so fcUIManager.m_ShopUI points here even when setup stops early below.
		fcUIManager.m_ShopUI = this;
		
		//=========================================================================
		//	드래그 UI를 가져온다.
		
		GameObject goObject = null;
		_DraggableUI = GameObject.Find("DragShopItemList");
		// Without the drag list, nothing else is set up: no tabs, buttons or payment UI.
		if (_DraggableUI == null)
		{
			fcDebug.LogError("Faild find DragShopItemList!","None");
			return;
		}
		
		fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Shop_DragPanel>(_DraggableUI, "DragUIPanel", ref _scDragPanel);
		_scDragPanel.m_DragUI = _DraggableUI;
		// The list starts hidden here, and the _OnEnable call near the end of _Awake shows it
		// again.
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, false);
		
		//=========================================================================
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strHeroBtn, ref _scChkHeroShop);
		if (_scChkHeroShop != null)
		{
			_listCheckButton.Add(_scChkHeroShop);
			fcUIEventButtonClick.AddCompoent(gameObject, _strHeroBtn, true, null);
		}
		
		//=========================================================================
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strItemBtn, ref _scChkItemSHop);
		if (_scChkItemSHop != null)
		{
			_listCheckButton.Add(_scChkItemSHop);
			fcUIEventButtonClick.AddCompoent(gameObject, _strItemBtn, true, null);
		}
		
		//=========================================================================
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, "Check_CaratShop", ref _scChkCaratShop);
		if (_scChkCaratShop != null)
		{
			_listCheckButton.Add(_scChkCaratShop);
            goObject = fcUIEventButtonClick.AddCompoent(gameObject, "Check_CaratShop", true, null);
		}
		
		//=========================================================================
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, "Check_CashShop", ref _scChkGoldShop);
		if (_scChkGoldShop != null)
		{
			_listCheckButton.Add(_scChkGoldShop);
			fcUIEventButtonClick.AddCompoent(gameObject, "Check_CashShop", true, null);
		}
		
		//=========================================================================
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strResourceBtn, ref _scChkResoureShop);
		if (_scChkResoureShop != null)
		{
			_listCheckButton.Add(_scChkResoureShop);
			fcUIEventButtonClick.AddCompoent(gameObject, _strResourceBtn, true, null);
		}
		
		//=========================================================================
		fcSingleton<fcUIManager>.Instance.FindComponent<UIToggle>(gameObject, _strEtcBtn, ref _scChkEtcShop);
		if (_scChkEtcShop != null)
		{
			_listCheckButton.Add(_scChkEtcShop);
			fcUIEventButtonClick.AddCompoent(gameObject, _strEtcBtn, true, null);
		}

        _goCouponBtn = fcUIEventButtonClick.AddCompoent(gameObject, _Coupon, true, null);

		//=========================================================================
		_goBtnClose = fcUIEventButtonClick.AddCompoent(gameObject, _CloseButton, true, null);
		
		_OnEnable();

        fcSingleton<fcUIManager>.Instance.SetActive(_goCouponBtn, false);
        fcSingleton<fcUIManager>.Instance.SetActive(_goCouponBtn, true);

        fcSingleton<fcUIManager>.Instance.FindComponent<fcUIM_Shop_ComfirmPaymentUI>(gameObject, "ComfirmPaymentUI", ref _scComfirmPayment);

        // 웹뷰 버튼 비활성화
        goObject = fcUIEventButtonClick.AddCompoent(gameObject, _strWebViewBtn, true, null);
        // The web view button gets a click handler but is hidden at once, so it cannot be pressed.
        fcSingleton<fcUIManager>.Instance.SetActive(goObject, false);
	}
	protected override void _ChangeScene(int iPart)
	{
		// The integer is cast straight to the category enum, so callers must pass
		// fcE_SHOPITEM_CATEGORY values.
		_ePart = (fcE_SHOPITEM_CATEGORY)iPart;
		// The list fills 0.3 seconds later, and AddItem uses whatever _ePart holds at that moment.
		Invoke("AddItem", 0.3f);
		
		// Closes any input dialog and payment confirmation left from an earlier view before the
		// new category shows.
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
        p_scComfirmPayment.Show(false);

        // 이번에 받은 상점 이벤트 알림 Tag SetActive
        SetEventLabel();
    }
	
	protected override void _OnEnable()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, true);

	}
	protected override void _OnDisable()
	{
		fcSingleton<fcUIManager>.Instance.SetActive(_DraggableUI, false);
        // Dropping the reserved focus keeps a focus request from carrying over to the next time
        // the shop opens.
        _reserveFocusProductKey = 0;
    }
	
	#endregion
	void CheckButton(fcE_SHOPITEM_CATEGORY eType)
	{
		for (int i = 0; i < _listCheckButton.Count; ++i)
		{
			// Exactly one tab is checked: the one whose list index equals the category value. A
			// category beyond the list leaves every tab unchecked.
			if (eType == (fcE_SHOPITEM_CATEGORY)i)
			{
				_listCheckButton[i].value = true;
			}
			else
			{
				_listCheckButton[i].value = false;
			}
		}
	}

    public void SetEventLabel()
    {
        // p_iUINotify is a bit set: a fcE_UINotify member with value n is tested as bit 1 << n.
        int iUINotify = fcSingleton<fcPlayerInfo>.Instance.p_iUINotify;
        // 영웅 상점 이벤트 - 첫방문 무조건 or 무료 영웅 구매가능시
        bool bTutorialShop = (iUINotify & (1 << (int)fcE_UINotify.firstOpenHeroShop)) > 0 
            || fcSingleton<fcGameEventManager>.Instance.GetCountEnableNoviceRandomHeroShopItem() > 0;

        // The hero tab shows NewTag while novice free hero items can be bought, which takes
        // priority. Otherwise it shows event_tag2 when the first-visit flag is set.
        if(bTutorialShop)
        {
            string sEventTag;
            if (fcSingleton<fcGameEventManager>.Instance.GetCountEnableNoviceRandomHeroShopItem() > 0)
                sEventTag = "NewTag";
            else
                sEventTag = "event_tag2";
            fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Hero].gameObject, "Notify", bTutorialShop, sEventTag);
        }            
        else
            fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Hero].gameObject, "Notify", false, string.Empty);
        // 갯벌 상점 이벤트(+기간제 체크가 켜져있으면 기간제 상품 구매 가능 여부 체크)
        bool bEtcShopFreeBuyEnable = (iUINotify & (1 << (int)fcE_UINotify.enableTodayBuyFreeEtcShop)) > 0
            || fcSingleton<fcGameEventManager>.Instance.GetCountEnableTermRemainShopItem() > 0;
        // Same rule for the Etc tab: NewTag while term-limited items remain buyable, otherwise
        // event_tag2 when the free daily buy flag is set.
        if (bEtcShopFreeBuyEnable)
        {
            string sEventTag;
            if (fcSingleton<fcGameEventManager>.Instance.GetCountEnableTermRemainShopItem() > 0)
                sEventTag = "NewTag";
            else
                sEventTag = "event_tag2";
            fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Etc].gameObject, "Notify", bEtcShopFreeBuyEnable, sEventTag);
        }
        else
            fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Etc].gameObject, "Notify", false, string.Empty);
        // 아이템 이벤트
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Equipment].gameObject, "Notify", (iUINotify & (1 << (int)fcE_UINotify.firstOpenEquipmentShop)) > 0, string.Empty);
        // 캐럿 상점 이벤트
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Carat].gameObject, "Notify", (iUINotify & (1 << (int)fcE_UINotify.firstOpenCaratShop)) > 0, string.Empty);
        // 자원 이벤트
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Resource].gameObject, "Notify", (iUINotify & (1 << (int)fcE_UINotify.firstOpenSourceShop)) > 0, string.Empty);

        // 골드 상점 이벤트
        fcSingleton<fcUIManager>.Instance.ShowSpriteUI(_listCheckButton[(int)fcE_SHOPITEM_CATEGORY.Gold].gameObject, "Notify", false, string.Empty);
    }
	/// <summary>
	/// Applies a category without the cash-limit or age check, which run only in Event_Click and
	/// GoCashShop. The list is emptied before refilling so items of two categories never mix.
	/// </summary>
	public void ChangeBuyType(fcE_SHOPITEM_CATEGORY eType)
	{
		_ePart = eType;
        
		_scDragPanel.AllDeleteItem();
		this.CheckButton(eType);
		if (eType == fcE_SHOPITEM_CATEGORY.Carat)
		{
			AddCashShopItem();
		}
		else
		{
			AddShopItem();

		}
	
	}
	
	void AddItem()
	{
		// Opening the scene on the carat category goes through GoCashShop, so the age prompt
		// applies there too.
		if (_ePart == fcE_SHOPITEM_CATEGORY.Carat)
		{
			GoCashShop();
		}
		else
		{
			ChangeBuyType(_ePart);
		}
	}
	void AddShopItem()
	{
		fcDataInfoShopItem dat = null;
		List<fcDataInfoShopItem> listDat = new List<fcDataInfoShopItem>();
		// Scans the whole shop item table and keeps only items whose category equals _ePart.
		foreach (KeyValuePair<int, fcDataInfoBase> pair in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATA_DEFINE._10_SHOP_ITEM])
		{
			int eType = (int)((fcDataInfoShopItem)pair.Value).m_eShopItemCategory;
			
			if (eType == (int)_ePart)
			{
				dat = (fcDataInfoShopItem)pair.Value;
				listDat.Add(dat);
			}
			
		}

		// Sorts by ascending m_iOrder. List.Sort is not stable, so items sharing an order value
		// may come out in any order.
		listDat.Sort(delegate(fcDataInfoShopItem x, fcDataInfoShopItem y) {
			return x.m_iOrder.CompareTo(y.m_iOrder);
		});
		
        
		foreach (fcDataInfoShopItem dataInfo in listDat)
		{

			// Order 0 hides an item, and so does a price of zero or below in both cash and honor.
			// An item with cash 0 and honor 50 is still listed.
			if (dataInfo.m_iOrder == 0)
				continue;

			//cash와 honor가 모두 0이하인 경우에는 패스
			if(dataInfo.m_iCash <= 0 && dataInfo.m_iHonor <= 0)
				continue;

			fcUIM_Shop_Item _DragItem = new fcUIM_Shop_Item(dataInfo);
			_scDragPanel.AddDragItem(_DragItem,false);
			
		}

        // The scroll refresh waits 0.2 seconds. A reserved product is focused after 0.5 seconds,
        // and the reservation is used up.
        _scDragPanel.UpdateScrollDelay(0.2f);
        if(_reserveFocusProductKey != 0)
        {
            _scDragPanel.SetFocusShopItem(_reserveFocusProductKey, 0.5f);
            _reserveFocusProductKey = 0;
        }
    }

	//=====================================================================================================
	//	캐럿 상점 아이템 추가
	//=====================================================================================================
	void AddCashShopItem() {
		//빌링을 확인한다.
		fcSingleton<fcInAppBillingManager>.Instance.CheckPurchase(fcE_Billing_CheckType.Click_Cash);

		//=====================================================================================================
		//	List garbage 정렬
		//=====================================================================================================
		List<fcDataInfoCaratShopItem> lstCaratShopItem = new List<fcDataInfoCaratShopItem>();
		// Takes every entry of the carat table before sorting. Filtering happens per item below,
		// and unlike AddShopItem there is no order-0 rule.
		foreach(KeyValuePair<int,fcDataInfoBase> pr in fcSingleton<fcDataManager>.Instance.m_DataList[(int)fcE_DATA_DEFINE._11_SHOP_ITEM_CARAT]) {
			fcDataInfoCaratShopItem dat = pr.Value as fcDataInfoCaratShopItem;
			lstCaratShopItem.Add(dat);
		}

		lstCaratShopItem.Sort(delegate(fcDataInfoCaratShopItem x, fcDataInfoCaratShopItem y) {
			return x.m_iOrder.CompareTo(y.m_iOrder);
		});

		// Each item is wrapped before filtering because the filters read the wrapper's m_bCash,
		// m_eShopPart, m_iKey and m_eCaratEventType.
		foreach (fcDataInfoCaratShopItem dataInfo in lstCaratShopItem) {
			fcUIM_Shop_Carat _DragItem = new fcUIM_Shop_Carat(dataInfo as fcDataInfoCaratShopItem);

			//=====================================================================================================
			//	[필터링 적용] 캐쉬 2인 상품 표시하지 않음
			//=====================================================================================================
			if(_DragItem.m_bCash && _DragItem.m_eShopPart == fcE_SHOPITEM_CATEGORY.Carat && _DragItem.m_iKey == 2)
				continue;
			//표시되지 않는 이벤트 상품
			if(_DragItem.m_bCash) {
				if(_DragItem.m_eCaratEventType == fcE_Carat_Event_Type.HeroBonusShop || _DragItem.m_eCaratEventType == fcE_Carat_Event_Type.Package)
					continue;
			}


			_scDragPanel.AddDragItem(_DragItem,false);
		}

        _scDragPanel.UpdateScrollDelay(0.2f);
        if (_reserveFocusProductKey != 0)
        {
            _scDragPanel.SetFocusShopItem(_reserveFocusProductKey, 0.5f);
            _reserveFocusProductKey = 0;
        }
    }
    
	#region 버튼 클릭 이벤트

	//=====================================================================================================
	void Event_Click(string strName)
	{
		// Each tab routes through ChangeBuyType, except the carat tab, which checks the cash limit
		// and then goes through GoCashShop.
		if (strName == _strHeroBtn)
		{
			ChangeBuyType(fcE_SHOPITEM_CATEGORY.Hero);
		}
		else if (strName == _strItemBtn)
		{
			ChangeBuyType(fcE_SHOPITEM_CATEGORY.Equipment);
		}
		//=====================================================================================================
		//	캐럿
		//=====================================================================================================
		else if (strName == "Check_CaratShop")
		{	//리밋 캐시
			if (fcSingleton<fcUserConfig>.Instance.m_bLimitCash)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_LimitCash"), fcE_MESSAGEBOX_TYPE.OK);
				// Re-checks the tab of the category still shown, so the tabs match the list that
				// stays on screen.
				this.CheckButton(_ePart);
				return;
			}
			this.GoCashShop();
		}
		else if (strName == "Check_CashShop")
		{
			ChangeBuyType(fcE_SHOPITEM_CATEGORY.Gold);
		}
		else if (strName == _strResourceBtn)
		{
			ChangeBuyType(fcE_SHOPITEM_CATEGORY.Resource);
		}
		else if (strName == _strEtcBtn)
		{
			ChangeBuyType(fcE_SHOPITEM_CATEGORY.Etc);
		}
		else if (strName == _Coupon)
		{
            // Opens text entry sized to the coupon length; ConfirmCoupon receives the entered
            // text.
            fcSingleton<fcUIManager>.Instance.ShowInputUI(fcSingleton<fcGameText>.Instance.GetText("InputCouponNumberMessage"), new Callback<string>(ConfirmCoupon), string.Empty, null, fcUIManager.GetCouponSize());          
		}
		// Checked apart from the chain above; the close button returns to the lobby scene.
		if (strName == _CloseButton)
		{
			fcSingleton<fcUIManager>.Instance.ChangeScene((int)fcE_DEFINE.E_SCENE_NO._0_LOBBY, 0);
		}

	}
	#endregion
	#region 캐시샵 이동 함수
	public void GoCashShop()
	{
        // The age prompt is shown only for VALREVO service players who have never made an in-game
        // purchase. Everyone else goes straight to the carat list.
        if(!fcSingleton<fcPlayerInfo>.Instance.IsPurchasedInGame() && fcGameServiceInfo.SERVICE_TYPE == fcE_SERVICE_TYPE.VALREVO)
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_Check20OldAgeOver")
                , fcE_MESSAGEBOX_TYPE.OKCANCEL, Confirm_20OldAge);        
        }
        else
        {
            ChangeBuyType(fcE_SHOPITEM_CATEGORY.Carat);
        }
	}
    

    void Confirm_20OldAge(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Declining the age question does not end the carat path: a guardian-consent prompt
        // follows.
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            ChangeBuyType(fcE_SHOPITEM_CATEGORY.Carat);
        }
        else // 캔슬
        {
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_ConfirmProtecter")
                , fcE_MESSAGEBOX_TYPE.OKCANCEL, confirm_AcceptProtecter);      
        }
    }
    void confirm_AcceptProtecter(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
    {
        // Guardian consent opens the carat list; declining falls back to the Hero tab.
        if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            ChangeBuyType(fcE_SHOPITEM_CATEGORY.Carat);
        }
        else // 캔슬
        {
            ChangeBuyType(fcE_SHOPITEM_CATEGORY.Hero);
        }
    }
	#endregion

	#region 웹뷰 관련 함수
	public void ReceiveCouponResult ()
	{
		// Closes the coupon input that ShowInputUI opened; ConfirmCoupon never closes it itself.
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}

	#endregion

	//=========================================================================
	//	쿠폰 입력 ConfirmFunction
	//=========================================================================
	void ConfirmCoupon(string strInput)
	{ 
        // The length must match exactly. If GetCouponSize() returned 12, an 11- or 13-character
        // code is rejected and {n} in the message becomes 12.
        if (strInput.Length != fcUIManager.GetCouponSize())
		{
			string sInvalid = fcSingleton<fcGameText>.Instance.GetText("InputCouponNumberCheck");
            sInvalid = sInvalid.Replace("{n}", fcUIManager.GetCouponSize().ToString());
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(sInvalid, fcE_MESSAGEBOX_TYPE.OK);
            
			return;
		}
		
		//영문,숫자이외의 문자는 존재할 수 없습니다.
		if (!fcSingleton<fcGameText>.Instance.IsEnglishNumber(strInput))
		{
			string sException = fcSingleton<fcGameText>.Instance.GetText("InputCounonNumberCheckExceptionCharacter");
            fcSingleton<fcUIManager>.Instance.ShowMessageBox(sException, fcE_MESSAGEBOX_TYPE.OK);
            
            return;
		}

        // Only a code of the right length that passes IsEnglishNumber reaches the server request.
        fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.ApplyCouponReq(strInput);
	}
    #region OnClose

    protected override void _CloseScene()
    {
        // The drag panel does its own close handling first, then the recommendation popup is
        // hidden if it is open.
        _scDragPanel.OnCloseUI();		

		if (fcSingleton<fcUIManager>.Instance.p_ShopRecommendationUI != null &&
			fcSingleton<fcUIManager>.Instance.p_ShopRecommendationUI.gameObject.activeInHierarchy)
		{
			fcSingleton<fcUIManager>.Instance.p_ShopRecommendationUI.Show(false);
		}
    }
    #endregion
    #region UI Enable/Disable

    /// <summary>
    /// 아이템 리스트와 상단 메뉴 버튼들을 Collider Enable 조절하는 방식으로
    /// 클릭을 작동하고 마는 함수들
    /// </summary>
    public void EnableAllDragItem()
    {
        // GetComponentsInChildren skips inactive objects, so colliders on hidden items keep their
        // current state.
        BoxCollider[] arrBCol = _scDragPanel.gameObject.GetComponentsInChildren<BoxCollider>();
        if (arrBCol != null)
        {
            foreach (BoxCollider _bCol in arrBCol)
                _bCol.enabled = true;
        }
    }
    public void FocusEnableDragItem(string strDragItemName = "")
    {
        // Only a collider whose name equals strDragItemName stays enabled; every other active
        // collider in the panel is switched off.
        BoxCollider[] arrBCol = _scDragPanel.gameObject.GetComponentsInChildren<BoxCollider>();
        if (arrBCol != null)
        {
            foreach (BoxCollider _bCol in arrBCol)
                _bCol.enabled = (_bCol.name == strDragItemName);
        }
    }
    public void EnableAllMenu()
    {
        // Restores the tabs and the close button. Only the close button gets EnableButtonColor,
        // and the coupon button is touched only while it is active.
        for (int i = 0; i < _listCheckButton.Count; ++i)
            _listCheckButton[i].gameObject.GetComponent<BoxCollider>().enabled = true;
        _goBtnClose.GetComponent<BoxCollider>().enabled = true;
        fcSingleton<fcUIManager>.Instance.EnableButtonColor(_goBtnClose);
        if (_goCouponBtn.active)
        {
            _goCouponBtn.GetComponent<BoxCollider>().enabled = true;
        }

    }
    public void DisableAllMenu()
    {
        // Mirrors EnableAllMenu, except that the close button's color is not changed.
        for (int i = 0; i < _listCheckButton.Count; ++i)
            _listCheckButton[i].gameObject.GetComponent<BoxCollider>().enabled = false;
        _goBtnClose.GetComponent<BoxCollider>().enabled = false;
        if (_goCouponBtn.active)
        {
            _goCouponBtn.GetComponent<BoxCollider>().enabled = false;
        }

    }
    #endregion
}
