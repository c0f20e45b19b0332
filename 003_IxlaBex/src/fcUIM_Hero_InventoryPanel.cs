/*
 * Lists the player's items in a sortable inventory panel and starts equip, sell, trade and
 * trade-cancel actions on the item selected in m_HeroUI's drag panel. UpdateInventory copies the
 * owned items, sorts them so that new items come first, then traded items, then the rest, using
 * GetItemOrder within each group, and refills the drag panel and the count label. Ascending mode
 * reverses that whole order. Equip and sell first build a message and save the chosen IDs in
 * _selectHeroID and _selectItemID. A message box or typed-confirmation callback then sends the
 * network request with those IDs. UpdateButton keeps _eState in step with which trade button is
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Hero_InventoryPanel : MonoBehaviour
{
	/// <summary>
	/// These are child object names: Awake finds the buttons by them, and Event_Click compares the
	/// clicked name against them to pick the action.
	/// </summary>
	private const string _SortItem = "SortItem";
	private const string _TradeItem = "TradeItem";
	private const string _TradeItemCancel = "TradeCancel";

	private GameObject _goSortItem;
	private GameObject _goTradeItem;
	private GameObject _goTradeItemCancel;

	/// <summary>
	/// The sort button flips this flag; when it is true the sort comparator swaps its arguments,
	/// which reverses the whole order, including the new-first and traded-first grouping.
	/// </summary>
	private bool _bSortItemIncrease; // true - 별 증가순, false - 별 감소순.
	public bool p_bSortItemIncrease{get{return _bSortItemIncrease;} set{_bSortItemIncrease = value;}}

	private UILabel _scItemCount;

	/// <summary>
	/// The sort, trade-cancel, equip and sell flows share this field: each stores the selected item
	/// here before a rebuild or dialog, and the later reselection or callback reads it back.
	/// </summary>
	private ulong _selectItemID; // ;선택된 아이템 아이디
	// 선택된 사용할 꾸미기 주인공의 아이디
	private ulong _selectHeroID;
	public ulong p_selectItemID{get{return _selectItemID;}set{_selectItemID=value;}}

	/// <summary>
	/// This is the last state passed to UpdateButton. It starts at None, so a call to
	/// UpdateButton(None) before any other state returns at once and leaves both trade buttons
	/// hidden as Awake left them. TradeCancel reads this field to decide whether to ask for
	/// confirmation.
	/// </summary>
	private fcE_INVENTORY_STATE _eState = fcE_INVENTORY_STATE.None;

	/// <summary>
	/// Update uses this as the time of the last periodic refresh; Awake sets it, so the first
	/// refresh comes about a minute after the panel wakes.
	/// </summary>
	private System.DateTime _dtUpdateTime ;

	/// <summary>
	/// Both trade buttons get their labels here but start hidden; UpdateButton shows them later
	/// according to the state.
	/// </summary>
	void Awake()
	{
		_goSortItem = fcUIEventButtonClick.AddCompoent(this.gameObject, _SortItem, true, null);
		
		_goTradeItem = fcUIEventButtonClick.AddCompoent(this.gameObject, _TradeItem, true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goTradeItem, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Trade"));
		fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItem, false);
		
		_goTradeItemCancel = fcUIEventButtonClick.AddCompoent(this.gameObject, _TradeItemCancel, true, null);
		fcSingleton<fcUIManager>.Instance.SetUILabel(_goTradeItemCancel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_TradeCancel"));
		fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, false);

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "ItemCount", ref _scItemCount);

		_dtUpdateTime = System.DateTime.Now;
	}


	// Use this for initialization
	void Start ()
	{
		// Syncs the sort button's look with the current direction; Show does the same each time it
		// runs.
		fcUIManager.m_HeroUI.p_scListPanel.ChangeSort_Inc_Dec(_goSortItem, _bSortItemIncrease);
	}

	/// <summary>
	/// Comparison used by Sort: higher grade first (y minus x), then higher m_iStatValue1 first,
	/// then lower m_iKey first. For example, with the same grade, x with stat 30 and y with stat 50
	/// returns 20, so y sorts first; with equal stats, keys 7 and 3 return 4, so key 3 sorts first.
	/// </summary>
	public static int GetItemOrder(fcItemObject x, fcItemObject y)
	{
		if (x.m_DataItem.m_eGradeType == y.m_DataItem.m_eGradeType)
		{
			if (x.m_DataItem.m_iStatValue1 == y.m_DataItem.m_iStatValue1)
			{
				return x.m_DataItem.m_iKey - y.m_DataItem.m_iKey;
			}
			return y.m_DataItem.m_iStatValue1 - x.m_DataItem.m_iStatValue1;
		}
		
		return y.m_DataItem.m_eGradeType - x.m_DataItem.m_eGradeType;
	}
	
	/// <summary>
	/// Rebuilds the drag panel from scratch: it deletes every shown item, then adds each owned item
	/// in sorted order. Any selection held by the panel is lost, so callers such as the sort
	/// handler reselect afterwards. bCameraRepos goes to both the delete and the delayed scroll
	/// update.
	/// </summary>
	public void UpdateInventory(bool bCameraRepos = false)
	{
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.AllDeleteItem(bCameraRepos);

		// Copies the dictionary values into a list so they can be sorted without changing
		// m_HaveItemList.
		List<fcItemObject> list = new List<fcItemObject>(fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Values);

		// In ascending mode the arguments are swapped, which negates every result below. For
		// example, a new item then sorts after the older ones instead of before them.
		list.Sort( (x, y) => {
			if (_bSortItemIncrease) {
				fcItemObject temp = x;
				x = y;
				y = temp;
			}
			
			// New items come before others. Two new items, or two traded ones, fall back to
			// GetItemOrder, so each group stays ordered by grade, stat and key.
			if (x.m_bNew && y.m_bNew) { return GetItemOrder(x, y); }
			if (x.m_bNew) { return -1; }
			if (y.m_bNew) { return 1; }
			
			if (x.m_bTraded && y.m_bTraded) { return GetItemOrder(x, y); }
			if (x.m_bTraded) { return -1; }
			if (y.m_bTraded) { return 1; }
			
			return GetItemOrder(x, y);
		} );


		for (int i = 0; i < list.Count; ++i)
		{
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.AddDragItem(list[i], false);
		}

		// The scroll refresh is delayed by 0.2 seconds and runs after all items have been added.
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.UpdateScrollDelay(0.2f, bCameraRepos);
		
		// Shows used slots over maximum slots; for example, 37 items with 50 slots reads "37 /
		// 50". The accessory panel, when it exists, gets the same text and redoes its own
		// selection against the rebuilt list.
		_scItemCount.text = list.Count.ToString() + " / " + fcSingleton<fcPlayerInfo>.Instance.p_iMaxItemSlotCount.ToString();
		
		if (fcUIManager.m_HeroUI.p_scAccessoryPanel != null)
		{
			fcUIManager.m_HeroUI.p_scAccessoryPanel.SetCount(_scItemCount.text);
			fcUIManager.m_HeroUI.p_scAccessoryPanel.SelectingInventory();		
		}
	}

	/// <summary>
	/// Clears the drag panel's selection on each enable; the null check covers an enable that
	/// happens before m_HeroUI is set.
	/// </summary>
	void OnEnable()
	{
		if (fcUIManager.m_HeroUI != null)
		{
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
		}
	}

	/// <summary>
	/// Leaving the panel hides the new markers, drops the selection and returns the buttons to the
	/// None state.
	/// </summary>
	void OnDisable()
	{
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.HideNewMarking();
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
		UpdateButton(fcE_INVENTORY_STATE.None);
	}

	/// <summary>
	/// Hiding with bReset also deletes all items from the drag panel, so UpdateInventory must run
	/// again to refill it.
	/// </summary>
	public void Show(bool bShow, bool bReset = true)
	{
		fcSingleton<fcUIManager>.Instance.SetActive(gameObject, bShow);

		fcUIManager.m_HeroUI.p_scListPanel.ChangeSort_Inc_Dec(_goSortItem, _bSortItemIncrease);

		if (!bShow && bReset)
		{
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.AllDeleteItem(true);
		}
	}

	/// <summary>
	/// Receives the clicked child's name: sort toggles the direction and rebuilds the list, trade
	/// runs its checks, and cancel goes to TradeCancel.
	/// </summary>
	void Event_Click( string goName )
	{
		if (goName == _SortItem)
		{
			// The selected item's ID is saved before UpdateInventory deletes the items, so it can
			// be selected again afterwards; with no selection, the previous _selectItemID is kept.
			if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem != null)
			{
				_selectItemID = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
			}

			_bSortItemIncrease = !_bSortItemIncrease;
			fcUIManager.m_HeroUI.p_scListPanel.ChangeSort_Inc_Dec(_goSortItem, _bSortItemIncrease);

			UpdateInventory();

			// When the accessory panel is active, it redoes its own selection; otherwise the saved
			// ID is passed to OnSelectItem.
			if (fcUIManager.m_HeroUI.p_scAccessoryPanel.IsActive())
			{
				fcUIManager.m_HeroUI.p_scAccessoryPanel.SelectingInventory();
			}
			else
			{
				fcUIManager.m_HeroUI.p_scDragInventoryPanel.OnSelectItem(_selectItemID);
			}
			
			return;
		}
		else if (goName == _TradeItem)
		{
			// The trade checks run in order, and each stops at its first failure with its own
			// message: player level, a selected item, not Special, grade at least Legend, and
			// m_iState equal to 0. The level message replaces {n} with the required level.
			if (fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemPlayerLevel)
			{
				string strMsg = fcSingleton<fcGameText>.Instance.GetText("TradeItem_Level");
				strMsg = strMsg.Replace("{n}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemPlayerLevel.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(strMsg, fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem == null)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Msg_NoSelectedItem"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eSpecialType == fcE_ITEM_SPECIAL_TYPE.Special)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("TradeItem_SpecialItem"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.p_eGrade < fcE_GRADE_TYPE.Legend)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("TradeItem_Grade"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}

			if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_iState != 0)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("TradeItem_Bind"), fcE_MESSAGEBOX_TYPE.OK, null);
				return;
			}
			
			// Only an item that passes every check reaches the trade panel, which is shown before
			// it is given the item.
			fcUIManager.m_HeroUI.p_scTradeItemPanel.Show(true);
			fcUIManager.m_HeroUI.p_scTradeItemPanel.SetData(fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem);
			return;
		}
		else if (goName == _TradeItemCancel)
		{
			TradeCancel();
		}
	}
	
	/// <summary>
	/// Needs a selected item in the drag panel. In the TradedItem state the player confirms through
	/// an OK/Cancel box; in any other state the cancel request goes out at once, as if OK had been
	/// pressed.
	/// </summary>
	public void TradeCancel()
	{
		_selectItemID = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
		if (_eState == fcE_INVENTORY_STATE.TradedItem)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("TradeItem_Cancel"), fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmTradeCancelItem);
		}
		else
		{
			ConfirmTradeCancelItem(fcE_MESSAGEBOX_CONFIRM_TYPE.OK);;
		}
	}
	
	/// <summary>
	/// On OK, sends the cancel request for the saved item and returns the buttons to None; any
	/// other choice does nothing.
	/// </summary>
	void ConfirmTradeCancelItem(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RegisterCancelItemReq( _selectItemID );
			UpdateButton(fcE_INVENTORY_STATE.None);
		}
	}

	/// <summary>
	/// Needs both a hero and an item to be selected. Rejects accessories for heroes whose grade
	/// value is below 2, then picks a message by comparing the new item with the item already in
	/// the hero's slot for that item type.
	/// </summary>
	public void EquipItem()
	{
		if (fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem == null || fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem == null)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Msg_NoSelectedItem"), fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}

		///고등급 악세사리 장착 제한 기능 추가.
		fcE_ITEM_TYPE eItem = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;
		fcCharacterObject co_Hero = fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.p_co;
		if(eItem == fcE_ITEM_TYPE.Accessory && (int)co_Hero.p_eGrade < 2)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcUIManager>.Instance.GetEmoticon(fcSingleton<fcGameText>.Instance.GetText("Msg_ItemEquipment_Accessory_NoTrancend"))
			                                                 , fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}
		// The hero's m_Item array is indexed by the item type value, so that value must be a valid
		// index.
		fcDataInfoItem other = null;
		other = co_Hero.m_Item[(int)eItem];
		// bUp is set when the equipped item has a higher grade than the new one, meaning equipping
		// replaces it with a lower grade; in that case the alert message is chosen.
		bool bUp = false;
		if (other != null && other.m_eGradeType > fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eGradeType)
		{
			bUp = true;
		}
		
		string strMsg = string.Empty;
		if (bUp)
		{
			strMsg =  fcSingleton<fcGameText>.Instance.GetText("Msg_ItemEquipment_Alert");
		}
		else if (other != null)
		{
			strMsg =  fcSingleton<fcGameText>.Instance.GetText("Msg_ItemEquipment_ItemSlot");
		}
		else
		{
			strMsg =  fcSingleton<fcGameText>.Instance.GetText("Msg_ItemEquipment_EmptySlot");
		}
		
		fcDataInfoItem ItemData = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem;
		
		// Names are formatted as grade name, color code, item name and "[-]", which closes the
		// color in NGUI label markup; the hero's name uses the same format below.
		string strColor = fcGAME_TYPE.GetColorForString(ItemData.m_eGradeType);
		string strGradeName = fcGAME_TYPE.GetGradeName(ItemData.m_eGradeType);
		string strFormat = strGradeName + strColor + ItemData.m_strName + "[-]";
		
		strMsg = strMsg.Replace("{Name}", strFormat );
		
		strColor = fcGAME_TYPE.GetColorForString(co_Hero.p_eGrade);
		strGradeName = fcGAME_TYPE.GetGradeName(co_Hero.p_eGrade);
		strFormat = strGradeName + strColor + co_Hero.p_strCharacterName + "[-]";
		
		strMsg = strMsg.Replace("{Hero}", strFormat );
		
		// Stored for the confirm callbacks, which run later and use these IDs rather than reading
		// the hero selection again.
		_selectHeroID = fcUIManager.m_HeroUI.p_scHeroListDragPanel.p_SelectItem.m_iHeroID;
		_selectItemID = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
		
		//아이템 분해 갯수 체크
		int iDisarmCnt = fcSingleton<fcDataManager>.Instance.m_OtherData.GetItemDisarmCount(ItemData.m_eGradeType, ItemData.m_eItemType);
		// When this grade and type has a disarm limit above zero, the message also shows the owned
		// item's m_unEquipCnt against that limit.
		if (iDisarmCnt > 0)
		{
			fcItemObject onItem = fcSingleton<fcPlayerInfo>.Instance.FindHaveItem(_selectItemID);
			if (onItem != null){
				string strTemp = fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_Disarm_Count");
				strTemp = strTemp.Replace("{Cnt}", onItem.m_unEquipCnt.ToString());
				strTemp = strTemp.Replace("{MaxCnt}", iDisarmCnt.ToString());
				
				strMsg = strMsg + "\n" + strTemp;
			}
		}
		
		// 만약 장착하려는 아이템의 등급이 유니크 이상이면 묵시 죽 질문
		if (ItemData.m_eGradeType >= fcE_GRADE_TYPE.Legend && ItemData.m_eGradeType >= co_Hero.p_eGrade + 2 || (bUp && other.m_eGradeType >= fcE_GRADE_TYPE.Legend))
		{
			fcSingleton<fcUIManager>.Instance.ShowInputUI( strMsg, _ConfirmEquipmentItem_UpperGrade, fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"), null );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, _ConfirmEquipmentItem );
		}
	}
	
	/// <summary>
	/// Builds the sale message with the item's name and the price that fcFormula.SellItem gives for
	/// its grade, then saves the item ID. Items of Legend grade or higher need a typed
	/// confirmation; others get an OK/Cancel box.
	/// </summary>
	public void SellItem()
	{
		if (fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem == null)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText("Msg_NoSelectedItem"), fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}

		fcDataInfoItem ItemData = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem;

		string strMsg = fcSingleton<fcGameText>.Instance.GetText("ConfirmSell");
		
		string strColor = fcGAME_TYPE.GetColorForString(ItemData.m_eGradeType);
		string strGradeName = fcGAME_TYPE.GetGradeName(ItemData.m_eGradeType);
		string strFormat = strGradeName + strColor + ItemData.m_strName + "[-]";
		
		strMsg = strMsg.Replace("{Name}", strFormat );
		
		int iSell = fcFormula.SellItem(ItemData.m_eGradeType);
		// The price is formatted by ConvertNumberToString and wrapped in a fixed color code that
		// "[-]" closes.
		string strSell = "[009900]" + fcGAME_TYPE.ConvertNumberToString(iSell) + "[-]";
		
		strMsg = strMsg.Replace("{Gold}", strSell);
		
		
		_selectItemID = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
		
		if (ItemData.m_eGradeType >= fcE_GRADE_TYPE.Legend)
		{
			fcSingleton<fcUIManager>.Instance.ShowInputUI( strMsg, ConfirmSellItemHighGrade, fcSingleton<fcGameText>.Instance.GetText("Keyward_Confirm"), null );
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strMsg, fcE_MESSAGEBOX_TYPE.OKCANCEL, CheckSellItem);
		}
	}
		
	// 아이템 장착
	void _ConfirmEquipmentItem(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcE_ITEM_TYPE iType = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_EquipItemReq(_selectHeroID, _selectItemID, (int)iType);
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
		}
	}
	
	/// <summary>
	/// Called by the input dialog; it sends the same equip request as the message-box path and then
	/// closes the input UI.
	/// </summary>
	void _ConfirmEquipmentItem_UpperGrade(string str)
	{
		fcE_ITEM_TYPE iType = fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_EquipItemReq(_selectHeroID, _selectItemID, (int)iType);
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}
	
	/// <summary>
	/// Sells only on OK, using the ID that SellItem saved.
	/// </summary>
	void CheckSellItem(fcE_MESSAGEBOX_CONFIRM_TYPE etype)
	{
		if (etype == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			//아이템 판매
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SellItemReq(_selectItemID);
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
		}
	}
	
	/// <summary>
	/// This is the input-dialog version of CheckSellItem; it also closes the input UI.
	/// </summary>
	void ConfirmSellItemHighGrade(string str)
	{
		
		//아이템 판매
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SellItemReq(_selectItemID);
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
		
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}
	
	public void EnableCollider(bool bEnable){
		BoxCollider Box = GetComponent<BoxCollider>();
		Box.enabled = bEnable;
	}
	
	/// <summary>
	/// Does nothing when the state is unchanged. Otherwise it hides both trade buttons, shows the
	/// one the new state needs and reports the state to m_HeroUI. None shows Trade only when
	/// m_bTradeItem is set. TradedItem and TradedItem_Expiration both show the cancel button,
	/// labelled for cancel or for OK respectively. CreateAccessory shows neither button.
	/// </summary>
	public void UpdateButton(fcE_INVENTORY_STATE eState)
	{
		if (_eState == eState)
			return;
		
		_eState = eState;
		
		fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItem, false);
		fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, false);
		
		switch(eState)
		{
		case fcE_INVENTORY_STATE.None:
			if (fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTradeItem)
			{
				fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItem, true);
			}
			break;
			
		case fcE_INVENTORY_STATE.CreateAccessory:
			break;

		case fcE_INVENTORY_STATE.TradedItem:
			fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goTradeItemCancel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Item_TradeCancel"));
			break;
			
		case fcE_INVENTORY_STATE.TradedItem_Expiration:
			fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, true);
			fcSingleton<fcUIManager>.Instance.SetUILabel(_goTradeItemCancel, fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_OK"));
			break;
		}

		fcUIManager.m_HeroUI.UpdateItemButton(_eState);
	}

	/// <summary>
	/// TimeSpan.Minutes is the 0 to 59 minute part of the gap. A gap of 1 minute 30 seconds gives
	/// 1, which refreshes the drag items and resets the timer, while a gap of 40 seconds gives 0.
	/// </summary>
	void Update()
	{
		if ((System.DateTime.Now - _dtUpdateTime).Minutes > 0)
		{
			_dtUpdateTime = System.DateTime.Now;
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.UpdateItems();
		}
	}
}
