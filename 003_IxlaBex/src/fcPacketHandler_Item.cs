/// <summary>
/// Builds outgoing item and trade requests and maps incoming item acknowledgement types to game
/// message objects. FindPaketMessage creates a fresh message per recognised type and sets
/// m_bCloseBox, which is true for every case except Packet_NotifyItemPieceInfoAck. Each request
/// method logs, fills one IxlaBex request, serializes it with PacketToByte and sends it through the
/// fcNetManager singleton, always with true as the second argument. Four of them copy a fixed
/// six-slot item list, and one pads the trade name and passes it through EncodeString first.
/// </summary>
public class fcPacketHandler_Item : fcPacketHandler
{
	/// <summary>
	/// Unknown types return null, and the flag is copied onto the message only when one was
	/// created.
	/// </summary>
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case IxlaBex.PacketType.Packet_GetItemListAck:
			fcGameMessage = new fcGM_Net_GetItemListAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_AddItemAck:
			fcGameMessage = new fcGM_Net_AddItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_EquipItemAck:
			fcGameMessage = new fcGM_Net_EquipItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_DeleteItemAck:
			fcGameMessage = new fcGM_Net_DeleteItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_SellItemAck:
			fcGameMessage = new fcGM_Net_SellItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_CombineItemAck:
			fcGameMessage = new fcGM_Net_CombineItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_NotifyItemPieceInfoAck:
			fcGameMessage = new fcGM_Net_NotifyItemPieceInfoAck();
			break;
		case IxlaBex.PacketType.Packet_ResponseCombineItemPieceAck:
			fcGameMessage = new fcGM_Net_ResponseCombineItemPieceAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_SwapItemSlotAck:
			fcGameMessage = new fcGM_Net_SwapItemSlotAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_RegisterSellItemAck:
			fcGameMessage = new fcGM_Net_RegisterSellItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_RegisterCancelItemAck:
			fcGameMessage = new fcGM_Net_RegisterCancelItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_RegisterItemListAck:
			fcGameMessage = new fcGM_Net_RegisterItemListAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_AcceptBuyItemAck:
			fcGameMessage = new fcGM_Net_AcceptBuyItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_RejectBuyItemAck:
			fcGameMessage = new fcGM_Net_RejectBuyItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_UnEquipItemAck:
			fcGameMessage = new fcGM_Net_UnEquipItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_PromotionItemAck:
			fcGameMessage = new fcGM_Net_PromotionItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_RandomPromotionItemAck:
			fcGameMessage = new fcGM_Net_RandomPromotionItemAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ChangeItemPieceAck:
			fcGameMessage = new fcGM_Net_ChangeItemPieceAck();
			flag = true;
			break;
		}
		if (fcGameMessage != null)
		{
			fcGameMessage.m_bCloseBox = flag;
		}
		return fcGameMessage;
	}
	public void Packet_GetItemListReq()
	{
		fcDebug.Log("_NET_SEND_ : Packet_GetItemListReq", "None");
		IxlaBex.GetItemListReq getItemListReq = new IxlaBex.GetItemListReq();
		fcSingleton<fcNetManager>.Instance.Send(getItemListReq.PacketToByte(), true);
	}
	public void Packet_EquipItemReq(ulong hero_id, ulong item_id, int pos)
	{
		fcDebug.Log("_NET_SEND_ : Packet_EquipItemReq", "None");
		IxlaBex.EquipItemReq equipItemReq = new IxlaBex.EquipItemReq();
		equipItemReq.hero_id = hero_id;
		equipItemReq.item_id = item_id;
		fcSingleton<fcNetManager>.Instance.Send(equipItemReq.PacketToByte(), true);
	}
	public void Packet_SellItemReq(ulong iID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_SellItemReq", "None");
		IxlaBex.SellItemReq sellItemReq = new IxlaBex.SellItemReq();
		sellItemReq.item_id = iID;
		fcSingleton<fcNetManager>.Instance.Send(sellItemReq.PacketToByte(), true);
	}
	public void Packet_CombineItemReq(ulong[] iIDList, int gold)
	{
		fcDebug.Log("_NET_SEND_ : Packet_CombineItemReq", "None");
		IxlaBex.CombineItemReq combineItemReq = new IxlaBex.CombineItemReq();
		combineItemReq.gold = gold;
		// Copies exactly six ids into the request's existing items array. iIDList must hold at
		// least six entries or IndexOutOfRangeException is thrown before sending, and entries past
		// the sixth are dropped. The promotion, random promotion and piece-change requests use the
		// same loop.
		for (int i = 0; i < 6; i++)
		{
			combineItemReq.items[i] = iIDList[i];
		}
		fcSingleton<fcNetManager>.Instance.Send(combineItemReq.PacketToByte(), true);
	}
	public void Packet_RequestCombineItemPieceReq(fcE_ITEM_PIECE_TYPE eType)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RequestCombineItemPieceReq", "None");
		IxlaBex.RequestCombineItemPieceReq requestCombineItemPieceReq = new IxlaBex.RequestCombineItemPieceReq();
		// The piece type enum is sent as its int value.
		requestCombineItemPieceReq.item_piece_type = (int)eType;
		fcSingleton<fcNetManager>.Instance.Send(requestCombineItemPieceReq.PacketToByte(), true);
	}
	public void Packet_SwapItemSlotReq(ulong uID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_SwapItemSlotReq", "None");
		IxlaBex.SwapItemSlotReq swapItemSlotReq = new IxlaBex.SwapItemSlotReq();
		// The swap is keyed by the id passed in, which goes into hero_no rather than an item
		// field.
		swapItemSlotReq.hero_no = uID;
		fcSingleton<fcNetManager>.Instance.Send(swapItemSlotReq.PacketToByte(), true);
	}
	public void Packet_RegisterSellItemReq(ulong uItemNO, string strTradeID, int iPrice)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RegisterSellItemReq", "None");
		IxlaBex.RegisterSellItemReq registerSellItemReq = new IxlaBex.RegisterSellItemReq();
		registerSellItemReq.item_no = uItemNO;
		// PadRight fills the trade name with NUL characters up to 13, so "abc" becomes a
		// 13-character array of a, b, c and ten NULs. PadRight never shortens, so a name longer
		// than 13 characters yields a longer array.
		registerSellItemReq.name = strTradeID.PadRight(13, '\0').ToCharArray();
		// The array is passed by ref with 12, one less than the padded length of 13.
		fcSingleton<fcNetManager>.Instance.EncodeString(ref registerSellItemReq.name, 12);
		// The price is cast to uint, so -1 would go out as 4294967295.
		registerSellItemReq.gold = (uint)iPrice;
		fcSingleton<fcNetManager>.Instance.Send(registerSellItemReq.PacketToByte(), true);
	}
	public void Packet_RegisterCancelItemReq(ulong uID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RegisterCancelItemReq", "None");
		IxlaBex.RegisterCancelItemReq registerCancelItemReq = new IxlaBex.RegisterCancelItemReq();
		registerCancelItemReq.item_no = uID;
		fcSingleton<fcNetManager>.Instance.Send(registerCancelItemReq.PacketToByte(), true);
	}
	public void Packet_RegisterItemListReq(ulong uID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RegisterItemListReq", "None");
		IxlaBex.RegisterItemListReq registerItemListReq = new IxlaBex.RegisterItemListReq();
		// The caller's id is sent as last_trade_no.
		registerItemListReq.last_trade_no = uID;
		fcSingleton<fcNetManager>.Instance.Send(registerItemListReq.PacketToByte(), true);
	}
	public void Packet_AcceptBuyItemReq(ulong uID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_AcceptBuyItemReq", "None");
		IxlaBex.AcceptBuyItemReq acceptBuyItemReq = new IxlaBex.AcceptBuyItemReq();
		// Accept and Reject both take a trade number, not an item number.
		acceptBuyItemReq.trade_no = uID;
		fcSingleton<fcNetManager>.Instance.Send(acceptBuyItemReq.PacketToByte(), true);
	}
	public void Packet_RejectBuyItemReq(ulong uID)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RejectBuyItemReq", "None");
		IxlaBex.RejectBuyItemReq rejectBuyItemReq = new IxlaBex.RejectBuyItemReq();
		rejectBuyItemReq.trade_no = uID;
		fcSingleton<fcNetManager>.Instance.Send(rejectBuyItemReq.PacketToByte(), true);
	}
	public void Packet_UnEquipItemReq(ulong HeroID, byte Pos)
	{
		fcDebug.Log("_NET_SEND_ : Packet_UnEquipItemReq", "None");
		IxlaBex.UnEquipItemReq unEquipItemReq = new IxlaBex.UnEquipItemReq();
		unEquipItemReq.hero_no = HeroID;
		// pos is already a byte and is sent as given.
		unEquipItemReq.pos = Pos;
		fcSingleton<fcNetManager>.Instance.Send(unEquipItemReq.PacketToByte(), true);
	}
	public void Packet_PromotionItemReq(ulong[] iIDList, int gold)
	{
		fcDebug.Log("_NET_SEND_ : Packet_PromotionItemReq", "None");
		IxlaBex.PromotionItemReq promotionItemReq = new IxlaBex.PromotionItemReq();
		promotionItemReq.gold = gold;
		for (int i = 0; i < 6; i++)
		{
			promotionItemReq.items[i] = iIDList[i];
		}
		fcSingleton<fcNetManager>.Instance.Send(promotionItemReq.PacketToByte(), true);
	}
	public void Packet_RandomPromotionItemReq(ulong[] iIDList, int gold)
	{
		fcDebug.Log("_NET_SEND_ : Packet_RandomPromotionItemReq", "None");
		IxlaBex.RandomPromotionItemReq randomPromotionItemReq = new IxlaBex.RandomPromotionItemReq();
		randomPromotionItemReq.gold = gold;
		for (int i = 0; i < 6; i++)
		{
			randomPromotionItemReq.items[i] = iIDList[i];
		}
		fcSingleton<fcNetManager>.Instance.Send(randomPromotionItemReq.PacketToByte(), true);
	}
	public void Packet_ChangeItemPieceReq(ulong[] iIDList, int gold)
	{
		fcDebug.Log("_NET_SEND_ : Packet_ChangeItemPieceReq", "None");
		IxlaBex.ChangeItemPieceReq changeItemPieceReq = new IxlaBex.ChangeItemPieceReq();
		// Unlike the other three six-item requests, gold is cast to uint here, so a negative
		// amount such as -1 goes out as 4294967295.
		changeItemPieceReq.gold = (uint)gold;
		for (int i = 0; i < 6; i++)
		{
			changeItemPieceReq.items[i] = iIDList[i];
		}
		fcSingleton<fcNetManager>.Instance.Send(changeItemPieceReq.PacketToByte(), true);
	}
}
