/*
 * Shows a yes/no box offering dark coins for carats, then runs the purchase request behind it.
 * Show fills in the next purchase's carat cost and the bought and limit counts. The OK button
 * hides the box and calls RequestBuyDarkCoin, which checks the purchase limit, the cost table and
 * the carat balance before opening a second OK/Cancel confirmation. Only when that confirmation
 * returns OK does ConfirmRequestBuyDarkCoin send the buy request. Every step reads the purchase
 * count from player info instead of keeping its own copy, so all of them price the same next
 * purchase.
 */
using UnityEngine;

public class fcUIM_DarkCoinBuy_MessageBox : MonoBehaviour
{
	/// <summary>
	/// Button child names; Awake registers these buttons and Event_Click compares the clicked name
	/// against them.
	/// </summary>
	string _strBtnCancel = "MsgBtnCancel";
	string _strBtnOK = "MsgBtnOK";
	
	GameObject _goParent;

	UILabel _scLabelCaratAmount;
	UILabel _scLabelMessage;
	
	void Awake()
	{	
		// Cached so that hiding the popup can hand it back to this parent.
		_goParent = gameObject.transform.parent.gameObject;
		
		GameObject goObj = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnCancel);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_No"));
		
		goObj = fcUIEventButtonClick.AddCompoent(gameObject, _strBtnOK);
		fcSingleton<fcUIManager>.Instance.SetUILabel(goObj, "Label", fcSingleton<fcGameText>.Instance.GetText("UI_Label_Message_Yes"));

		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "CaratAmount", ref _scLabelCaratAmount);
		fcSingleton<fcUIManager>.Instance.FindComponent<UILabel>(gameObject, "Text", ref _scLabelMessage);
		
		fcSingleton<fcUIManager>.Instance.SetUILabel(gameObject, "CaratDesc", fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_CaratDesc"));
	}

	public void Show(bool bShow)
	{
		// Hiding a box that is already inactive returns at once, so no popup call is made for it.
		if (!this.gameObject.activeInHierarchy && !bShow)
		{
			return;
		}

		// The parent is passed only when hiding; showing passes null.
		fcSingleton<fcUIManager>.Instance.ShowPopupUI(this.gameObject, bShow, true, (bShow == true) ? null : _goParent);
		
		if (bShow)
		{
			int iCarat = 0;
			// The cost is looked up for count + 1, the purchase about to be made: after 2
			// purchases the third purchase's price is shown. The return value is ignored here, so
			// a failed lookup leaves 0 on the label.
			fcSingleton<fcDataManager>.Instance.m_OtherData.GetDarkCoinBuyCaratCost(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount + 1, ref iCarat);
			
			_scLabelCaratAmount.text = fcGAME_TYPE.ConvertNumberToString(iCarat);
			
			string strText = fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Notice");
			strText = strText.Replace("{darkcoin}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinBuyQuantity));
			strText = strText.Replace("{count}", fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount.ToString());
			strText = strText.Replace("{maxcount}", fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinMaximumNumber.ToString());
			_scLabelMessage.text = strText;
		}
	}

	void Event_Click(string strName)
	{
		if (strName == _strBtnCancel)
		{
			Show(false);
		}
		else if (strName == _strBtnOK)
		{
			// The box is hidden first so that the error or confirmation boxes opened by
			// RequestBuyDarkCoin take its place.
			Show(false);
			RequestBuyDarkCoin();
		}
	}
	
	void RequestBuyDarkCoin()
	{
		// A bought count equal to or above the configured maximum stops the request before any
		// cost lookup.
		if (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount >= fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinMaximumNumber)
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Error4"), fcE_MESSAGEBOX_TYPE.OK);
			return;
		}

		int iCarat = 0;
		if (!fcSingleton<fcDataManager>.Instance.m_OtherData.GetDarkCoinBuyCaratCost(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount + 1, ref iCarat))
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Error5") + "Count(" + (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount+1).ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
			return;
		}
		
		// Too few carats ends the request here without this method opening any message.
		if (!fcPaymentConfirm.CheckCarat(iCarat))
		{
			return;
		}
		
		string strText = fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Confirm");
		strText = strText.Replace("{darkcoin}", fcGAME_TYPE.ConvertNumberToString(fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinBuyQuantity));
		strText = strText.Replace("{carat}", fcGAME_TYPE.ConvertNumberToString(iCarat));

		fcSingleton<fcUIManager>.Instance.ShowMessageBox(strText, fcE_MESSAGEBOX_TYPE.OKCANCEL, ConfirmRequestBuyDarkCoin);
	}
	
	void ConfirmRequestBuyDarkCoin(fcE_MESSAGEBOX_CONFIRM_TYPE type)
	{
		if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
		{
			int iCarat = 0;
			// The cost is read again when the player confirms, so the request carries the price
			// for the count at that moment.
			if (!fcSingleton<fcDataManager>.Instance.m_OtherData.GetDarkCoinBuyCaratCost(fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount + 1, ref iCarat))
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UIM_BuyDarkCoin_Error5") + "Count(" + (fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount+1).ToString() + ")", fcE_MESSAGEBOX_TYPE.OK);
				return;
			}
			
			// Sends the purchase number, coin quantity and carat cost; the count itself is not
			// changed here.
			fcSingleton<fcNetManager>.Instance.m_PacketHandler_Purchase.BuyDarkCoinReq(
				fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iBuyDarkCoinCount + 1,
				fcSingleton<fcDataManager>.Instance.m_OtherData.m_iDarkCoinBuyQuantity,
				iCarat);
		}
	}
}
