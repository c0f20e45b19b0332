/*
 * Sends purchase, store, nickname, coupon and currency requests and maps incoming purchase
 * acknowledgements to game message objects. FindPaketMessage follows the same pattern of one fresh
 * message per recognised type, with m_bCloseBox set for all but the store-item ack and the
 * discount notice. The store flow opens a Processing message box in Packet_PurchaseStoreItemReq,
 * and Packet_PurchaseStoreItemResultReq closes it only for a nonzero result. Nickname changes are
 * split across two calls that share _strNickName: Packet_ChangeNickNameReq validates and asks for
 * confirmation, and ConfirmNickName sends the request only on OK.
 */
using System;
using UnityEngine;
public class fcPacketHandler_Purchase : fcPacketHandler
{
	/// <summary>
	/// Holds the nickname between Packet_ChangeNickNameReq and its confirmation callback. A second
	/// change request before the first is confirmed overwrites it, and the callback then sends the
	/// newer name.
	/// </summary>
	private string _strNickName = string.Empty;
	public override fcGameMessage FindPaketMessage(IxlaBex.PacketType eType)
	{
		fcGameMessage fcGameMessage = null;
		bool flag = false;
		switch (eType)
		{
		case IxlaBex.PacketType.Packet_ChargeEnergyAck:
			fcGameMessage = new fcGM_Net_ChargeEnergyAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ChargeStaminaAck:
			fcGameMessage = new fcGM_Net_ChargeStaminaAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ExtendSpeed4XAck:
			fcGameMessage = new fcGM_Net_ExtendSpeed4XAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ExtendExtraExpAck:
			fcGameMessage = new fcGM_Net_ExtendExtraExpAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_PurchaseStoreItemAck:
			fcGameMessage = new fcGM_Net_PurchaseStoreItemAck();
			break;
		case IxlaBex.PacketType.Packet_PurchaseStoreItemResultAck:
			fcGameMessage = new fcGM_Net_PurchaseStoreItemResultAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ChangeNickNameAck:
			fcGameMessage = new fcGM_Net_ChangeNickNameAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ExchangeGoldCaratAck:
			fcGameMessage = new fcGM_Net_ExchangeGoldCaratAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_ApplyCouponAck:
			fcGameMessage = new fcGM_Net_ApplyCouponAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_NotifyProductDiscountAck:
			fcGameMessage = new fcGM_Net_NotifyProductDiscountAck();
			break;
		case IxlaBex.PacketType.Packet_PurchaseListAck:
			fcGameMessage = new fcGM_Net_PurchaseListAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_AnnuityInfoAck:
			fcGameMessage = new fcGM_Net_AnnuityInfoAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_BuyDarkCoinAck:
			fcGameMessage = new fcGM_Net_BuyDarkCoinAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_BuyMaterialAck:
			fcGameMessage = new fcGM_Net_BuyMaterialAck();
			flag = true;
			break;
		case IxlaBex.PacketType.Packet_BuyCollectionHeroAck:
			fcGameMessage = new fcGM_Net_BuyCollectionHeroAck();
			flag = true;
			break;
		}
		if (fcGameMessage != null)
		{
			fcGameMessage.m_bCloseBox = flag;
		}
		return fcGameMessage;
	}
	public void Packet_PurchaseShopItemReq(int iShopItemKey, int iCarat, int iHonor)
	{
		fcDebug.Log("_NET_SEND_ : Packet_PurchaseShopItemReq", "None");
		IxlaBex.PurchaseShopItemReq purchaseShopItemReq = new IxlaBex.PurchaseShopItemReq();
		purchaseShopItemReq.product_type = (ushort)iShopItemKey;
		purchaseShopItemReq.carat = iCarat;
		purchaseShopItemReq.honor = iHonor;
		// bonus_hero_count is read from the game event manager at send time and narrowed to a
		// byte.
		purchaseShopItemReq.bonus_hero_count = (byte)fcSingleton<fcGameEventManager>.Instance.m_iGameEventRareHeroOneMore;
		fcSingleton<fcNetManager>.Instance.Send(purchaseShopItemReq.PacketToByte(), true);
	}
	public void Packet_PurchaseStoreItemReq(fcDataInfoCaratShopItem itemData)
	{
		fcDebug.Log("_NET_SEND_ : Packet_PurchaseStoreItemReq", "None");
		// The box is shown before the request is sent and is not closed in this method.
		// Packet_PurchaseStoreItemResultReq closes it on a nonzero result.
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Processing"), fcE_MESSAGEBOX_TYPE.NONE, null, 0f, false, false);
		IxlaBex.PurchaseStoreItemReq purchaseStoreItemReq = new IxlaBex.PurchaseStoreItemReq();
		purchaseStoreItemReq.store_type = 1;
		// Data keys are shifted down by one: key 1 sends product 0 and key 5 sends 4. A key of 0
		// would wrap to 255 in an unchecked byte cast.
		purchaseStoreItemReq.product_type = (byte)(itemData.m_iKey - 1);
		fcSingleton<fcNetManager>.Instance.Send(purchaseStoreItemReq.PacketToByte(), false);
	}
	public void Packet_PurchaseStoreItemResultReq(ulong uiKey, byte usProductType, string strSignature, string strOrderId, int iResult)
	{
		fcDebug.Log("_NET_SEND_ : Packet_PurchaseStoreItemResultReq", "None");
		IxlaBex.PurchaseStoreItemResultReq purchaseStoreItemResultReq = new IxlaBex.PurchaseStoreItemResultReq();
		purchaseStoreItemResultReq.key = uiKey;
		purchaseStoreItemResultReq.product_type = usProductType;
		// Signature and order id are NUL-padded to fixed lengths of 10241 and 65 characters.
		// PadRight never shortens, so longer input keeps its full length, and a null string throws
		// here before sending.
		purchaseStoreItemResultReq.signature = strSignature.PadRight(10241, '\0').ToCharArray();
		purchaseStoreItemResultReq.result = (byte)iResult;
		purchaseStoreItemResultReq.order_id = strOrderId.PadRight(65, '\0').ToCharArray();
		purchaseStoreItemResultReq.store_type = 1;
		fcSingleton<fcNetManager>.Instance.Send(purchaseStoreItemResultReq.PacketToByte(), false);
		// Tests the stored byte rather than iResult, so an iResult of 256 narrows to 0 and leaves
		// the box open.
		if (purchaseStoreItemResultReq.result != 0)
		{
			fcSingleton<fcUIManager>.Instance.CloseMessageBox();
		}
	}
	public void Packet_ChangeNickNameReq(string strNickName)
	{
		// The validity check reads fcUIManager.m_InputUI.p_Input rather than the strNickName
		// argument. A failed check returns without showing any message box in this method.
		if (!fcSingleton<fcGameManager>.Instance.CheckNickName(fcUIManager.m_InputUI.p_Input))
		{
			return;
		}
		// Submitting the current nickname shows a duplicate-name error and stops before
		// _strNickName is changed.
		if (strNickName == fcSingleton<fcPlayerInfo>.Instance.m_strNickName)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ERROR_DUPLICATED_NICKNAME"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			return;
		}
		this._strNickName = strNickName;
		string text = fcSingleton<fcGameText>.Instance.GetText("CONFIRM_NICKNAME");
		// The {name} placeholder in the localized text is replaced with the pending name.
		text = text.Replace("{name}", this._strNickName);
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OKCANCEL, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(this.ConfirmNickName), 0f, false, false);
	}
	private void ConfirmNickName(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		// Cancel, or any other result, sends nothing and leaves _strNickName as it was.
		if (eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcDebug.Log("_NET_SEND_ : Packet_ChangeNickNameReq", "None");
			IxlaBex.ChangeNickNameReq changeNickNameReq = new IxlaBex.ChangeNickNameReq();
			// The name is padded to 13 characters and encoded with length 12, the same layout the
			// trade name uses.
			changeNickNameReq.name = this._strNickName.PadRight(13, '\0').ToCharArray();
			fcSingleton<fcNetManager>.Instance.EncodeString(ref changeNickNameReq.name, 12);
			fcSingleton<fcNetManager>.Instance.Send(changeNickNameReq.PacketToByte(), false);
		}
	}
	public void ApplyCouponReq(string strCouponNo)
	{
		IxlaBex.ApplyCouponReq applyCouponReq = new IxlaBex.ApplyCouponReq();
		// The coupon serial is NUL-padded to 17 characters and passed to EncodeString with 16, one
		// less than the padded length.
		applyCouponReq.serial_no = strCouponNo.PadRight(17, '\0').ToCharArray();
		fcSingleton<fcNetManager>.Instance.EncodeString(ref applyCouponReq.serial_no, 16);
		fcSingleton<fcNetManager>.Instance.Send(applyCouponReq.PacketToByte(), true);
	}
	public void PurchaseHistoryReq()
	{
		IxlaBex.PurchaseListReq purchaseListReq = new IxlaBex.PurchaseListReq();
		fcSingleton<fcNetManager>.Instance.Send(purchaseListReq.PacketToByte(), true);
	}
	public void BuyDarkCoinReq(int buyCount, int buyDarkCoin, int useCarat)
	{
		IxlaBex.BuyDarkCoinReq buyDarkCoinReq = new IxlaBex.BuyDarkCoinReq();
		// buyCount goes into the step field, cast to uint.
		buyDarkCoinReq.step = (uint)buyCount;
		buyDarkCoinReq.buy_dark_coin = buyDarkCoin;
		buyDarkCoinReq.use_carat = useCarat;
		fcSingleton<fcNetManager>.Instance.Send(buyDarkCoinReq.PacketToByte(), true);
	}
	public void BuyCollectionHero(int heroKey, int costType, int costValue)
	{
		IxlaBex.BuyCollectionHeroReq buyCollectionHeroReq = new IxlaBex.BuyCollectionHeroReq();
		// The hero key is narrowed to ushort, so keys above 65535 wrap.
		buyCollectionHeroReq.hero_key = (ushort)heroKey;
		buyCollectionHeroReq.cost_type = costType;
		buyCollectionHeroReq.cost_value = costValue;
		fcSingleton<fcNetManager>.Instance.Send(buyCollectionHeroReq.PacketToByte(), true);
	}
}
