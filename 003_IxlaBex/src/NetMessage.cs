/*
 * Applies the server's replies to item promotion, random promotion and item piece exchange. Each
 * SetData parses the raw bytes into a packet and copies out the result code, the gold total and
 * six consumed item ids. Update then applies these fields to the player info singleton and the UI.
 * On result 0 the six consumed items are removed, gold is overwritten with the server's total, and
 * the hero UI panels are refreshed only when that UI exists. Every Update returns false.
 */
using UnityEngine;
using IxlaBex;

//아이템 승급
public class fcGM_Net_PromotionItemAck : fcGameMessage
{
	/// <summary>
	/// Server result code. In Update, 0 is success and any other value is shown to the player as an
	/// error code.
	/// </summary>
	private int _result;
	/// <summary>
	/// Gold balance after the promotion as the server reports it. Update assigns it as the new
	/// total and does not subtract anything.
	/// </summary>
	private int _resultGold;
	private ulong _iItemID;	
	private int _iItemKey;			//만들어진 아이템 종류 Key
	/// <summary>
	/// Ids of the six items used up by the promotion. SetData copies them slot by slot from
	/// packet.items, which must hold at least six entries.
	/// </summary>
	private ulong[] _items = new ulong[6];

	public fcGM_Net_PromotionItemAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PromotionItemAck ", "None");

		IxlaBex.PromotionItemAck packet = new IxlaBex.PromotionItemAck();
		packet.ByteToPacket(pData);

		//데이터 세팅
		_result = packet.result;
		_resultGold = (int)packet.result_gold;

		_iItemID = packet.new_item_id;
		_iItemKey = (int)packet.new_item_key;

		for(int iLoopCount = 0; iLoopCount < 6; iLoopCount++)
			_items[iLoopCount] = packet.items[iLoopCount];	
	}

	public override bool Update()
	{
		//성공
		if(_result == 0)
		{
			// All six slots are passed to RemoveHaveItem in turn, and this happens before the new
			// item is created and added.
			for(int iLoopCount = 0; iLoopCount < 6; iLoopCount++)
				fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_items[iLoopCount]);

			//아이템 만들기
			fcItemObject scItemObject = new fcItemObject(_iItemID, _iItemKey, true);
			// The new item is stored in the owned-item list under the server-assigned id from the
			// packet.
			fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Add(_iItemID, scItemObject);

			//골드 뺴기
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _resultGold;
			fcUIManager.m_InfoUI.SetGold(_resultGold);

			//인벤토리 업데이트
			if(fcUIManager.m_HeroUI != null)
			{
				// Player data above is updated either way; only the panel refresh depends on the
				// hero UI existing.
				fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(true);
				// The UpgradeNormal craft type is the one value that differs from the random
				// promotion handler below, apart from the packet type.
				fcUIManager.m_HeroUI.p_scAccessoryPanel.Result(scItemObject, fcE_CRAFTITEM_TYPE.UpgradeNormal);
			}
		}
		else
		{
			// On failure no player data changes. The generic failed text gets the code appended,
			// so result 5 shows the text followed by (5).
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + string.Format("({0})", _result), fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}
}

//아이템 승급(강화)
public class fcGM_Net_RandomPromotionItemAck : fcGameMessage
{
	private int _result;
	private int _resultGold;
	private ulong _iItemID;	
	private int _iItemKey;			//만들어진 아이템 종류 Key
	private ulong[] _items = new ulong[6];


	public fcGM_Net_RandomPromotionItemAck()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RandomPromotionItemAck ", "None");

		IxlaBex.RandomPromotionItemAck packet = new IxlaBex.RandomPromotionItemAck();
		packet.ByteToPacket(pData);

		//데이터 세팅
		_result = packet.result;
		_resultGold = (int)packet.result_gold;

		_iItemID = packet.new_item_id;
		_iItemKey = (int)packet.new_item_key;

		for(int iLoopCount = 0; iLoopCount < 6; iLoopCount++)
			_items[iLoopCount] = packet.items[iLoopCount];	
	}

	public override bool Update()
	{
		//성공
		if(_result == 0)
		{
			for(int iLoopCount = 0; iLoopCount < 6; iLoopCount++)
				fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_items[iLoopCount]);

			//아이템 만들기
			fcItemObject scItemObject = new fcItemObject(_iItemID, _iItemKey, true);
			fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Add(_iItemID, scItemObject);

			//골드 뺴기
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _resultGold;
			fcUIManager.m_InfoUI.SetGold(_resultGold);

			//인벤토리 업데이트
			if(fcUIManager.m_HeroUI != null)
			{
				fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(true);
				// Same flow as the normal promotion, except the panel is told UpgradeRandom.
				fcUIManager.m_HeroUI.p_scAccessoryPanel.Result(scItemObject, fcE_CRAFTITEM_TYPE.UpgradeRandom);
			}
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + string.Format("({0})", _result), fcE_MESSAGEBOX_TYPE.OK);
		}

		return false;
	}
}

//아이템 조각 교화
public class fcGM_Net_ChangeItemPieceAck : fcGameMessage
{
	private int _result;
	/// <summary>
	/// Index into m_ItemPiece, and also picks the craft type for the result panel: 0 gives the
	/// unique type, any other value gives the legend type.
	/// </summary>
	private int _itemPieceType;
	/// <summary>
	/// Total piece count held after the exchange, not the number gained.
	/// </summary>
	private int _resultItemPieceCount;
	private int _resultGold;
	private ulong[] _items = new ulong[6];
	
	public fcGM_Net_ChangeItemPieceAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChangeItemPieceAck ", "None");
		
		IxlaBex.ChangeItemPieceAck packet = new IxlaBex.ChangeItemPieceAck();
		packet.ByteToPacket(pData);
		
		//데이터 세팅
		_result = packet.result;
		_itemPieceType = packet.item_piece_type;
		_resultItemPieceCount = (int)packet.result_item_piece_count;
		_resultGold = (int)packet.result_gold;

		for(int iLoopCount = 0; iLoopCount < 6; iLoopCount++)
			_items[iLoopCount] = packet.items[iLoopCount];	
	}
	
	public override bool Update()
	{
		//성공
		if(_result == 0)
		{
			for(int iLoopCount = 0; iLoopCount < 6; iLoopCount++)
				fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_items[iLoopCount]);

			//아이템 즐가
			int count = _resultItemPieceCount - fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[_itemPieceType];

			// The gain passed to the panel was computed from the old count just above, so this
			// overwrite must stay after it. For example, holding 40 and receiving a total of 55
			// yields 15.
			fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[_itemPieceType] = _resultItemPieceCount;
			
			//골드 뺴기
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _resultGold;
			fcUIManager.m_InfoUI.SetGold(_resultGold);

			//인벤토리 업데이트
			if(fcUIManager.m_HeroUI != null)
			{
				fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(true);
				fcUIManager.m_HeroUI.p_scAccessoryPanel.Result(count, _itemPieceType == 0 ? fcE_CRAFTITEM_TYPE.ChangeUniqueItemPiece : fcE_CRAFTITEM_TYPE.ChangeLegendItemPiece);
			}
		}
		else
		{
			//err 103 고유 장비 조각은 최대100개까지 보유할 수 있습니다.
			//err 104 전설 장비 조각은 최대100개까지 보유할 수 있습니다.

			switch(_result)
			{
			// Codes 103 and 104 have their own piece-limit texts. Every other failure code falls
			// to the generic text with the code appended.
			case 103:fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemChangeError_UniqueItemPieceMax"), fcE_MESSAGEBOX_TYPE.OK);break;
			case 104:fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ItemChangeError_LegendItemPieceMax"), fcE_MESSAGEBOX_TYPE.OK);break;
			default:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + string.Format("({0})", _result), fcE_MESSAGEBOX_TYPE.OK);break;
			}

			// Unlike the promotion handlers, a failed exchange also refreshes the inventory and
			// clears the accessory panel.
			if(fcUIManager.m_HeroUI != null)
			{
				fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(true);
				fcUIManager.m_HeroUI.p_scAccessoryPanel.Clear();
			}
		}
		
		return false;
	}
}
