/*
 * Handles the reply to resetting a legend hero random shop. SetData stores the result, the product
 * type, the new shop info and both carat balances. In Update a nonzero result shows an error box
 * and stops. A success updates the carat balances and the info bar, replaces the stored shop info
 * for the product and refreshes the shop list if it is shown.
 */
using UnityEngine;

public class fcGM_Net_ResetLegendHeroRandomShopAck : fcGameMessage
{
	private byte								_result;
	private int									_productKey;
	private int									_caratPurchase;
	private int									_caratReward;
	private IxlaBex.LegendRandomShopInfo			_randomShopInfo = new IxlaBex.LegendRandomShopInfo();


	public fcGM_Net_ResetLegendHeroRandomShopAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetPlayerHeroRandomShopAck");

		IxlaBex.ResetLegendHeroRandomShopAck		kAck = new IxlaBex.ResetLegendHeroRandomShopAck();

		kAck.ByteToPacket(pData);
		// The packet's product_type is kept as the product key. It is used for storage, for the UI
		// refresh and for the re-request on code 100.
		this._productKey = kAck.product_type;
		this._result = kAck.result;
		this._randomShopInfo.DataCopy(kAck.player_random_shop_info);
		this._caratPurchase = kAck.carat_purchase;
		this._caratReward = kAck.carat_reward;
	}

	public override bool Update()
	{
		if (this._result != 0)
		{
			// Code 100 shows the time-over text and requests fresh shop info for the product. Code
			// 101 shows the reset buy-count-max text and 102 the not-enough-carat text. Any other
			// code shows the generic failure text followed by the code in brackets.
			switch (this._result)
			{
				case 100:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomError_ItemTimeOver"), fcE_MESSAGEBOX_TYPE.OK);
						fcSingleton<fcNetManager>.Instance.m_PacketHandler_System.GetLegendHeroRandomShopReq(this._productKey);
					}
					break;
				case 101:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("ResetLegendHeroRandomError_BuyCountMax"), fcE_MESSAGEBOX_TYPE.OK);
					}
					break;
				case 102:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomError_NotEnoughCarat"), fcE_MESSAGEBOX_TYPE.OK);
					}
					break;

				default:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + "(" + this._result + ")", fcE_MESSAGEBOX_TYPE.OK);
					}
					break;
			}

			// A failed reset leaves the carats, the shop info and the UI untouched.
			return false;
		}

		// 갱신
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Purchase = this._caratPurchase;
		fcSingleton<fcPlayerInfo>.Instance.m_BaseData.m_iCarat_Reward = this._caratReward;
		// Both carat balances are stored before SetCarat, which takes no arguments and refreshes
		// the info bar.
		fcUIManager.m_InfoUI.SetCarat();

		// 구매하고 있는 기간제 상품 정보라서 굳이 폐기 할 필요는 없을 것 같다.
		// 넘어온 데이터로 우선 갱신한다.
		fcSingleton<fcPlayerInfo>.Instance.SetLegendRandomShopInfo(this._productKey, this._randomShopInfo);

		// 보여지고 있으면. 갱신 된 정보로 UI를 갱신해준다.
		if (fcUIManager.m_ShopUI.gameObject.activeInHierarchy == true)
		{
			// The shop list is refreshed only while the shop UI is active in the hierarchy.
			fcUIManager.m_ShopUI.p_scDragPanel.UpdateLegendRamdonHeroInfo(this._productKey);
		}

		return false;
	}
}
