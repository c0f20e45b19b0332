/*
 * Decodes server acknowledgement packets for hero combining, promotion and transcendence, item
 * equip, sell, craft and trade. Each class follows a two-step order: SetData turns the bytes into
 * private fields, and Update later reads those fields and writes the results into the shared
 * fcPlayerInfo singleton. Those results include heroes, item list, gold, material counts and piece
 * counts. Update then refreshes the static fcUIManager panels. On a non-success result code,
 * Update shows the localized "FailedMessage" box and skips the state change. Update returns false
 * on every path in every class here.
 */
using System.Collections.Generic;

//====================================================================
// fcGM_Net_SetCombineHeroAck 경험치 합성 영웅목록 저장ACK
//====================================================================
public class fcGM_Net_SetCombineHeroAck : fcGameMessage
{
	/// <summary>
	/// Raw result code from the server. It is compared only against SET_COMBINE_RESULT_SUCCESS and
	/// is appended to the failure text, e.g. code 4 shows the FailedMessage text followed by "(4)".
	/// </summary>
	int _result = 0;

	ulong _OldFirstNo = 0;
	ulong _OldSecondNo = 0;

	/// <summary>
	/// New hero keys picked by the server, holding between zero and four entries because
	/// zero-valued slots in the packet are skipped.
	/// </summary>
	List <int> _selectNewHeroKeys = new List<int>();

	//====================================
	public fcGM_Net_SetCombineHeroAck()
	{}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SetCombineHeroAck ", "None");
		IxlaBex.SetCombineHeroAck packet = new IxlaBex.SetCombineHeroAck();
		packet.ByteToPacket(pData);

		_result = packet.result;
		_OldFirstNo = packet.hero_no1;    // 합성할 영웅 1
		_OldSecondNo = packet.hero_no2;   // 합성할 영웅 2

		// A key of 0 marks an empty slot, so keys 0, 57, 0, 12 in the four packet slots leave the
		// list as [57, 12].
		if (packet.select_hero_key1 != 0) 	_selectNewHeroKeys.Add((int)packet.select_hero_key1);
		if (packet.select_hero_key2 != 0 ) _selectNewHeroKeys.Add((int)packet.select_hero_key2);
		if (packet.select_hero_key3 != 0 ) _selectNewHeroKeys.Add((int)packet.select_hero_key3);
		if (packet.select_hero_key4 != 0 ) _selectNewHeroKeys.Add((int)packet.select_hero_key4);
	}
	//==========================================
	public override bool Update()
	{
		// Success with all four keys zero is still handled as a failure, since there would be
		// nothing to show on the result panel.
		if (_result != (int)IxlaBex.SetCombineHeroAck.setCombineResult.SET_COMBINE_RESULT_SUCCESS ||	_selectNewHeroKeys.Count == 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
			// Clears the combine-started flag so the combine screen is no longer in its running
			// state after a failure.
			fcUIManager.m_HeroUI.p_scCombine.p_bStartCombine = false;
		}
		else
		{
			// The result panel is driven only while the hero UI is the current UI; otherwise the
			// outcome is stored in p_CombineResultInfo for later use.
			if(fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcUIManager.UIType.UIHero)
			{
				// The list is passed by ref, so the panel receives this message's own list object
				// rather than a separate one.
				fcUIManager.m_HeroUI.p_scHeroCombineResultPanel.SetResultData(_OldFirstNo, _OldSecondNo, ref _selectNewHeroKeys);
				fcUIManager.m_HeroUI.p_scHeroCombineResultPanel.Show(true);
				fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultCombineSelect();
			}
			else
			{
				fcSingleton<fcPlayerInfo>.Instance.p_CombineResultInfo._oldHeroNo1 = _OldFirstNo;
				fcSingleton<fcPlayerInfo>.Instance.p_CombineResultInfo._oldHeroNo2 = _OldSecondNo;
				// AddRange appends to _resultHeroKeys, so keys already stored there are kept
				// alongside the new ones.
				fcSingleton<fcPlayerInfo>.Instance.p_CombineResultInfo._resultHeroKeys.AddRange(_selectNewHeroKeys.ToArray());
			}
		}

		return false;
	}
}

//==============================
public class fcGM_Net_PromotionHeroAck : fcGameMessage
{
	int _result = 0;
	ulong _heroNo = 0;
	int _materialType = 0;
	int _materialCount = 0;
	/// <summary>
	/// Hero data for the promoted hero, filled through DataCopy in SetData and handed to the queued
	/// fcGM_Net_AddHeroAck on success.
	/// </summary>
	IxlaBex.HeroInfo _heroInfo = new IxlaBex.HeroInfo();

	//====================================
	public fcGM_Net_PromotionHeroAck()
	{}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PromotionHeroAck ", "None");
		IxlaBex.PromotionHeroAck packet = new IxlaBex.PromotionHeroAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_heroInfo.DataCopy(packet.new_hero_data);
		_heroNo = packet.hero_no;
		// The material number is used in Update as an index into m_iMaterial, and the value is
		// written as the new total count, not added as a delta.
		_materialType = packet.reuslt_material_no;
		_materialCount = packet.result_material_value;
	}
	//==========================================
	public override bool Update()
	{
		if (_result != (int)IxlaBex.PromotionHeroAck.promotionResult.PROMOTION_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
			// Clears the promotion-started flag on the advancement panel so a failed promotion
			// does not leave it marked as running.
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion = false;
		}
		else
		{
			// 재료 수량 갱신
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[_materialType] = _materialCount;

			// 승급 전 영웅을 지운다.
			fcSingleton<fcPlayerInfo>.Instance.DeleteCharacter(_heroNo);

			// 새로운 영웅을 추가한다.

			fcSingleton<fcGameMessageManager>.Instance.AddMessage( new fcGM_Net_AddHeroAck(_heroInfo, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_PROMOTION), false);
			// By this point the old hero has been deleted by number and the new one has been
			// queued through fcGameMessageManager with CREATE_HERO_PROMOTION, not added directly,
			// so the hero list refresh follows that order.
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);

			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.Reset(true);
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.UpdateDescription();
			fcUIManager.m_HeroUI.p_scHeroInfo.SetData(null);
			// The result panel receives the new hero's key and id from _heroInfo, not the old
			// _heroNo.
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultHeroPromotion(_heroInfo.key, _heroInfo.id);
		}

		return false;
	}
}

//==============================
public class fcGM_Net_RandomPromotionHeroAck : fcGameMessage
{
	int _result = 0;
	ulong _heroNo = 0;
	ulong _newHeroNo = 0;
	int _newHeroKey = 0;
	int _materialType = 0;
	int _materialCount = 0;

	//====================================
	public fcGM_Net_RandomPromotionHeroAck()
	{}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RandomPromotionHeroAck ", "None");
		IxlaBex.RandomPromotionHeroAck packet = new IxlaBex.RandomPromotionHeroAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_heroNo = packet.hero_no;
		_newHeroNo = packet.new_hero_no;
		// Unlike the plain promotion, the server sends only the new hero's key and number here,
		// not full hero data.
		_newHeroKey = packet.new_hero_key;
		_materialType = packet.reuslt_material_no;
		_materialCount = packet.result_material_value;
	}
	//==========================================
	public override bool Update()
	{
		if (_result != (int)IxlaBex.RandomPromotionHeroAck.randomPromotionResult.RANDOM_PROMOTION_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage")+ "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion = false;
		}
		else
		{
			// 재료 수량 갱신
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[_materialType] = _materialCount;

			// 승급 전 영웅을 제거해준다.
			fcSingleton<fcPlayerInfo>.Instance.DeleteCharacter(_heroNo);

			// 랜덤으로 새로만들어진 캐릭터를 추가한다.
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_Net_AddHeroAck(_newHeroKey, _newHeroNo,
				IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_RANDOM_PROMOTION, 1, 0), false);
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);

			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.Reset(true);
			fcUIManager.m_HeroUI.p_scHeroInfo.SetData(null);
			// The same SetResultHeroPromotion call as the plain promotion, with key first and
			// number second, but taken from the random result fields.
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultHeroPromotion(_newHeroKey, _newHeroNo);
		}

		return false;
	}
}

//==============================
public class fcGM_Net_TranscendItemHeroAck : fcGameMessage
{
	int _result = 0;
	ulong _heroNo = 0;
	int _result_Transcend = 0;
	int _materialType = 0;
	int _materialCount = 0;
	/// <summary>
	/// The packet value is cast to int here, so any value above int.MaxValue wraps.
	/// </summary>
	int _currentHeroExp = 0; // 현재 영웅 경험치 셋팅

	//====================================
	public fcGM_Net_TranscendItemHeroAck()
	{}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RandomPromotionHeroAck ", "None");
		IxlaBex.TranscendItemHeroAck packet = new IxlaBex.TranscendItemHeroAck();
		packet.ByteToPacket(pData);

		_result = packet.result;
		_heroNo = packet.hero_no;
		_result_Transcend = packet.result_transcendence;
		_materialType = packet.material_no;
		_materialCount = packet.material_value;
		_currentHeroExp = (int)packet.currnet_hero_exp;
	}
	//==========================================
	public override bool Update()
	{
		// The result is compared with a TRANSCEND_RESULT_SUCCESS member of the packet type, not
		// with a nested enum as the other acks do.
		if (_result != (int)IxlaBex.TranscendItemHeroAck.TRANSCEND_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage")+ "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.ClosePanel();
			// The transcend failure path clears the same p_bStartPromotion flag that the promotion
			// handlers use.
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.p_bStartPromotion = false;
		}
		else
		{
			// 재료 수량 갱신
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[_materialType] = _materialCount;

			fcCharacterObject pTarget = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_heroNo);
			// Transcendence is set before InitState, and the experience is applied after it,
			// keeping the hero's current level and replacing only its experience.
			pTarget.p_iTranscendence = _result_Transcend;
			pTarget.InitState(false, false, false, false);
			pTarget.SetLevelAndExp(pTarget.p_iLevel, _currentHeroExp);

			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHeroList(false);
			fcUIManager.m_HeroUI.p_scHeroAdvancementPanel.UpdateDescription();
			// The hero number stays the same on transcendence, so the result panel gets the
			// existing hero's key and number.
			fcUIManager.m_HeroUI.p_scUpgradeShowPanel.SetResultHeroPromotion(pTarget.p_iCharacterKey, _heroNo);
		}

		return false;
	}
}

//==============================
public class fcGM_Net_GetItemListAck : fcGameMessage
{
	//====================================
	public fcGM_Net_GetItemListAck()
	{ }
	//====================================
	public fcGM_Net_GetItemListAck(Dictionary<ulong, fcItemObject> itemList)
	{
		foreach (fcItemObject item in itemList.Values)
		{
			// Fills m_HaveItemList directly at construction, keyed by p_ID, with new item objects
			// built from each entry's id and data key and both flags false.
			fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Add(item.p_ID, new fcItemObject(item.p_ID, item.m_DataItem.m_iKey, false, false));
		}
	}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetItemListAck ", "None");
		IxlaBex.GetItemListAck packet = new IxlaBex.GetItemListAck();
		packet.ByteToPacket(pData);

		// The list is cleared first, so the server's list replaces the local one instead of being
		// merged into it.
		fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Clear();

		// Only the first item_count entries of item_info are read.
		for (int i = 0; i < packet.item_count; i++)
		{
			// Position 1 becomes true and any other value false, the same mapping
			// RegisterSellItemAck and RegisterCancelItemAck use for m_bTraded.
			fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Add(packet.item_info[i].id,
				new fcItemObject(packet.item_info[i].id, packet.item_info[i].key, false, (packet.item_info[i].position == 1 ? true : false ),
				packet.item_info[i].remain_sec, packet.item_info[i].state, packet.item_info[i].unequipcnt));
		}
	}
	//==========================================
	public override bool Update()
	{
		// The inventory panel is refreshed only while the hero UI is current; the data itself was
		// already replaced in SetData.
		if (fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcUIManager.UIType.UIHero)
		{
			// 영웅 정보일 경우만...
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(true);
		}

		return false;
	}
}

//==============================
public class fcGM_Net_AddItemAck : fcGameMessage
{
	ulong _item_id = 0;
	int _item_key = 0;
	int _state = 0;
	int _unequip_cnt = 0;

	/// <summary>
	/// Not set by the two-argument constructor, so an instance built that way keeps the enum's
	/// default value and takes the switch's default branch in Update.
	/// </summary>
	IxlaBex.AddItemAck.CreateItemReason _eReason;
	//====================================
	public fcGM_Net_AddItemAck()
	{ }
	//====================================
	public fcGM_Net_AddItemAck(ulong item_id, int item_key)
	{
		_item_id = item_id;
		_item_key = item_key;
	}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AddItemAck ", "None");
		IxlaBex.AddItemAck packet = new IxlaBex.AddItemAck();
		packet.ByteToPacket(pData);

		_item_id = packet.id;
		_item_key = (int)packet.key;
		_eReason = (IxlaBex.AddItemAck.CreateItemReason)packet.reason;
		_state = packet.state;
		_unequip_cnt = packet.unequipcnt;

		// The notify flag and feed reason are set at decode time, before Update adds the item to
		// the list.
		fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Item, true);
		fcFacebookManager.Instance.SetFeedReason(IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, _eReason, _item_key);
	}

	public override bool Update()
	{
		// Unlike the full list load, the third constructor argument is true here, with position
		// forced false and remaining time 0.
		fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Add(_item_id, new fcItemObject(_item_id, _item_key, true, false, 0, _state, _unequip_cnt));

		// The inventory is refreshed only when the hero UI exists, is current, and is in its Item
		// state.
		if (fcUIManager.m_HeroUI != null && fcSingleton<fcUIManager>.Instance.m_iCurUI == (int)fcUIManager.UIType.UIHero && fcUIManager.m_HeroUI.p_eState == fcE_HEROUI_STATE.Item)
		{
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(false);
		}

		switch (_eReason)
		{
			case IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_HONOR:
			case IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_PURCHASE_CARAT:
			case IxlaBex.AddItemAck.CreateItemReason.CREATE_ITEM_PIECE_COMBINE:
				// The item data lookup only checks that the key exists; the reward effect is
				// called with the key itself, not with the data.
				fcDataInfoItem data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(_item_key, fcE_DATAINFO_TYPE.Item);
				if (data != null) fcUIManager.m_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Item, _item_key, string.Empty, false, IxlaBex.AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN);
				break;
			default:
				break;
		}

		return false;
	}
}

//==============================
public class fcGM_Net_EquipItemAck : fcGameMessage
{
	ulong _hero_id = 0;
	ulong _item_id = 0;
	int _pos = 0;
	/// <summary>
	/// Index of the hero's equip tab, taken from the packet's item_tap.
	/// </summary>
	int _iItemIndex = 0;

	//====================================
	public fcGM_Net_EquipItemAck()
	{ }
	//====================================
	public fcGM_Net_EquipItemAck(ulong hero_id, ulong item_id, int pos,int iItemIndex)
	{
		_hero_id = hero_id;
		_item_id = item_id;
		_pos = pos;
		_iItemIndex = iItemIndex;
	}
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_EquipItemAck ", "None");
		IxlaBex.EquipItemAck packet = new IxlaBex.EquipItemAck();
		packet.ByteToPacket(pData);

		_hero_id = packet.hero_id;
		_item_id = packet.item_id;
		_pos = packet.pos;
		_iItemIndex = packet.item_tap;
	}

	public override bool Update()
	{
		// If the hero is not found, no hero or item state changes, but the inventory and hero info
		// panels are still refreshed.
		fcCharacterObject pCharacter = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_hero_id);
		if (pCharacter != null)
		{
			// 장착 탭 인덱스 갱신
			pCharacter.p_CharacterData.m_iItemIndex = _iItemIndex;

			fcItemObject pItem = fcSingleton<fcPlayerInfo>.Instance.FindHaveItem(_item_id);
			if (pItem != null)
			{
				// _pos serves both as the fcE_ITEM_TYPE slot and as the index into
				// m_ItemUnEquipCnt, so both refer to the same slot.
				pCharacter.SetItem((fcE_ITEM_TYPE)_pos, pItem.m_DataItem.m_iKey );
				pCharacter.p_CharacterData.m_ItemUnEquipCnt[_pos] = pItem.m_unEquipCnt;
				// The item's unequip count is copied onto the hero before the item is removed from
				// the inventory list, since the removal may drop the item object.
				fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_item_id);
			}
		}

		if ( fcUIManager.m_HeroUI != null )
		{
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(false);
			fcUIManager.m_HeroUI.p_scHeroInfo.Refresh();
		}
		return false;
	}
}

//==============================
public class fcGM_Net_DeleteItemAck : fcGameMessage
{
	ulong _item_id = 0;

	//====================================
	public fcGM_Net_DeleteItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_DeleteItemAck ", "None");
		IxlaBex.DeleteHeroAck packet = new IxlaBex.DeleteHeroAck();
		packet.ByteToPacket(pData);
		
		// Only the id is used; Update removes that id from the owned item list.
		_item_id = packet.id;
	}
	public override bool Update()
	{
		fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_item_id);

		if (fcUIManager.m_HeroUI != null)
		{
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(false);
		}

		return false;
	}
}
// 아이템 판매ACK
public class fcGM_Net_SellItemAck : fcGameMessage
{
	ulong _id = 0;
	int _result = 0;
	int _resultMoney = 0;

	//====================================
	public fcGM_Net_SellItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SellItemAck ", "None");
		IxlaBex.SellItemAck packet = new IxlaBex.SellItemAck();
		packet.ByteToPacket(pData);
		_id = packet.item_id;
		_result = packet.result;
		_resultMoney = (int)packet.result_money;
	}
	public override bool Update()
	{
		// Unlike the other failure paths, this message shows no result code, and nothing is
		// removed.
		if (_result != (int)IxlaBex.SellItemAck.sellItemResult.SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		// 소지한 아이템리스트에서 제거
		fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_id);
		// 결과 골드 갱신
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _resultMoney;
		// The server's gold value is an absolute total, so it overwrites m_iGold rather than
		// adding the sale price.
		fcUIManager.m_InfoUI.SetGold(_resultMoney);

		if (fcUIManager.m_HeroUI != null)
		{
			// 인벤토리 갱신
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(false);
		}


		return false;
	}
}

//==============================
public class fcGM_Net_CombineItemAck : fcGameMessage
{
	int _result = 0;

	int _resultGold = 0;
	ulong _iAccessoryID = 0;
	int _iAccessoryKey = 0;
	/// <summary>
	/// Ids of the six accessories consumed by the craft, copied one by one in SetData and each
	/// removed from the inventory on success.
	/// </summary>
	ulong[] _items = new ulong[6]; // 악세사리 조합에 사용된 악세사리 아이템 6개

	//====================================
	public fcGM_Net_CombineItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CombineItemAck ", "None");
		IxlaBex.CombineItemAck packet = new IxlaBex.CombineItemAck();
		packet.ByteToPacket(pData);

		_result = packet.result;
		_resultGold = (int)packet.result_gold;
		_iAccessoryID = packet.new_item_id;
		_iAccessoryKey = (int)packet.new_item_key;

		for (int i = 0; i < 6; ++i)
		{
			_items[i] = packet.items[i];
		}
	}
	public override bool Update()
	{
		if (_result != (int)IxlaBex.CombineItemAck.combineResult.COMBINE_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + "(" + _result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		// 소지한 아이템리스트에서 제거
		for (int i = 0; i < 6; ++i)
		{
			// The six consumed items are removed before the crafted item is added, so the
			// inventory never holds both the inputs and the result.
			fcSingleton<fcPlayerInfo>.Instance.RemoveHaveItem(_items[i]);
		}

		// 결과 얻은 아이템 추가, UI처리
		fcItemObject resultItem = new fcItemObject(_iAccessoryID, _iAccessoryKey, true, false, 0, 0, 0);
		// The crafted item is built with the same flag pattern as AddItemAck, with position false
		// and zero time, state and unequip count.
		fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Add(_iAccessoryID, resultItem);

		// 골드갱신
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _resultGold;
		fcUIManager.m_InfoUI.SetGold(_resultGold);

		// Gold is already updated before this check, so a missing hero UI skips only the inventory
		// refresh and the craft result display.
		if (fcUIManager.m_HeroUI != null)
		{
			// 인벤토리 갱신
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateInventory(true);

			// 악세사리 합성 결과 출력
			fcUIManager.m_HeroUI.p_scAccessoryPanel.Result(resultItem, fcE_CRAFTITEM_TYPE.CraftAccessory);
		}
		return false;
	}
}

//==============================
public class fcGM_Net_NotifyItemPieceInfoAck : fcGameMessage
{
	/// <summary>
	/// Index i is treated as a piece-type slot, the same m_ItemPiece array that
	/// ResponseCombineItemPieceAck indexes by (int)fcE_ITEM_PIECE_TYPE.
	/// </summary>
	int[] _items = new int[2]; // 일단 현재 2개뿐.

	//====================================
	public fcGM_Net_NotifyItemPieceInfoAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : NotifyItemPieceInfoAck ", "None");
		IxlaBex.NotifyItemPieceInfoAck packet = new IxlaBex.NotifyItemPieceInfoAck();
		packet.ByteToPacket(pData);

		for (int i = 0; i < 2; ++i)
		{
			_items[i] = (int)packet.item_piece_count[i];
		}
	}
	public override bool Update()
	{
		for (int i = 0; i < 2; ++i)
		{
			// Both counts are overwritten with the server's totals; no UI is refreshed by this
			// message.
			fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[i] = _items[i];
		}

		return false;
	}
}

//==============================
public class fcGM_Net_ResponseCombineItemPieceAck : fcGameMessage
{
	int _iResult = 0;
	fcE_ITEM_PIECE_TYPE _eType;
	int _iResultPieceCount = 0;
	//====================================
	public fcGM_Net_ResponseCombineItemPieceAck()
	{ }

	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : ResponseCombineItemPieceAck ", "None");
		IxlaBex.ResponseCombineItemPieceAck packet = new IxlaBex.ResponseCombineItemPieceAck();
		packet.ByteToPacket(pData);

		_iResult = packet.result;
		// The packet's piece type is cast straight to the enum and later used as an index into
		// m_ItemPiece.
		_eType = (fcE_ITEM_PIECE_TYPE)packet.item_piece_type;
		_iResultPieceCount = (int)packet.result_piece_count;
	}

	public override bool Update()
	{
		if (_iResult != (int)IxlaBex.ResponseCombineItemPieceAck.responseCombineResult.RESPONSE_COMBINE_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		//조각갯수 갱신
		fcSingleton<fcPlayerInfo>.Instance.m_ItemPiece[(int)_eType] = _iResultPieceCount;

		// The new piece count is shown on both the event dungeon panel and the accessory panel,
		// neither of which is null-checked here.
		fcUIManager.m_MissionUI.p_EventDungeonPanel.UpdateUI();
		//UI에 갱신하라
		fcUIManager.m_HeroUI.p_scAccessoryPanel.UpdateUI();

		return false;
	}
}

//==============================
public class fcGM_Net_SwapItemSlotAck : fcGameMessage
{
	public ulong _hero_no = 0;
	public int _item_tap = 0;
	/// <summary>
	/// The three slots hold item data keys, not item ids, indexed the same way as fcE_ITEM_TYPE
	/// values 0 to 2.
	/// </summary>
	public int[] _items = new int[3];
	public int[] _unequipcnt = new int[3];

	//====================================
	public fcGM_Net_SwapItemSlotAck()
	{ }

	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_SwapItemSlotAck ", "None");
		IxlaBex.SwapItemSlotAck packet = new IxlaBex.SwapItemSlotAck();
		packet.ByteToPacket(pData);
		_hero_no = packet.hero_no;
		_item_tap = packet.item_tap;
		for (int i = 0; i < 3; ++i)
		{
			_items[i] = packet.items[i];
			_unequipcnt[i] = packet.unequipcnt[i];
		}
	}

	public override bool Update()
	{
		fcCharacterObject pCharacter = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_hero_no);

		if (pCharacter != null)
		{
			// 장착 탭 인덱스 갱신
			pCharacter.p_CharacterData.m_iItemIndex = _item_tap;

			// 무기,갑옷,악세사리 슬롯정보 업데이트
			for (int i = 0; i < 3; ++i)
			{
				// A key of 0 is passed through as it stands; UnEquipItemAck clears a slot by
				// calling SetItem with 0.
				pCharacter.SetItem((fcE_ITEM_TYPE)i, _items[i]);
				pCharacter.p_CharacterData.m_ItemUnEquipCnt[i] = _unequipcnt[i];
			}
		}

		if ( fcUIManager.m_HeroUI != null )
		{
			// The drag hero list is refreshed even when the hero was not found locally.
			fcUIManager.m_HeroUI.p_scHeroListDragPanel.UpdateHero();

			//원정 UI에서 슬롯을 변경했다면 갱신
			if ( fcUIManager.m_HeroUI.p_scHeroExpedtion != null && 
				fcUIManager.m_HeroUI.p_scHeroExpedtion.gameObject.activeInHierarchy)
			{
				// Deck score and start icon are recalculated only while the expedition panel is
				// active in the hierarchy.
				fcUIManager.m_HeroUI.p_scHeroExpedtion.UpdateUI_DeckScoreAndStartIcon();
			}
		}

		return false;
	}
}

//==============================
public class fcGM_Net_RegisterSellItemAck : fcGameMessage
{
	int _result = 0;
	ulong _itemNo = 0;
	bool _bTrade = false;
	long _RemainTime = 0;

	//====================================
	public fcGM_Net_RegisterSellItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RegisterSellItemAck ", "None");
		IxlaBex.RegisterSellItemAck packet = new IxlaBex.RegisterSellItemAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_itemNo = packet.item_no;
		_bTrade = packet.position == 1 ? true : false;
		_RemainTime = packet.remain_sec;
	}
	public override bool Update()
	{
		// A missing trade number gets its own message text, while every other non-OK code gets the
		// generic one; both reset the inventory buttons to None.
		if (_result == (int)IxlaBex.RegisterSellItemAck.registerSellItemResult.REGISTER_SELL_ITEM_RESULT_ERROR_NOT_EXISTS_TRADE_NO)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_NotExistID"), fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.None);
			return false;
		}
		else if (_result != (int)IxlaBex.RegisterSellItemAck.registerSellItemResult.REGISTER_SELL_ITEM_RESULT_OK)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			fcUIManager.m_HeroUI.p_scInventoryPanel.UpdateButton(fcE_INVENTORY_STATE.None);
			return false;
		}

		// 성공일 경우 위치 바꿔줌
		var item = fcSingleton<fcPlayerInfo>.Instance.FindHaveItem(_itemNo);
		if (item != null)
		{
			// On success, position 1 marks the item as registered for trade, and the remaining
			// time is converted from the packet's remain_sec.
			item.m_bTraded = _bTrade;
			item.m_dtRemainTime = fcGlobalObject.ConvertDateTime(_RemainTime);
		}
		// The drag inventory panel is refreshed even if the item was not found in the owned list.
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.UpdateItem(_itemNo);
		fcUIManager.m_HeroUI.p_scHeroInfo.ShowEqutpItemArrow(true);

		return false;
	}
}

//==============================
public class fcGM_Net_RegisterCancelItemAck : fcGameMessage
{
	int _result = 0;
	ulong _itemNo = 0;
	bool _bTrade = false;

	//====================================
	public fcGM_Net_RegisterCancelItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RegisterCancelItemAck ", "None");
		IxlaBex.RegisterCancelItemAck packet = new IxlaBex.RegisterCancelItemAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_itemNo = packet.item_no;
		_bTrade = packet.position == 1 ? true : false;
	}
	public override bool Update()
	{
		// 이미 등록해제 한 경우이므로 클라의 정보를 갱신한다.
		if (_result != (int)IxlaBex.RegisterCancelItemAck.registerCancelItemResult.REGISTER_CANCEL_ITEM_RESULT_OK)
		{
			// On failure, the trade state is assumed stale, so the client shows a notice and asks
			// the server for the full item list again.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("TradeItem_UpdatedTradeInfo"), fcE_MESSAGEBOX_TYPE.OK);
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Item.Packet_GetItemListReq();
			// The selection is cleared so the panel does not keep pointing at an item whose trade
			// state may have changed.
			fcUIManager.m_HeroUI.p_scDragInventoryPanel.p_SelectItem = null;
			return false;
		}

		// 성공일 경우 위치 바꿔줌
		var item = fcSingleton<fcPlayerInfo>.Instance.FindHaveItem(_itemNo);
		if (item != null)
		{
			// A cancel updates only the trade flag; the remaining time set at registration is left
			// unchanged.
			item.m_bTraded = _bTrade;
		}
		fcUIManager.m_HeroUI.p_scDragInventoryPanel.UpdateItem(_itemNo);
		fcUIManager.m_HeroUI.p_scHeroInfo.ShowEqutpItemArrow(true);

		return false;
	}
}

//==============================
public class fcGM_Net_RegisterItemListAck : fcGameMessage
{
	int _iCount = 0;
	/// <summary>
	/// The array has a fixed size of RESULT_MAX_COUNT; only the first _iCount slots are filled per
	/// message, and the rest stay null on a fresh instance.
	/// </summary>
	fcUIM_TradeItemDataInfo[] _tradeDataList = new fcUIM_TradeItemDataInfo[(int)IxlaBex.RegisterItemListAck.RESULT_MAX_COUNT];

	//====================================
	public fcGM_Net_RegisterItemListAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RegisterItemListAck ", "None");
		IxlaBex.RegisterItemListAck packet = new IxlaBex.RegisterItemListAck();
		packet.ByteToPacket(pData);
		_iCount = packet.trade_count;
		for (int i = 0; i < _iCount; ++i)
		{
			// Each received trade gets a new info object, with the sender name converted from the
			// packet's raw name and the remaining time converted from remain_time.
			_tradeDataList[i] = new fcUIM_TradeItemDataInfo();
			_tradeDataList[i].m_iTradeNO = packet.trade_data[i].trade_no;
			_tradeDataList[i].m_strSenderName = fcNetManager.ConvertString(packet.trade_data[i].sender_name);
			_tradeDataList[i].m_iItemKey = packet.trade_data[i].item_key;
			_tradeDataList[i].m_iPrice = packet.trade_data[i].gold;
			_tradeDataList[i].m_dtRemainTime = fcGlobalObject.ConvertDateTime(packet.trade_data[i].remain_time);
		}

	}
	public override bool Update()
	{
		// 거래소 아이템을 갱신한다.
		fcUIManager.m_MailUI.AddTradeItem(_tradeDataList);

		// 최대 갯수(11)를 받으면 마무리 호출
		if (_iCount >= (int)IxlaBex.RegisterItemListAck.RESULT_MAX_COUNT)
		{
			// Called only when a full page arrives; a message with fewer entries does not call
			// FinishAddItem here.
			fcUIManager.m_MailUI.p_scDragGiftPanel.FinishAddItem(true);
		}

		return false;
	}
}

//==============================
public class fcGM_Net_AcceptBuyItemAck : fcGameMessage
{
	ulong _iTradeNO = 0;
	int _iResultGold = 0;
	int _result = 0;

	//====================================
	public fcGM_Net_AcceptBuyItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AcceptBuyItemAck ", "None");
		IxlaBex.AcceptBuyItemAck packet = new IxlaBex.AcceptBuyItemAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_iTradeNO = packet.trade_no;
		_iResultGold = (int)packet.result_gold;
	}
	public override bool Update()
	{
		// 실패시 메시지
		if (_result != (int)IxlaBex.AcceptBuyItemAck.acceptBuyItemResult.ACCEPT_BUY_ITEM_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			// On failure, the entry removed is the trade number MailUI recorded in m_ulTradeNO,
			// not the trade_no from this packet.
			fcUIManager.m_MailUI.DeleteItem(fcUIManager.m_MailUI.m_ulTradeNO);
			return false;
		}

		// 골드 차감
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _iResultGold;
		// The gold from the server is the total after the purchase and replaces the stored value.
		fcUIManager.m_InfoUI.SetGold(_iResultGold);

		// 거래소 리스트에서 삭제
		fcUIManager.m_MailUI.DeleteItem(_iTradeNO);

		return false;
	}
}

//==============================
public class fcGM_Net_RejectBuyItemAck : fcGameMessage
{
	ulong _iTradeNO = 0;
	int _result = 0;

	//====================================
	public fcGM_Net_RejectBuyItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_RejectBuyItemAck ", "None");
		IxlaBex.RejectBuyItemAck packet = new IxlaBex.RejectBuyItemAck();
		packet.ByteToPacket(pData);
		_result = packet.result;
		_iTradeNO = packet.trade_no;
	}

	public override bool Update()
	{
		// 실패시 메시지
		if (_result != (int)IxlaBex.RejectBuyItemAck.rejectBuyItemResult.REJECT_BUY_ITEM_RESULT_SUCCESS)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage"), fcE_MESSAGEBOX_TYPE.OK);
			// The trade entry is removed from the mail UI list only on success; a failure leaves
			// it in place.
			return false;
		}

		// 거래소 리스트에서 삭제
		fcUIManager.m_MailUI.DeleteItem(_iTradeNO);

		return false;
	}
}

//==============================
public class fcGM_Net_UnEquipItemAck : fcGameMessage
{
	ulong _hero_no = 0;
	int result_gold = 0;
	/// <summary>
	/// One byte used both as the fcE_ITEM_TYPE slot for SetItem and as the index into m_Item.
	/// </summary>
	byte _pos = 0;

	//====================================
	public fcGM_Net_UnEquipItemAck()
	{ }
	//====================================
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : UnEquipItemAck ", "None");
		IxlaBex.UnEquipItemAck packet = new IxlaBex.UnEquipItemAck();
		packet.ByteToPacket(pData);
		_hero_no = packet.hero_no;
		result_gold = packet.result_gold;
		_pos = packet.pos;
	}
	public override bool Update()
	{
		fcCharacterObject pCharacter = fcSingleton<fcPlayerInfo>.Instance.FindHaveHero(_hero_no);
		if (pCharacter != null)
		{
			// The slot is cleared twice: the key is set to 0 through SetItem, and the item object
			// reference is set to null.
			pCharacter.SetItem((fcE_ITEM_TYPE)_pos, 0);
			pCharacter.m_Item[_pos] = null;
		}

		if ( fcUIManager.m_HeroUI != null )
			fcUIManager.m_HeroUI.p_scHeroInfo.Refresh();

		// 골드 최신화
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = result_gold;
		// The gold update runs even when the hero is not found, and the server's value replaces
		// the stored total.
		fcUIManager.m_InfoUI.SetGold(result_gold);

		return false;
	}
}
