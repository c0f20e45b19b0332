/*
 * Turns server acknowledgement packets for coupons, shop purchases, shop events, account creation,
 * login and player stats into client state and UI feedback. It also holds two messages built
 * locally: the invite prompt and the info bar refresh. Each packet class follows the same pattern:
 * SetData decodes the raw bytes with the matching packet type's ByteToPacket, then either keeps
 * what it needs in fields or writes straight into the fcPlayerInfo singleton. Update later acts on
 * that data by showing message boxes, refreshing UI panels or sending follow-up requests, so for
 * packet-built messages SetData has to run first. Every Update here returns false, and most
 * failure paths map a numeric result code to a localized text key shown in an OK message box.
 */
using System;
using System.Collections.Generic;
using IxlaBex;
using UnityEngine;

public class fcGM_Net_ApplyCouponAck : fcGameMessage
{
	/// <summary>
	/// Raw coupon result code from the server, cast to fcE_COUPON_RESULT only when Update branches
	/// on it.
	/// </summary>
	private int _iResult;
	public fcGM_Net_ApplyCouponAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		ApplyCouponAck ApplyCouponAck = new ApplyCouponAck();
		ApplyCouponAck.ByteToPacket(pData);
		this._iResult = ApplyCouponAck.result;
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ApplyCouponAck", "None");
		// Each known result picks its own text key; any code outside the listed cases falls to
		// default, which puts the number into the "{n}" slot of the generic error text.
		switch ((fcE_COUPON_RESULT)this._iResult)
		{
		case fcE_COUPON_RESULT.Success:
		{
			string text = fcSingleton<fcGameText>.Instance.GetText("SuccessedInputCoupon");
			// When m_bRecommendInputCoupon is set, the OK button is wired to the main UI's
			// InvitePlayerNextProcess so the invite flow can continue; otherwise the box has no
			// callback.
			if (!fcSingleton<fcPlayerInfo>.Instance.m_bRecommendInputCoupon)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, new Callback<fcE_MESSAGEBOX_CONFIRM_TYPE>(fcUIManager.m_MainUI.InvitePlayerNextProcess), 0f, false, false);
			}
			// Runs right after the box is shown, not on confirmation, so the shop UI and the gift
			// notify flag update whichever branch above was taken.
			fcUIManager.m_ShopUI.ReceiveCouponResult();
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Gift, true);
			break;
		}
		case fcE_COUPON_RESULT.NotExist:
		{
			string text2 = fcSingleton<fcGameText>.Instance.GetText("NotExistCoupon");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text2, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		}
		case fcE_COUPON_RESULT.Used:
		{
			string text3 = fcSingleton<fcGameText>.Instance.GetText("UsedCoupon");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text3, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		}
		case fcE_COUPON_RESULT.Five_InputError:
		{
			string text4 = fcSingleton<fcGameText>.Instance.GetText("FailedLimitInputCoupon");
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text4, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		}
		case fcE_COUPON_RESULT.CurrentSeasonUsed:
		{
			// The "{n}" placeholder is filled with the result code itself, the same value that
			// selected this case.
			string text5 = fcSingleton<fcGameText>.Instance.GetText("UsedCoupon2").Replace("{n}", this._iResult.ToString());
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text5, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		}
		default:
		{
			string text6 = fcSingleton<fcGameText>.Instance.GetText("ErrorCoupon");
			text6 = text6.Replace("{n}", this._iResult.ToString());
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text6, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		}
		}
		return false;
	}
}
public class fcGM_Net_NotifyProductDiscountAck : fcGameMessage
{
	public fcGM_Net_NotifyProductDiscountAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		NotifyProductDiscountAck NotifyProductDiscountAck = new NotifyProductDiscountAck();
		NotifyProductDiscountAck.ByteToPacket(pData);
		// The list reference from the packet replaces the player's discount list wholesale during
		// SetData; Update below only logs.
		fcSingleton<fcPlayerInfo>.Instance.m_DiscountSaleList = NotifyProductDiscountAck.product_discount;
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_NotifyProductDiscountAck", "None");
		return false;
	}
}
public class fcGM_Net_PurchaseListAck : fcGameMessage
{
	/// <summary>
	/// Fixed five-slot buffer: entry i of the packet goes to slot i, and slots the packet does not
	/// fill stay null.
	/// </summary>
	private fcHistoryInfo[] _historyInfo = new fcHistoryInfo[5];
	public fcGM_Net_PurchaseListAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		PurchaseListAck PurchaseListAck = new PurchaseListAck();
		PurchaseListAck.ByteToPacket(pData);
		for (int i = 0; i < PurchaseListAck.count; i++)
		{
			fcHistoryInfo fcHistoryInfo = new fcHistoryInfo();
			// The packet's date is widened to long and turned into a DateTime by
			// fcGlobalObject.ConvertDateTime; carat goes into the generic m_iParam field.
			fcHistoryInfo.m_dtTime = fcGlobalObject.ConvertDateTime((long)PurchaseListAck.purchaseInfo[i].date);
			fcHistoryInfo.m_iParam = PurchaseListAck.purchaseInfo[i].carat;
			this._historyInfo[i] = fcHistoryInfo;
		}
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PurchaseListAck", "None");
		// Walks all five slots and skips nulls, so a packet with count 2 adds only slots 0 and 1
		// before the single UpdateHistoryItem refresh.
		for (int i = 0; i < 5; i++)
		{
			if (this._historyInfo[i] != null)
			{
				fcUIManager.m_HistoryUI.AddHistoryInfo(this._historyInfo[i]);
			}
		}
		fcUIManager.m_HistoryUI.UpdateHistoryItem();
		return false;
	}
}
public class fcGM_Net_AnnuityInfoAck : fcGameMessage
{
	public fcGM_Net_AnnuityInfoAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		AnnuityInfoAck AnnuityInfoAck = new AnnuityInfoAck();
		AnnuityInfoAck.ByteToPacket(pData);
		// Only the remaining day count is kept; Update does nothing beyond logging.
		fcSingleton<fcPlayerInfo>.Instance.m_iPensionCaratPeriodDay = AnnuityInfoAck.remain_day;
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_AnnuityInfoAck", "None");
		return false;
	}
}
public class fcGM_Net_BuyDarkCoinAck : fcGameMessage
{
	private int _result;
	public fcGM_Net_BuyDarkCoinAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		BuyDarkCoinAck BuyDarkCoinAck = new BuyDarkCoinAck();
		BuyDarkCoinAck.ByteToPacket(pData);
		this._result = BuyDarkCoinAck.result;
		// On success (result 0) the new material amount, both carat balances, the buy count and
		// the reset timer are written into player data here in SetData, before Update runs; on
		// failure player data is left untouched.
		if (BuyDarkCoinAck.result == 0)
		{
			// material_no from the packet is used directly as the index into m_iMaterial.
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[(int)BuyDarkCoinAck.material_no] = BuyDarkCoinAck.material_value;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = BuyDarkCoinAck.result_carat_purchase;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = BuyDarkCoinAck.result_carat_reward;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount = BuyDarkCoinAck.result_buy_count;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_lResetBuyDarkCoinRemainTime = BuyDarkCoinAck.remain_time;
		}
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_BuyDarkCoinAck", "None");
		if (this._result != 0)
		{
			// Result 1 has a dedicated message; any other nonzero code builds a per-code key, e.g.
			// 5 gives "UIM_BuyDarkCoin_ServerError5".
			if (this._result == 1)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Error4"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			else
			{
				string text = fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_ServerError" + this._result.ToString());
				// When that per-code lookup yields an empty string, the fallback text is shown
				// with the code appended in parentheses, e.g. "(5)".
				if (text == string.Empty)
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Error3") + "(" + this._result.ToString() + ")", fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
				}
				else
				{
					fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
				}
			}
		}
		else
		{
			// Success path: refresh the carat display, then tell whichever dark dungeon or dark
			// raid panel the UI manager currently exposes, skipping any that is null, before
			// showing the success message.
			fcUIManager.m_InfoUI.SetCarat();
			fcUIM_DarkDungeon p_DarkDungeonPanel_IfInActive = fcSingleton<fcUIManager>.Instance.p_DarkDungeonPanel_IfInActive;
			if (null != p_DarkDungeonPanel_IfInActive)
			{
				p_DarkDungeonPanel_IfInActive.PacketHandle_BuyDarkCoinAck();
			}
			fcUIM_DarkRaid p_DarkRaidPanel_IfInActive = fcSingleton<fcUIManager>.Instance.p_DarkRaidPanel_IfInActive;
			if (null != p_DarkRaidPanel_IfInActive)
			{
				p_DarkRaidPanel_IfInActive.PacketHandle_BuyDarkCoinAck();
			}
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Success"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		return false;
	}
}
public class fcGM_Net_BuyMaterialAck : fcGameMessage
{
	/// <summary>
	/// Unlike the dark coin handler, every packet field is buffered here and player data is changed
	/// only in Update, and only on success.
	/// </summary>
	private int _result;
	private int _material_no;
	private int _material_value;
	private int _carat_purchase;
	private int _carat_reward;
	public fcGM_Net_BuyMaterialAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		BuyMaterialAck BuyMaterialAck = new BuyMaterialAck();
		BuyMaterialAck.ByteToPacket(pData);
		this._result = BuyMaterialAck.result;
		this._material_no = BuyMaterialAck.material_no;
		this._material_value = BuyMaterialAck.material_value;
		this._carat_purchase = BuyMaterialAck.carat_purchase;
		this._carat_reward = BuyMaterialAck.carat_reward;
	}
	public override bool Update()
	{
		if (this._result != 0)
		{
			// 100 and 101 have their own texts; any other nonzero code is put into the "{Value}"
			// slot of the generic failure text.
			if (this._result == 100)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuyTryAgain"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			else if (this._result == 101)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuyMaterialBuyCountMax"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			else
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy").Replace("{Value}", this._result.ToString()), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
		}
		else
		{
			// The gained amount must be taken before the store is overwritten: holding 10 with a
			// new total of 15 gives reward_value 5.
			int reward_value = this._material_value - fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[this._material_no];
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaterial[this._material_no] = this._material_value;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = this._carat_purchase;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this._carat_reward;
			fcUIManager.m_InfoUI.SetCarat();
			// Materials 1 to 4 get a plain success box, 5 to 7 get the reward effect with the
			// gained amount, and any other number updates the data with no feedback.
			switch ((fcE_AWAKENING_MATERAIL_TYPE)this._material_no)
			{
			case fcE_AWAKENING_MATERAIL_TYPE.Material1:
			case fcE_AWAKENING_MATERAIL_TYPE.Material2:
			case fcE_AWAKENING_MATERAIL_TYPE.Material3:
			case fcE_AWAKENING_MATERAIL_TYPE.Material4:
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuy"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
				break;
			case fcE_AWAKENING_MATERAIL_TYPE.Material5:
				fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Material5, reward_value, string.Empty, false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null);
				break;
			case fcE_AWAKENING_MATERAIL_TYPE.Material6:
				fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Material6, reward_value, string.Empty, false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null);
				break;
			case fcE_AWAKENING_MATERAIL_TYPE.Material7:
				fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Material7, reward_value, string.Empty, false, AddHeroAck.CreateHeroReason.CREATE_HERO_UNKNOWN, null);
				break;
			}
		}
		return false;
	}
}
public class fcGM_Net_BuyCollectionHeroAck : fcGameMessage
{
	private int _result;
	public fcGM_Net_BuyCollectionHeroAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		BuyCollectionHeroAck BuyCollectionHeroAck = new BuyCollectionHeroAck();
		BuyCollectionHeroAck.ByteToPacket(pData);
		this._result = BuyCollectionHeroAck.result;
	}
	public override bool Update()
	{
		// Only codes 100 to 103 show a message; zero and any other code return without UI
		// feedback.
		switch (this._result)
		{
		case 100:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Collection_BuyHeroError_InvalidHero"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		case 101:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Collection_BuyHeroError_NotCollected"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		case 102:
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Collection_BuyHeroError_NotFoundBuyInfo"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		case 103:
			// The "{num}" slot is filled with the result code, which here is always 103.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_Collection_BuyHeroError_NotEnoughPrice").Replace("{num}", this._result.ToString()), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			break;
		}
		return false;
	}
}
public class fcGM_Net_NotifyShopEventListAck : fcGameMessage
{
	/// <summary>
	/// Sequence marker of this chunk of a multi-packet list, kept so Update can tell whether the
	/// list is complete.
	/// </summary>
	private int _iSequence;
	public fcGM_Net_NotifyShopEventListAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : NotifyShopEventListAck ", "None");
		NotifyShopEventListAck NotifyShopEventListAck = new NotifyShopEventListAck();
		NotifyShopEventListAck.ByteToPacket(pData);
		this._iSequence = NotifyShopEventListAck.sequence;
		// Sequence 1 or 254 clears the stored events before adding this chunk's entries; other
		// values append to what earlier chunks stored.
		if (this._iSequence == 1 || this._iSequence == 254)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_dicShopEventInfo.Clear();
		}
		for (int i = 0; i < NotifyShopEventListAck.info_cnt; i++)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetShopEventInfo(NotifyShopEventListAck.info[i]);
		}
	}
	public override bool Update()
	{
		// Sequence 254 or 255 triggers the sort, so a packet tagged 254 both starts and finishes
		// the list, while 255 finishes one that began with 1.
		if (this._iSequence == 254 || this._iSequence == 255)
		{
			fcSingleton<fcPlayerInfo>.Instance.UpdateSortShopEventInfo();
		}
		return false;
	}
}
public class fcGM_Net_ShopEventHistoryAck : fcGameMessage
{
	private int _iSequence;
	public fcGM_Net_ShopEventHistoryAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ShopEventHistoryAck ", "None");
		ShopEventHistoryAck ShopEventHistoryAck = new ShopEventHistoryAck();
		ShopEventHistoryAck.ByteToPacket(pData);
		this._iSequence = ShopEventHistoryAck.sequence;
		// Same sequence rule as the shop event list: 1 or 254 clears the staging list before this
		// chunk is added.
		if (this._iSequence == 1 || this._iSequence == 254)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_lstShopEventHistoryDummy.Clear();
		}
		for (int i = 0; i < ShopEventHistoryAck.info_cnt; i++)
		{
			// Each entry is copied via DataCopy into the staging list and also applied to the
			// history store right away, so the store is usable before the last chunk arrives.
			ShopEventHistory shopEventHistory = new ShopEventHistory();
			shopEventHistory.DataCopy(ShopEventHistoryAck.info[i]);
			fcSingleton<fcPlayerInfo>.Instance.p_lstShopEventHistoryDummy.Add(shopEventHistory);
			fcSingleton<fcPlayerInfo>.Instance.SetShopEventHistory(ShopEventHistoryAck.info[i]);
		}
	}
	public override bool Update()
	{
		// On the final chunk (254 or 255) the history dictionary is emptied and rebuilt from the
		// staging list, which is then cleared; afterwards the dictionary holds only entries from
		// the current run of chunks.
		if (this._iSequence == 254 || this._iSequence == 255)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_dicShopEventHistory.Clear();
			using (List<ShopEventHistory>.Enumerator enumerator = fcSingleton<fcPlayerInfo>.Instance.p_lstShopEventHistoryDummy.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ShopEventHistory current = enumerator.Current;
					fcSingleton<fcPlayerInfo>.Instance.SetShopEventHistory(current);
				}
			}
			fcSingleton<fcPlayerInfo>.Instance.p_lstShopEventHistoryDummy.Clear();
		}
		return false;
	}
}
public class fcGM_Net_CreatePlayerAck : fcGameMessage
{
	private int _iResult;
	public fcGM_Net_CreatePlayerAck()
	{
	}
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_CreatePlayerAck ", "None");
		CreatePlayerAck CreatePlayerAck = new CreatePlayerAck();
		CreatePlayerAck.ByteToPacket(pData);
		this._iResult = CreatePlayerAck.result;
	}
	public override bool Update()
	{
		// The text stays empty on success, and that emptiness is what the length check below uses
		// to choose between the error box and moving on.
		string text = string.Empty;
		if (this._iResult != 0)
		{
			if (this._iResult == 2)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("ERROR_DUPLICATED_NICKNAME");
			}
			else if (this._iResult == 20)
			{
				text = fcSingleton<fcGameText>.Instance.GetText("WRONG_NICKNAME");
			}
			else
			{
				text = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
				// Unknown codes are tagged with a "3:" prefix in the "{Error}" slot, e.g. code 7
				// shows "3:7".
				text = text.Replace("{Error}", "3:" + this._iResult.ToString());
			}
		}
		if (text.Length > 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else
		{
			// Success: the login UI is hidden and the story UI's Intro starts.
			fcUIManager.m_LoginUI.Hide();
			fcUIManager.m_StroyUI.Intro();
		}
		return false;
	}
}
public class fcGM_InviationPlayer : fcGameMessage
{
	public fcGM_InviationPlayer()
	{
	}
	public override bool Update()
	{
		// Built locally with no SetData; m_iRecommendPerson equal to 2 chooses the comeback-player
		// prompt, any other value the invite prompt, with the same callbacks and nickname length
		// limit for both.
		if (2 == fcSingleton<fcPlayerInfo>.Instance.m_iRecommendPerson)
		{
			fcSingleton<fcUIManager>.Instance.ShowInputUI(fcSingleton<fcGameText>.Instance.GetText("RegistComebackPlayer"), new Callback<string>(this.InvitationPlayer), string.Empty, new Callback<string>(this.InvitationCancelPlayer), fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowInputUI(fcSingleton<fcGameText>.Instance.GetText("RegistInvitePlayer"), new Callback<string>(this.InvitationPlayer), string.Empty, new Callback<string>(this.InvitationCancelPlayer), fcSingleton<fcGameManager>.Instance.p_MaxNickNameSize);
		}
		return false;
	}
	private void InvitationPlayer(string strName)
	{
		// Confirm handler: an empty name and a one-character name each get their own message, and
		// only names of two or more characters are sent to the server.
		if (strName.Length <= 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else if (strName.Length < 2)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("INPUT_NICKNAME_LIMIT"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
		}
		else
		{
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.RecommendPlayerReq(strName);
		}
	}
	private void InvitationCancelPlayer(string strName)
	{
		// Cancel closes the input box and asks the server to activate the main scene.
		fcSingleton<fcUIManager>.Instance.CloseInputUI();
		fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.Packet_ActiveMainSceneReq();
	}
}
public class fcGM_UpdatePlayerInfo : fcGameMessage
{
	public fcGM_UpdatePlayerInfo()
	{
	}
	/// <summary>
	/// Built locally with no SetData; pushes level, nickname, exp, stamina, energy, gold, carat and
	/// honor from player info into the info UI, passing 0 as the second argument for stamina and
	/// energy.
	/// </summary>
	public override bool Update()
	{
		fcUIManager.m_InfoUI.SetLevelNickName(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iLevel, fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
		fcUIManager.m_InfoUI.SetExp(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iExp, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.p_iMaxExp);
		fcUIManager.m_InfoUI.SetStamina(fcSingleton<fcPlayerInfo>.Instance.m_iStamina, 0);
		fcUIManager.m_InfoUI.SetEnergy(fcSingleton<fcPlayerInfo>.Instance.m_iEnergy, 0);
		fcUIManager.m_InfoUI.SetGold(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold);
		fcUIManager.m_InfoUI.SetCarat();
		fcUIManager.m_InfoUI.SetHonor(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor);
		return false;
	}
}
public class fcGM_Net_PlayerBasicInfoAck : fcGameMessage
{
	private int _iResult;
	private int _iTutorialLevel;
	private int _iRequestFriendCount;
	private int _iNewGiftCount;
	private ulong _iReaderHero;
	private int _iRecommend;
	private int _iTotalInviteCount;
	private int _iNewMessage;
	private int _iNewTrade;
	private ulong _guildNo;
	private string _strNickName = string.Empty;
	private string _strTodayMessage = string.Empty;
	private fcE_PVP_GRADE _ePVPGrade = fcE_PVP_GRADE.None;
	public fcGM_Net_PlayerBasicInfoAck()
	{
	}
	/// <summary>
	/// Lets callers build the message without a packet, supplying only the result code, nickname
	/// and tutorial level.
	/// </summary>
	public fcGM_Net_PlayerBasicInfoAck(int iResult, string strNickName, int iTutorialLevel)
	{
		this._iResult = iResult;
		this._strNickName = strNickName;
		this._iTutorialLevel = iTutorialLevel;
	}
	public override void SetData(byte[] pData)
	{
		GetPlayerBasicInfoAck GetPlayerBasicInfoAck = new GetPlayerBasicInfoAck();
		GetPlayerBasicInfoAck.ByteToPacket(pData);
		this._iResult = GetPlayerBasicInfoAck.result;
		// The remaining fields are read only on success; on failure they keep their defaults,
		// which Update never uses because it returns early.
		if (this._iResult == 0)
		{
			this._strNickName = fcNetManager.ConvertString(GetPlayerBasicInfoAck.name);
			this._strTodayMessage = fcNetManager.ConvertString(GetPlayerBasicInfoAck.message);
			this._iTutorialLevel = GetPlayerBasicInfoAck.tutorial_step;
			this._iRequestFriendCount = GetPlayerBasicInfoAck.buddy_receive_count;
			this._iNewGiftCount = GetPlayerBasicInfoAck.present_count;
			this._iReaderHero = GetPlayerBasicInfoAck.representative_hero_no;
			this._iRecommend = GetPlayerBasicInfoAck.is_recommend_done;
			this._iTotalInviteCount = (int)GetPlayerBasicInfoAck.total_invite_count;
			this._iNewMessage = GetPlayerBasicInfoAck.new_message;
			this._iNewTrade = GetPlayerBasicInfoAck.new_exchange;
			this._ePVPGrade = (fcE_PVP_GRADE)GetPlayerBasicInfoAck.arena_grade;
			this._guildNo = (ulong)GetPlayerBasicInfoAck.guild_no;
			// Server time in epoch seconds plus 32400 seconds (nine hours) becomes a DateTime, and
			// the gap to DateTime.Now is stored as the client's time offset.
			DateTime dateTime = new DateTime(1970, 1, 1).AddSeconds((double)GetPlayerBasicInfoAck.event_date_time + 32400.0);
			fcSingleton<fcPlayerInfo>.Instance.m_dDifferentTime = DateTime.Now - dateTime;
		}
		// Reset after every packet, whether the result was success or failure.
		fcSingleton<fcKakaoManager>.Instance.p_bKakaoClick = false;
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PlayerBasicInfoAck - _iResult (" + this._iResult.ToString() + ")", "None");
		// Any failure first marks the login as not done and resets the connection info, then the
		// code picks the follow-up.
		if (this._iResult != 0)
		{
			fcUIManager.m_LoginUI.p_curLogin.SetLogin(false);
			fcSingleton<fcNetManager>.Instance.ResetConnectInfo(true);
			if (this._iResult == 1)
			{
				fcUIManager.m_LoginUI.HideServerList();
				fcSingleton<fcUIManager>.Instance.CloseMessageBox();
				// Result 1 hides the server list, closes open boxes, calls ChangeScene(0, 1) and
				// saves the server name; result 200 does the same with ChangeScene(0, 4) and then
				// shows the duplicate-account text.
				fcSingleton<fcUIManager>.Instance.ChangeScene(0, 1);
				fcSingleton<fcUserConfig>.Instance.SaveLastServerName(fcSingleton<fcPlayerInfo>.Instance.m_strServerName);
			}
			else if (this._iResult == 100)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Please_Other_Server"), fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			else if (this._iResult == 200)
			{
				fcUIManager.m_LoginUI.HideServerList();
				fcSingleton<fcUIManager>.Instance.CloseMessageBox();
				fcSingleton<fcUIManager>.Instance.ChangeScene(0, 4);
				fcSingleton<fcUserConfig>.Instance.SaveLastServerName(fcSingleton<fcPlayerInfo>.Instance.m_strServerName);
				string text = fcSingleton<fcGameText>.Instance.GetText("LOGIN_ACCOUNT_DUPLICATED_INFO");
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(text, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			else
			{
				// Unknown codes close the network connection and show the generic login error with
				// a "4:" prefix, e.g. "4:9".
				fcSingleton<fcNetManager>.Instance.Close();
				string text2 = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
				text2 = text2.Replace("{Error}", "4:" + this._iResult.ToString());
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(text2, fcE_MESSAGEBOX_TYPE.OK, null, 0f, false, false);
			}
			return false;
		}
		fcSingleton<fcPlayerInfo>.Instance.m_BattleClearInfo.m_bInitialized = false;
		// The owned-hero list is cleared unless scene index 4 is loaded; the item list below is
		// cleared in every case.
		if (Application.loadedLevel != 4)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_HavePlayerCharacterList.Clear();
		}
		fcSingleton<fcPlayerInfo>.Instance.m_HaveItemList.Clear();
		fcSingleton<fcPlayerInfo>.Instance.m_strNickName = this._strNickName;
		fcSingleton<fcPlayerInfo>.Instance.m_strTodayMessage = this._strTodayMessage;
		fcSingleton<fcPlayerInfo>.Instance.m_strOldTodayMessage = fcSingleton<fcPlayerInfo>.Instance.m_strTodayMessage;
		// Stored one higher than the server's tutorial step.
		fcSingleton<fcTutorialManager>.Instance.m_iCurrentLevel = this._iTutorialLevel + 1;
		// Notifies are cleared before being set again; a zero count passes fcE_NOTIFYUI.None
		// instead of the flag.
		fcSingleton<fcPlayerInfo>.Instance.ClearNotify();
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((this._iRequestFriendCount > 0) ? fcE_NOTIFYUI.Friend : fcE_NOTIFYUI.None, true);
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((this._iNewGiftCount > 0) ? fcE_NOTIFYUI.Gift : fcE_NOTIFYUI.None, true);
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((this._iNewMessage > 0) ? fcE_NOTIFYUI.Message : fcE_NOTIFYUI.None, true);
		fcSingleton<fcPlayerInfo>.Instance.SetNotify((this._iNewTrade > 0) ? fcE_NOTIFYUI.Trade : fcE_NOTIFYUI.None, true);
		fcSingleton<fcPlayerInfo>.Instance.m_iReaderHeroUID = this._iReaderHero;
		fcSingleton<fcPlayerInfo>.Instance.m_iRecommendPerson = this._iRecommend;
		// m_bRecommendPerson is true for every value except 1.
		fcSingleton<fcPlayerInfo>.Instance.m_bRecommendPerson = (this._iRecommend != 1);
		fcSingleton<fcPlayerInfo>.Instance.m_iKaKaoInviteCount = this._iTotalInviteCount;
		fcSingleton<fcPlayerInfo>.Instance.m_ePVPGrade = this._ePVPGrade;
		fcSingleton<fcGuildManager>.Instance._ulGuildNo = this._guildNo;
		fcSingleton<fcUserConfig>.Instance.SaveLastServerName(fcSingleton<fcPlayerInfo>.Instance.m_strServerName);
		// The nickname is also stored in the account config only when account login is checked.
		if (fcSingleton<fcUserConfig>.Instance.GetCheckedAccountLogin())
		{
			fcSingleton<fcUserConfig>.Instance.SetAccountNickName(fcSingleton<fcPlayerInfo>.Instance.m_strNickName);
		}
		fcSingleton<fcGameEventManager>.Instance.AllClear();
		fcSingleton<fcUserConfig>.Instance.SaveFacebookLogin(!fcSingleton<fcPlayerInfo>.Instance.m_bGlobalGuestLogin);
		return false;
	}
}
public class fcGM_Net_GetPlayerAdditoryInfoAck : fcGameMessage
{
	private fcPlayerBaseData _PlayerBaseData;
	private GetPlayerAdditoryInfoAck.MakeMoneyReason _eReason;
	public fcGM_Net_GetPlayerAdditoryInfoAck()
	{
	}
	/// <summary>
	/// Builds the message from base data already in hand and fills in max exp for its level.
	/// </summary>
	public fcGM_Net_GetPlayerAdditoryInfoAck(fcPlayerBaseData baseData)
	{
		this._PlayerBaseData = baseData;
		this._PlayerBaseData.m_iMaxExp = fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp(this._PlayerBaseData.m_iLevel);
	}
	/// <summary>
	/// Also recomputes max honor from the current hero master count, using the same formula as
	/// SetData.
	/// </summary>
	public fcGM_Net_GetPlayerAdditoryInfoAck(fcPlayerBaseData baseData, bool bBattleFinish)
	{
		this._PlayerBaseData = baseData;
		this._PlayerBaseData.m_iMaxExp = fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp(this._PlayerBaseData.m_iLevel);
		int heroMasterCount = fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount();
		this._PlayerBaseData.m_iMaxHonor = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iStartMaxHonor + heroMasterCount * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iIncMaxHonor;
	}
	public override void SetData(byte[] pData)
	{
		GetPlayerAdditoryInfoAck GetPlayerAdditoryInfoAck = new GetPlayerAdditoryInfoAck();
		GetPlayerAdditoryInfoAck.ByteToPacket(pData);
		// A fresh fcPlayerBaseData is filled from the packet and later swapped in whole by Update,
		// so fields the packet does not carry start at their defaults.
		this._PlayerBaseData = new fcPlayerBaseData();
		this._PlayerBaseData.m_iLevel = GetPlayerAdditoryInfoAck.level;
		this._PlayerBaseData.m_iExp = GetPlayerAdditoryInfoAck.exp;
		this._PlayerBaseData.m_iGold = GetPlayerAdditoryInfoAck.game_money;
		this._PlayerBaseData.m_iCarat_Reward = GetPlayerAdditoryInfoAck.cash_money_reward;
		this._PlayerBaseData.m_iCarat_Purchase = GetPlayerAdditoryInfoAck.cash_money_purchase;
		this._PlayerBaseData.m_iHonor = GetPlayerAdditoryInfoAck.honor;
		this._PlayerBaseData.m_iBuyDarkCoinCount = GetPlayerAdditoryInfoAck.buy_dark_coin_cnt;
		this._PlayerBaseData.m_lResetBuyDarkCoinRemainTime = GetPlayerAdditoryInfoAck.remain_dark_coin_buy_time;
		// The deck index goes straight into player info here, before Update runs.
		fcSingleton<fcPlayerInfo>.Instance.p_iDeckIndex = GetPlayerAdditoryInfoAck.deck_no;
		this._PlayerBaseData.m_iMaxExp = fcSingleton<fcDataManager>.Instance.GetPlayerMaxExp(this._PlayerBaseData.m_iLevel);
		int heroMasterCount = fcSingleton<fcPlayerInfo>.Instance.GetHeroMasterCount();
		// Max honor is the start value plus one increment per mastered hero: start 100, increment
		// 10 and 3 masters give 130.
		this._PlayerBaseData.m_iMaxHonor = fcSingleton<fcDataManager>.Instance.m_OtherData.m_iStartMaxHonor + heroMasterCount * fcSingleton<fcDataManager>.Instance.m_OtherData.m_iIncMaxHonor;
		// Copies seven material slots, indexes 0 to 6, from the packet.
		for (int i = 0; i < 7; i++)
		{
			this._PlayerBaseData.m_iMaterial[i] = GetPlayerAdditoryInfoAck.material[i];
		}
		this._eReason = (GetPlayerAdditoryInfoAck.MakeMoneyReason)GetPlayerAdditoryInfoAck.reason;
	}
	public override bool Update()
	{
		fcDebug.Log("_NET_RECV_ : GetPlayerStatAck", "None");
		// Replaces the player's base data object outright, then calls ComputeMaxStaminaAndEnergy
		// after the swap.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData = this._PlayerBaseData;
		fcSingleton<fcPlayerInfo>.Instance.ComputeMaxStaminaAndEnergy();
		// In scene index 2 an info bar refresh message is queued rather than refreshing the UI
		// directly.
		if (Application.loadedLevel == 2)
		{
			fcSingleton<fcGameMessageManager>.Instance.AddMessage(new fcGM_UpdatePlayerInfo(), false);
		}
		GetPlayerAdditoryInfoAck.MakeMoneyReason eReason = this._eReason;
		// Only the hero-master reason adds a battle notify; any other reason does nothing more.
		if (eReason == GetPlayerAdditoryInfoAck.MakeMoneyReason.MAKE_MONEY_MASTER_HERO)
		{
			fcUIManager.m_BattleNotify.AddBattleNotify(fcUIB_Battle_Notify.NotifyType.HeroMaster, 0);
		}
		return false;
	}
}
