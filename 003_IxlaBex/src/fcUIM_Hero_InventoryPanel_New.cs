/*
 * Runs the inventory panel of the hero screen. On wake it wires up the buttons. It rebuilds the
 * item list from the player's owned items in a sorted order. Button clicks become confirmation
 * dialogs, and their callbacks send equip, sell or trade-cancel requests to the network layer. The
 * selected item and hero are read from the shared drag panels on fcUIManager.m_HeroNewUI, and
 * their IDs are cached before a dialog opens. UpdateButton swaps the visible button set by
 * inventory state, and Update refreshes the items about once a minute.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class fcUIM_Hero_InventoryPanel_New : MonoBehaviour
{
	/// <summary>
	/// Each of these names is passed to fcUIEventButtonClick.AddCompoent and compared again in
	/// Event_Click, so the two uses must agree.
	/// </summary>
	private const string _EquipItem = "EquipItem";
	private const string _SellItem = "SellItem";
	private const string _SortItem = "SortItem";
	private const string _TradeItem = "TradeItem";
	private const string _TradeItemCancel = "TradeItemCancel";

	private GameObject _goEquipItem;
	private GameObject _goSellItem;
	private GameObject _goSortItem;
	private GameObject _goTradeItem;
	private GameObject _goTradeItemCancel;

	/// <summary>
	/// Starts false. When true, the sort comparer swaps its arguments, which reverses the whole
	/// order, including the new and traded grouping.
	/// </summary>
	private bool _bSortItemIncrease;
	private UILabel _scItemCount;

	/// <summary>
	/// Both IDs are cached when a button is clicked and read later by the confirmation callbacks.
	/// </summary>
	private UInt64 _selectItemID;
	private UInt64 _selectHeroID;

	/// <summary>
	/// Last state applied by UpdateButton. Equal states are ignored there, and Event_Click reads it
	/// to decide whether cancelling a trade needs a confirmation first.
	/// </summary>
	private fcE_INVENTORY_STATE _eState;

	/// <summary>
	/// Time of the last periodic refresh, checked each frame in Update.
	/// </summary>
	private DateTime _dtUpdateTime;


	private void Awake()
	{
		// The returned objects are kept so UpdateButton can show and hide them by state.
		_goEquipItem = fcUIEventButtonClick.AddCompoent( this.gameObject, _EquipItem, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goEquipItem, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Hero_Item_Equip" ) );

		_goSellItem = fcUIEventButtonClick.AddCompoent( this.gameObject, _SellItem, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goSellItem, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Hero_Sell" ) );

		// The sort button gets no text label; Start and the sort click set its look through
		// ChangeSort_Inc_Dec instead.
		_goSortItem = fcUIEventButtonClick.AddCompoent( this.gameObject, _SortItem, true );

		_goTradeItem = fcUIEventButtonClick.AddCompoent( this.gameObject, _TradeItem, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goTradeItem, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Item_Trade" ) );

		_goTradeItemCancel = fcUIEventButtonClick.AddCompoent( this.gameObject, _TradeItemCancel, true );
		fcSingleton<fcUIManager>.Instance.SetUILabel( _goTradeItemCancel, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Item_TradeCancel" ) );


		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>( this.gameObject, "ItemCount", ref _scItemCount );

		_dtUpdateTime = DateTime.Now;
	}

	private void Start()
	{
		// Start runs after Awake, so _goSortItem already exists here; this shows the initial
		// direction, which is false.
		fcUIManager.m_HeroNewUI.p_scListPanel.ChangeSort_Inc_Dec( _goSortItem, _bSortItemIncrease );
		
	}

	/// <summary>
	/// Orders items by higher grade first, then by higher m_iStatValue1, then by lower m_iKey.
	/// Example: with equal grades and stats of 30 for x and 50 for y, it returns 50 - 30 = 20, so x
	/// sorts after y.
	/// </summary>
	public static int GetItemOrder( fcItemObject x, fcItemObject y )
	{
		if( x.m_DataItem.m_eGradeType == y.m_DataItem.m_eGradeType ) {
			if( x.m_DataItem.m_iStatValue1 == y.m_DataItem.m_iStatValue1 ) {
				return ( x.m_DataItem.m_iKey - y.m_DataItem.m_iKey );
			}
			return ( y.m_DataItem.m_iStatValue1 - x.m_DataItem.m_iStatValue1 );
		}

		return ( (int)y.m_DataItem.m_eGradeType - (int)x.m_DataItem.m_eGradeType );
	}
			
	/// <summary>
	/// Clears the drag panel, sorts a copy of the owned items, and adds them back one by one. It
	/// then sets the count label to owned over max, for example "12 / 40".
	/// </summary>
	public void UpdateInventory( bool bCameraRepos = false )
	{
		fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.AllDeleteItem( bCameraRepos );
		
		// A copy is sorted, so the player's item dictionary itself is never reordered.
		List<fcItemObject> listTemp = new List<fcItemObject>( fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Values ); 
		
		// Sorting
		listTemp.Sort(
			delegate( fcItemObject x, fcItemObject y ) 
				{
					if( _bSortItemIncrease ) {
						fcItemObject temp = x;
						x = y;
						y = temp;
					}

					// New items come first, then traded items, then the rest; inside each group
					// GetItemOrder decides.
					if( x.m_bNew && y.m_bNew )
						return GetItemOrder( x, y );
					else if( x.m_bNew )
						return -1;
					else if( y.m_bNew )
						return 1;

					if( x.m_bTraded && y.m_bTraded )
						return GetItemOrder( x, y );
					else if( x.m_bTraded )
						return -1;
					else if( y.m_bTraded )
						return 1;

					return GetItemOrder( x, y );
		} );

		for( int i = 0; i < listTemp.Count; i++ ) {
			fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.AddDragItem( listTemp[ i ], false );
		}
		
		// Called only after every item has been added, so the scroll update sees the full list.
		fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.UpdateScrollDelay(0.2f, bCameraRepos );

		_scItemCount.text = listTemp.Count.ToString() + " / " + fcSingleton<fcPlayerInfo>.Instance.p_iMaxItemSlotCount.ToString();
	}

	private void OnEnable()
	{
		// The null check lets OnEnable run before the hero UI reference is assigned.
		if( fcUIManager.m_HeroNewUI != null ) {
			fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;
		}
	}

	private void OnDisable()
	{
		fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.HideNewMarking();
		fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;

		// Resets the buttons to the None set for the next showing. If the state is already None,
		// UpdateButton does nothing.
		UpdateButton( fcE_INVENTORY_STATE.None );
	}

	public void Show( bool bShow )
	{
		fcSingleton<fcUIManager>.Instance.SetActive( this.gameObject, bShow );
		
		// Hiding the panel also removes all items from the drag panel; showing it does not rebuild
		// them.
		if( bShow == false ) {
			fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.AllDeleteItem( true );
		}
	}

	/// <summary>
	/// Dispatches on the clicked button's name.
	/// </summary>
	private void Event_Click( string goName )
	{
		if( goName == _EquipItem ) {
			EquipItem();
		}
		else if( goName == _SellItem ) {
			if( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem == null ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "Msg_NoSelectedItem" ), fcE_MESSAGEBOX_TYPE.OK );
				return;
			}

			fcDataInfoItem dataItem = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem;
			
			string strSell = fcSingleton<fcGameText>.Instance.GetText( "ConfirmSell" );
			
			
			string strColor = fcGAME_TYPE.GetColorForString( dataItem.m_eGradeType );
			string strGradeName = fcGAME_TYPE.GetGradeName( dataItem.m_eGradeType );
			
			// Builds the grade name, a color tag, the item name, and "[-]", which closes the color
			// tag in NGUI label markup. The result replaces {Name} in the confirmation text.
			string strName = strGradeName + strColor + dataItem.m_strName + "[-]";
			strSell = strSell.Replace( "{Name}", strName );
			
			
			int iGetGold = fcFormula.SellItem( dataItem.m_eGradeType );
			
			string strGold = "[009900]" + fcGAME_TYPE.ConvertNumberToString( iGetGold ) + "[-]";
			strSell = strSell.Replace( "{Gold}", strGold );
			
			_selectItemID = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
			// Items of Epic grade or higher need a text-input confirmation; lower grades get a
			// plain OK/Cancel box.
			if( dataItem.m_eGradeType >= fcE_GRADE_TYPE.Epic ) {
				fcSingleton<fcUIManager>.Instance.ShowInputUI( strSell, new Callback<string>( ConfirmSellItemHighGrade ), fcSingleton<fcGameText>.Instance.GetText( "Keyward_Confirm" ), null, 0 );
			} else {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( strSell, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>( CheckSellItem ) );
			}

		}
		else if( goName == _SortItem ) {
						
			// The selected ID is kept so the same item can be re-selected after the list is
			// rebuilt in the new order.
			if( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem != null ) {
				_selectItemID = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.p_ID;
			}

			_bSortItemIncrease = !_bSortItemIncrease;

			fcUIManager.m_HeroNewUI.p_scListPanel.ChangeSort_Inc_Dec( _goSortItem, _bSortItemIncrease );			

			UpdateInventory();

			// When the accessory panel is active, it redoes its own selection instead of
			// re-selecting by ID.
			if( fcUIManager.m_HeroNewUI.p_scAccessoryPanel.IsActive() ) {
				fcUIManager.m_HeroNewUI.p_scAccessoryPanel.SelectingInventory();
			} else {
				fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.OnSelectItem( _selectItemID );
			}

		}
		else if( goName == _TradeItem ) {
			// Trade checks run in order: player level, then a selection, then not a Special item,
			// then grade at least Epic. The first failure shows its message and returns.
			if( fcSingleton<fcPlayerInfo>.Instance.p_iPlayerLevel < fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemPlayerLevel ) {
				string strMsgLevel = fcSingleton<fcGameText>.Instance.GetText( "TradeItem_Level" );
				
				strMsgLevel = strMsgLevel.Replace( "{n}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iTradeItemPlayerLevel.ToString() );
				
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( strMsgLevel, fcE_MESSAGEBOX_TYPE.OK );
			
				return;
			}

			if( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem == null ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "Msg_NoSelectedItem" ), fcE_MESSAGEBOX_TYPE.OK );
			
				return;
			}

			if( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eSpecialType == fcE_ITEM_SPECIAL_TYPE.Special ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "TradeItem_SpecialItem" ), fcE_MESSAGEBOX_TYPE.OK );
			
				return;
			}

			if( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.p_eGrade < fcE_GRADE_TYPE.Epic ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "TradeItem_Grade" ), fcE_MESSAGEBOX_TYPE.OK );
			
				return;
			}


			fcUIManager.m_HeroNewUI.p_scTradeItemPanel.Show( true );
			fcUIManager.m_HeroNewUI.p_scTradeItemPanel.SetData( fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem );
			}
		else if( goName == _TradeItemCancel ) {

			_selectItemID = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.p_ID;

			// Only the TradedItem state asks for confirmation. Any other state, such as
			// TradedItem_Expiration, goes straight to the OK path.
			if( _eState == fcE_INVENTORY_STATE.TradedItem ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "TradeItem_Cancel" ), fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>( ConfirmTradeCancelItem ), 0.0f, false );
            } else {
				ConfirmTradeCancelItem( fcE_MESSAGEBOX_CONFIRM_TYPE.OK );
			}
		}
	}

	/// <summary>
	/// On OK it sends the cancel request for the cached item and returns the buttons to the None
	/// set.
	/// </summary>
	private void ConfirmTradeCancelItem( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) {
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_RegisterCancelItemReq( _selectItemID );

			UpdateButton( fcE_INVENTORY_STATE.None );
		}
	}

	/// <summary>
	/// Needs both a hero and an item selected. Accessories also need a hero whose p_iTranscendence
	/// is nonzero.
	/// </summary>
	private void EquipItem()
	{
		if( fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem == null || fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem == null ) {
        	fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "Msg_NoSelectedItem" ), fcE_MESSAGEBOX_TYPE.OK );
            return;
        }

		fcE_ITEM_TYPE eItemType = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;
		fcCharacterObject scCharacterObject = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.p_co;

		if( eItemType == fcE_ITEM_TYPE.Accessory ) {
			if( scCharacterObject.p_iTranscendence == 0 ) {
				fcSingleton<fcUIManager>.Instance.ShowMessageBox( fcSingleton<fcGameText>.Instance.GetText( "Msg_ItemEquipment_Accessory_NoTrancend" ), fcE_MESSAGEBOX_TYPE.OK );
				return;
			}
		}

		fcDataInfoItem dataItem = null;

		// The hero's current item in this slot is found by indexing m_Item with the item type.
		dataItem = scCharacterObject.m_Item[ (int)eItemType ];

		bool bUpper = false;
		
		// 기존 아이템 >선택한 아이템
		if( ReferenceEquals( dataItem, null ) == false && dataItem.m_eGradeType > fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eGradeType ) {
			bUpper = true;
		}

		// The message is picked by case: a downgrade alert, a replace-slot message when the slot
		// is filled, or an empty-slot message.
		string strConfirm;

		if( bUpper == true ) {
			strConfirm = fcSingleton<fcGameText>.Instance.GetText( "Msg_ItemEquipment_Alert" );
		} else {
			if( ReferenceEquals( dataItem, null ) == false ) {
				strConfirm = fcSingleton<fcGameText>.Instance.GetText( "Msg_ItemEquipment_ItemSlot" );
			}
			else {
				strConfirm = fcSingleton<fcGameText>.Instance.GetText( "Msg_ItemEquipment_EmptySlot" );
			}
		}

		fcDataInfoItem itemData = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem;
		
		string strColor = fcGAME_TYPE.GetColorForString( itemData.m_eGradeType );
		string strGradeName = fcGAME_TYPE.GetGradeName( itemData.m_eGradeType );
		string strName = strGradeName + strColor + itemData.m_strName + "[-]";
        strConfirm = strConfirm.Replace( "{Name}", strName );

		strColor = fcGAME_TYPE.GetColorForString( scCharacterObject.p_eGrade );
		strGradeName = fcGAME_TYPE.GetGradeName( scCharacterObject.p_eGrade );
		strName = strGradeName + strColor + scCharacterObject.p_strCharacterName + "[-]";

		strConfirm = strConfirm.Replace( "{Hero}", strName );
        
        _selectHeroID = fcUIManager.m_HeroNewUI.p_scHeroListDragPanel.p_SelectItem.m_iHeroID;
        
        _selectItemID = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.p_ID;

		// Since && binds tighter than ||, this reads as two cases. One is a new item of Epic or
		// higher that is at least two grades above the hero's grade. The other is replacing a
		// higher-grade equipped item that is itself Epic or higher. Either case needs the
		// text-input confirmation.
		if( itemData.m_eGradeType >= fcE_GRADE_TYPE.Epic && itemData.m_eGradeType >= scCharacterObject.p_eGrade + 2 ||
			bUpper && dataItem.m_eGradeType >= fcE_GRADE_TYPE.Epic ) {
        	fcSingleton<fcUIManager>.Instance.ShowInputUI( strConfirm, new Callback<string>( _ConfirmEquipmentItem_UpperGrade ), fcSingleton<fcGameText>.Instance.GetText( "Keyward_Confirm" ), null, 0 );
		} else {
			fcSingleton<fcUIManager>.Instance.ShowMessageBox( strConfirm, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>( _ConfirmEquipmentItem ) );
		}
    }
    

	/// <summary>
	/// Only OK sends the request. The slot type is read from the current selection, while the hero
	/// and item IDs come from the cache.
	/// </summary>
	private void _ConfirmEquipmentItem( fcE_MESSAGEBOX_CONFIRM_TYPE eType )
	{
		if( eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) {
			fcE_ITEM_TYPE eItemType = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;

			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_EquipItemReq( _selectHeroID, _selectItemID, (int)eItemType );
			
			fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;
		}
	}

	/// <summary>
	/// The typed string is ignored; reaching this callback is the confirmation, and the input UI is
	/// closed afterwards.
	/// </summary>
	private void _ConfirmEquipmentItem_UpperGrade( string str )
	{
		fcE_ITEM_TYPE eItemType = fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem.m_DataItem.m_eItemType;

		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_EquipItemReq( _selectHeroID, _selectItemID, (int)eItemType );

		fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;

		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}

	/// <summary>
	/// Sends the sell request for the cached item ID only on OK, then clears the selection.
	/// </summary>
	private void CheckSellItem( fcE_MESSAGEBOX_CONFIRM_TYPE etype )
	{
		if( etype == fcE_MESSAGEBOX_CONFIRM_TYPE.OK ) {
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SellItemReq( _selectItemID );
			
			fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;
		}
	}

	/// <summary>
	/// Same as CheckSellItem for high grades, but it also closes the input UI that asked for
	/// confirmation.
	/// </summary>
	private void ConfirmSellItemHighGrade( string str )
	{
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_SellItemReq( _selectItemID );
		
		fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.p_SelectItem = null;

		fcSingleton<fcUIManager>.Instance.CloseInputUI();
	}
	
	public void EnableCollider( bool bEnable )
	{
		// Turns this panel's own BoxCollider on or off.
		BoxCollider boxCollider = this.GetComponent<BoxCollider>() as BoxCollider;
		boxCollider.enabled = bEnable;
	}

	/// <summary>
	/// Hides all four action buttons, then shows the set for eState. The sort button is never
	/// touched, and the accessory states leave all four hidden.
	/// </summary>
	public void UpdateButton( fcE_INVENTORY_STATE eState )
	{
		if( _eState == eState ) {
			return;
		}

		_eState = eState;

		fcSingleton<fcUIManager>.Instance.SetActive( _goEquipItem, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goSellItem, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItem, false );
		fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, false );
		
		if( eState == fcE_INVENTORY_STATE.None ) {
			fcSingleton<fcUIManager>.Instance.SetActive( _goEquipItem, true );
			fcSingleton<fcUIManager>.Instance.SetActive( _goSellItem, true );

			// Trade is offered only once the player's content level unlocks it.
			if( fcSingleton<fcPlayerInfo>.Instance.m_ContentsDataLevel.m_bTradeItem == true ) {
				fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItem, true );
			}
		} else if( eState == fcE_INVENTORY_STATE.CreateAccessory || eState == fcE_INVENTORY_STATE.EquipAccessory ) {
		} else if( eState == fcE_INVENTORY_STATE.TradedItem ) {
			fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, true );
			fcSingleton<fcUIManager>.Instance.SetUILabel( _goTradeItemCancel, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Item_TradeCancel" ) );
		} else if( eState == fcE_INVENTORY_STATE.TradedItem_Expiration ) {
			fcSingleton<fcUIManager>.Instance.SetActive( _goTradeItemCancel, true );
			// In the expired state the cancel button is relabeled to an OK text, but a click still
			// goes through ConfirmTradeCancelItem.
			fcSingleton<fcUIManager>.Instance.SetUILabel( _goTradeItemCancel, fcSingleton<fcGameText>.Instance.GetText( "UI_Label_Message_OK" ) );
		}
	}

	private void Update()
	{
		// Minutes is the minutes part of the elapsed TimeSpan. It first becomes positive one
		// minute after the last refresh, so with 1:05 elapsed it reads 1, and the items refresh
		// and the timer restarts.
		if( ( DateTime.Now - _dtUpdateTime ).Minutes > 0 ) {
			_dtUpdateTime = DateTime.Now;
			fcUIManager.m_HeroNewUI.p_scDragInventoryPanel.UpdateItems();
		}
	}


}
