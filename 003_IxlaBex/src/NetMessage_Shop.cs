/*
 * Applies the server's replies to shop actions: energy and stamina charges, boost extensions,
 * real-money purchases, nickname changes and gold exchange. SetData parses the packet into fields,
 * and Update applies them later. A nonzero result shows an error text and returns before any
 * player field is touched. On success, currency and resource totals from the server overwrite the
 * stored values, the info UI is refreshed, and a success box is shown. A real-money purchase takes
 * two replies: PurchaseStoreItemAck hands the product to the billing manager, and
 * PurchaseStoreItemResultAck applies the outcome and consumes the product. Every Update returns
 * false.
 */
using UnityEngine;
using IxlaBex;

//에너지 충전
public class fcGM_Net_ChargeEnergyAck : fcGameMessage
{
	private int _iResult;
	private int _iEnergy;
	/// <summary>
	/// Seconds until the next energy update, passed to SetUpdateEnergy.
	/// </summary>
	private int _iEngeryTime;
	/// <summary>
	/// Carats arrive as separate reward and purchase totals. Both are assigned as new values, and
	/// then SetCarat refreshes the display without arguments.
	/// </summary>
	private int _iCarat_Reward;
	private int _iCarat_Purchase;
	private int _iResult_Honor;

	public fcGM_Net_ChargeEnergyAck()
	{
	}

	public override void SetData(byte [] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChargeEnergyAck ", "None");
		
		IxlaBex.ChargeEnergyAck packet = new IxlaBex.ChargeEnergyAck();
		packet.ByteToPacket(pData);

		_iResult = packet.result;
		_iEnergy = packet.energy;
		_iEngeryTime = packet.next_energy_update_second;
		_iCarat_Reward = packet.carat_reward;
		_iCarat_Purchase = packet.carat_purchase;
		_iResult_Honor = packet.result_honor;
	}

	public override bool Update()
	{
		if(_iResult != 0)
		{
			string strText;
			// Code 100 selects the energy-at-maximum text; any other nonzero code uses the generic
			// failure text.
			if (_iResult == 100)
				strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuyEnergyMax");
			else
				strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy");

			// The code is substituted into {Value} in whichever text was chosen. A text without
			// that placeholder is left unchanged.
			strText = strText.Replace("{Value}",_iResult.ToString());
			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		// Energy, timer, carats and honor are all overwritten with the server's values, and then
		// the info UI is refreshed from those same values.
		fcSingleton<fcPlayerInfo>.Instance.m_iEnergy = _iEnergy;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateEnergy(_iEngeryTime);
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iCarat_Reward;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iCarat_Purchase;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor = _iResult_Honor;
		
		fcUIManager.m_InfoUI.SetEnergy(_iEnergy);
		fcUIManager.m_InfoUI.SetCarat();
		// The honor display uses the max honor already in base data; this reply does not change
		// it.
		fcUIManager.m_InfoUI.SetHonor(_iResult_Honor, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor);
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuy"), fcE_MESSAGEBOX_TYPE.OK);
		return false;
	}
}

//스테미나 충전
public class fcGM_Net_ChargeStaminaAck : fcGameMessage
{
	private int _iResult;
	private int _iStamina;
	private int _iStaminaTime;
	private int _iResultCarat_Reward;
	private int _iResultCarat_Purchase;
	private int _iResult_Honor;

	public fcGM_Net_ChargeStaminaAck()
	{
	}
	
	public override void SetData(byte [] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChargeStaminaAck ", "None");
		
		IxlaBex.ChargeStaminaAck packet = new IxlaBex.ChargeStaminaAck();
		packet.ByteToPacket(pData);
	
		_iResult = packet.result;
		_iStamina = packet.stamina;
		_iStaminaTime = packet.next_stamina_update_second;
		_iResultCarat_Reward = packet.carat_reward;
		_iResultCarat_Purchase = packet.carat_purchase;
		_iResult_Honor = packet.result_honor;
	}
	
	public override bool Update()
	{
		if(_iResult != 0)
		{
			string strText;
			// As in the energy handler, 100 picks the stamina-at-maximum text.
			if (_iResult == 100)
				strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuyStaminaMax");
			else
				strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy");
			
			strText = strText.Replace("{Value}", _iResult.ToString());
			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		fcSingleton<fcPlayerInfo>.Instance.m_iStamina = _iStamina;
		fcSingleton<fcPlayerInfo>.Instance.SetUpdateStaminaTime(_iStaminaTime);
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iResultCarat_Purchase;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iHonor = _iResult_Honor;
		// Only the stamina handler clears this request flag on success; the energy handler leaves
		// it as it is.
		fcSingleton<fcPlayerInfo>.Instance.m_isRequestUpdateEnergyStamina = false;
		
		
		fcUIManager.m_InfoUI.SetStamina(_iStamina);
		fcUIManager.m_InfoUI.SetCarat();
		fcUIManager.m_InfoUI.SetHonor(_iResult_Honor, fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iMaxHonor);
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuy"), fcE_MESSAGEBOX_TYPE.OK);
		return false;
	}
}

//열대사막 태양빛 연장(4배속)
public class fcGM_Net_ExtendSpeed4XAck : fcGameMessage
{
	private int _iResult;
	private ulong _expire_time;
	private int _iResultCarat_Reward;
	private int _iResultCarat_Purchase;
	
	public fcGM_Net_ExtendSpeed4XAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ExtendSpeed4XAck ", "None");
		
		IxlaBex.ExtendSpeed4XAck packet = new IxlaBex.ExtendSpeed4XAck();
		packet.ByteToPacket(pData);
		
		_iResult = packet.result;
		_expire_time = packet.expire_time;
		_iResultCarat_Reward = packet.carat_reward;
		_iResultCarat_Purchase = packet.carat_purchase;
	}
	
	public override bool Update()
	{
		if(_iResult != 0)
		{
			string strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy");
			strText = strText.Replace("{Value}", _iResult.ToString());			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		// The expiry time is narrowed from ulong to the int field.
		fcSingleton<fcPlayerInfo>.Instance.m_iRemainSpeed4X = (int)_expire_time;

		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iResultCarat_Purchase;
		
		// Only the carat display is refreshed here; no speed display is updated.
		fcUIManager.m_InfoUI.SetCarat();
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuy"), fcE_MESSAGEBOX_TYPE.OK);
		return false;
	}
}

//경험치/친밀도 55% 연장
public class fcGM_Net_ExtendExtraExpAck : fcGameMessage
{
	private int _iResult;
	/// <summary>
	/// Selects which extra-exp timer receives the expiry time.
	/// </summary>
	private int _iType;
	private ulong _expire_time;
	private int _iResultCarat_Reward;
	private int _iResultCarat_Purchase;
	
	public fcGM_Net_ExtendExtraExpAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ExtendExtraExpAck ", "None");
		
		IxlaBex.ExtendExtraExpAck packet = new IxlaBex.ExtendExtraExpAck();
		packet.ByteToPacket(pData);
		
		_iResult = packet.result;
		_iType = packet.exp_type;
		_expire_time = packet.expire_time;
		_iResultCarat_Reward = packet.carat_reward;
		_iResultCarat_Purchase = packet.carat_purchase;
	}
	
	public override bool Update()
	{
		if(_iResult != 0)
		{
			string strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy");
			strText = strText.Replace("{Value}", _iResult.ToString());			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}
		
		// Types 0 to 3 each set one timer field. Any other type sets none, yet carats are still
		// updated and success is still shown.
		if(_iType == 0)
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp = (int)_expire_time;
		else if(_iType == 1)
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp100 = (int)_expire_time;
		else if(_iType == 2)
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp200 = (int)_expire_time;
		else if(_iType == 3)
			fcSingleton<fcPlayerInfo>.Instance.m_iRemainExtraExp400 = (int)_expire_time;

		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iResultCarat_Purchase;
		
		fcUIManager.m_InfoUI.SetCarat();
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuy"), fcE_MESSAGEBOX_TYPE.OK);
		return false;
	}
}

//실매입 구매
public class fcGM_Net_PurchaseStoreItemAck : fcGameMessage
{
	private ulong _iKey;
	private byte _iProductType;
	private string _strPayload = string.Empty;
	private string _strProductID = string.Empty;

	public fcGM_Net_PurchaseStoreItemAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PurchaseStoreItemAck ", "None");
		
		IxlaBex.PurchaseStoreItemAck packet = new IxlaBex.PurchaseStoreItemAck();
		packet.ByteToPacket(pData);
		
		_iKey = packet.key;
		_iProductType = packet.product_type;

		// The payload is the decimal text of the key, so key 12345 becomes "12345".
		_strPayload = packet.key.ToString();
		// The product name arrives in packet form and is turned into a string by
		// fcNetManager.ConvertString.
		_strProductID = fcNetManager.ConvertString(packet.product_name);
	}
	
	public override bool Update()
	{
		// No player state changes here. Key, product type, payload and product id are passed to
		// RequestBuyItem on the in-app billing manager.
		fcSingleton<fcInAppBillingManager>.Instance.RequestBuyItem(_iKey, _iProductType, _strPayload, _strProductID);
		return false;
	}
}

//실매입 결과
public class fcGM_Net_PurchaseStoreItemResultAck : fcGameMessage
{
	private int _iResult;
	private int _iProductType;
	private int _iProductBuyCnt;
	private long _lBonusHeroShopRemainTime;
	private bool _bBonusHeroShopBuy;
	private int _iPackageShopBuyStep;

	public fcGM_Net_PurchaseStoreItemResultAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_PurchaseStoreItemResultAck ", "None");
		
		IxlaBex.PurchaseStoreItemResultAck packet = new IxlaBex.PurchaseStoreItemResultAck();
		packet.ByteToPacket(pData);
		
		_iResult = packet.result;
		_iProductType = packet.product_type;
		_iProductBuyCnt = packet.product_buy_cnt;
		_lBonusHeroShopRemainTime = packet.bonus_hero_shop_remain_time;
		// Any nonzero flag byte counts as bought.
		_bBonusHeroShopBuy = packet.is_bonus_hero_shop_buy == 0 ? false : true;
		_iPackageShopBuyStep = (int)packet.package_buy_step;
	}
	
	public override bool Update()
	{
		// Any message box that is already open is closed before the result is shown.
		fcSingleton<fcUIManager>.Instance.CloseMessageBox();

		if(_iResult == 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuyCarat"), fcE_MESSAGEBOX_TYPE.OK);

			// On success, the gift notification is set and the main UI's notify display is
			// refreshed. The purchase log, bonus hero shop time and buy flag, and package buy step
			// are then taken from the reply.
			fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Gift, true);
			fcUIManager.m_MainUI.NotifyUI();

			fcSingleton<fcPlayerInfo>.Instance.SetPurchaseLog(_iProductType, _iProductBuyCnt);

			// 보너스 영웅상점
			fcSingleton<fcPlayerInfo>.Instance.m_dtBonusHeroShopRemainTime = fcGlobalObject.ConvertDateTime((long)_lBonusHeroShopRemainTime);
			fcSingleton<fcPlayerInfo>.Instance.m_bBonusHeroShopBuy = _bBonusHeroShopBuy;
			
			// 패키지샵 단계
			fcSingleton<fcPlayerInfo>.Instance.m_iPackageBuyStep = _iPackageShopBuyStep;

			// loading
			string strPrice = fcSingleton<fcInAppBillingManager>.Instance.GetPrice(_iProductType);
			fcSingleton<fcInAppBillingManager>.Instance.p_fLimitTime = 10f;
		}
		else if(_iResult == 21)
		{
			//- ERR_21: 구입이력이 없어요... 해당 프로젝트에서는 필요없는 에러 값이지만 테스트를... 잘못해서 컴매입 같은 걸로 넘어오는 경우...
			fcDebug.Log("Purchase not info", "None");
		}
		else if(_iResult == 22)
		{
			//- ERR_22: 이미 구매했어요... (특정 아이템을 여러번 구매하려는 경우)
			fcDebug.Log("Purchase aleady", "None");
		}
		else if(_iResult == 23)
		{
			//- ERR_23: DB 처리 오류...
			fcDebug.Log("Purchase DB Error", "None");
		}
		else
		{
			// Codes 21, 22 and 23 only log. Any other nonzero code shows the cash failure text
			// with the code appended.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_FailedCash") + string.Format("({0})", _iResult), fcE_MESSAGEBOX_TYPE.OK);
		}

		// Consume runs after every branch: success, a logged-only code, or a shown error.
		fcSingleton<fcInAppBillingManager>.Instance.Consume(_iProductType);
		return false;
	}
}

//닉네임 변경
public class fcGM_Net_ChangeNickNameAck : fcGameMessage
{
	private int _iResult;
	private int _iResultCarat_Reward;
	private int _iResultCarat_Purchase;
	
	public fcGM_Net_ChangeNickNameAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ChangeNickNameAck ", "None");
		
		IxlaBex.ChangeNickNameAck packet = new IxlaBex.ChangeNickNameAck();
		packet.ByteToPacket(pData);
		
		_iResult = packet.result;
		_iResultCarat_Reward = packet.result_carat_reward;
		_iResultCarat_Purchase = packet.result_carat_purchase;
	}
	
	public override bool Update()
	{
		// Stays empty for result 0, which is what selects the success branch below.
		string strText = string.Empty;

		if(_iResult != 0)
		{
			switch(_iResult)
			{
				// Code 1 maps to the duplicate-nickname text and 20 to the invalid-nickname text.
				// Any other code gets the unknown-error text with {Error} replaced by the code.
				case 1:		strText = fcSingleton<fcGameText>.Instance.GetText("ERROR_DUPLICATED_NICKNAME");break;
				case 20: 	strText = fcSingleton<fcGameText>.Instance.GetText("WRONG_NICKNAME");break;
				default:												
																		strText = fcSingleton<fcGameText>.Instance.GetText("LOGIN_UNKNOWN_ERROR");
																		strText = strText.Replace("{Error}", _iResult.ToString());
																		break;
			}
		}

		if(strText.Length > 0)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
		}
		else
		{
			// Both carat totals are overwritten with the server's values before the input UI is
			// closed.
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward;
			fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iResultCarat_Purchase;
			fcUIManager.m_InfoUI.SetCarat();
		
			//UI닫기
			fcSingleton<fcUIManager>.Instance.CloseInputUI();
			
			// _ChangeOK is passed as the box's callback, so the follow-up runs only after the
			// player answers.
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("CHANGE_NICKNAME"), fcE_MESSAGEBOX_TYPE.OK, _ChangeOK);
		}

		return false;
	}

	/// <summary>
	/// On an OK answer, sets p_bLoginComplete and p_bLoginGetInfo on the manager singleton, calls
	/// Logout(false), and then hides the option UI. Any other answer does nothing.
	/// </summary>
	private void _ChangeOK(fcE_MESSAGEBOX_CONFIRM_TYPE eType)
	{
		if(eType == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			fcSingleton<fcKakaoManager>.Instance.p_bLoginComplete = true;
			fcSingleton<fcKakaoManager>.Instance.p_bLoginGetInfo = true;
			
			fcSingleton<fcGameManager>.Instance.Logout(false);
			
			fcSingleton<fcUIManager>.Instance.p_scOptionUI.SetShow(false);	
		}
	}
}

//금 교환상점 결과.
public class fcGM_Net_ExchangeGoldCaratAck : fcGameMessage
{
	private int _iResult;
	private int _iGold;
	private int _iResultCarat_Reward;
	private int _iResultCarat_Purchase;
	
	public fcGM_Net_ExchangeGoldCaratAck()
	{
	}
	
	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ExchangeGoldCaratAck ", "None");
		
		IxlaBex.ExchangeGoldCaratAck packet = new IxlaBex.ExchangeGoldCaratAck();
		packet.ByteToPacket(pData);
		
		_iResult = packet.result;
		_iGold = (int)packet.result_gold;
		_iResultCarat_Reward = packet.result_carat_reward;
		_iResultCarat_Purchase = packet.result_carat_purchase;
	}
	
	public override bool Update()
	{
		if(_iResult != 0)
		{
			string strText = fcSingleton<fcGameText>.Instance.GetText("Shop_FailedBuy");
			strText = strText.Replace("{Value}", _iResult.ToString());			
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OK);
			return false;
		}

		// Gold and both carat totals are overwritten with the server's results before the info UI
		// is refreshed.
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iGold = _iGold;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = _iResultCarat_Reward;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = _iResultCarat_Purchase;
		
		fcUIManager.m_InfoUI.SetGold(_iGold);
		fcUIManager.m_InfoUI.SetCarat();
		
		fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("Shop_SucceedBuy"), fcE_MESSAGEBOX_TYPE.OK);
		return false;
	}
}
