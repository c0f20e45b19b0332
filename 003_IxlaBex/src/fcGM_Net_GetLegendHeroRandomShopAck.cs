/*
 * Handles the reply to a legend hero random shop request. SetData copies the result code, product
 * key, purchased hero key and shop info into fields, and Update acts on them later. A nonzero
 * result shows an error box and stops. Otherwise the stored shop info is replaced, the open shop
 * list is refreshed and any purchased hero is announced. The shop info is copied with DataCopy
 * into an object this message owns.
 */
using UnityEngine;

public class fcGM_Net_GetLegendHeroRandomShopAck : fcGameMessage
{
	private byte								_result;
	private int									_productKey;
	private int									_purchase_hero_key;
	private IxlaBex.LegendRandomShopInfo			_randomShopInfo = new IxlaBex.LegendRandomShopInfo();

	public fcGM_Net_GetLegendHeroRandomShopAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_GetPlayerHeroRandomShopAck");

		IxlaBex.GetLegendHeroRandomShopAck			kAck = new IxlaBex.GetLegendHeroRandomShopAck();

		kAck.ByteToPacket(pData);
		this._productKey = kAck.product_key;
		this._result = kAck.result;
		this._randomShopInfo.DataCopy(kAck.player_random_shop_info);
		this._purchase_hero_key = kAck.purchase_hero_key;
	}

	public override bool Update()
	{
		if (this._result != 0)
		{
			// Error codes map to text keys. Code 100 shows the item time-over text and also sends
			// a fresh shop request for the same product key. Codes 101 and 102 show their own
			// texts. Any other code shows the generic failure text with the number in brackets, so
			// code 7 gives "...(7)".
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
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomError_NotFoundHero"), fcE_MESSAGEBOX_TYPE.OK);
					}
					break;
				case 102:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("LegendHeroRandomError_BuyHeroMax"), fcE_MESSAGEBOX_TYPE.OK);
					}
					break;
				default:
					{
						fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("FailedMessage") + "(" + this._result + ")", fcE_MESSAGEBOX_TYPE.OK);
					}
					break;
			}

			// On any error the player info and the shop UI are left unchanged.
			return false;
		}

		// 구매하고 있는 기간제 상품 정보라서 굳이 폐기 할 필요는 없을 것 같다.
		// 넘어온 데이터로 우선 갱신한다.
		fcSingleton<fcPlayerInfo>.Instance.SetLegendRandomShopInfo(this._productKey, this._randomShopInfo);

		// 보여지고 있으면. 갱신 된 정보로 UI를 갱신해준다.
		if (fcUIManager.m_ShopUI.gameObject.activeInHierarchy == true)
		{
			// The shop list is refreshed only while the shop UI is active in the hierarchy.
			fcUIManager.m_ShopUI.p_scDragPanel.UpdateLegendRamdonHeroInfo(this._productKey);
		}

		// A nonzero purchase_hero_key means this reply also carries a bought hero: any open
		// message box is closed first and the hero reward effect is shown for that key. A zero key
		// skips this step.
		if (this._purchase_hero_key != 0)
		{
			fcSingleton<fcUIManager>.Instance.CloseMessageBox();

			fcSingleton<fcUIManager>.Instance.p_EffectNotifyMessage.Reward(fcE_REWARD_TYPE.Hero, this._purchase_hero_key);
		}

		return false;
	}
}
