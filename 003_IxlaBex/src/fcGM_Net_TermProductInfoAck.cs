/*
 * Collects remaining-time and buy-count records for term-limited cash shop products into
 * p_CashShopProductRemainTimes, possibly over several packets. p_InitCashShopProductRemainData
 * records whether a batch ending in sequence 255 has been received. On sequence 255, SetData also
 * stores the daily free-buy reset time. Update then refreshes the shop label, the shop
 * notification and the free novice hero summon time.
 */
using UnityEngine;

public class fcGM_Net_TermProductInfoAck : fcGameMessage
{
	private int											_dataCount = 0;
	private int											_sequence = 0;

	public fcGM_Net_TermProductInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : TermProductInfoAck");

		IxlaBex.TermProductInfoAck						kAck = new IxlaBex.TermProductInfoAck();
		kAck.ByteToPacket(pData);

		this._dataCount = kAck.term_product_info_count;
		this._sequence = kAck.sequence;

		// Clearing follows two cases. A single packet with sequence 255 that comes after an
		// earlier finished batch clears the old list and refills it. A batch 0, 1, ..., 255 clears
		// at 0 and sets the flag false, so the 255 packet appends to the list instead of clearing
		// it.
		if (this._sequence == 255 && fcSingleton<fcPlayerInfo>.Instance.p_InitCashShopProductRemainData == true)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_CashShopProductRemainTimes.Clear();
		}
		else if (this._sequence == 0)
		{
			fcSingleton<fcPlayerInfo>.Instance.p_InitCashShopProductRemainData = false;
			fcSingleton<fcPlayerInfo>.Instance.p_CashShopProductRemainTimes.Clear();
		}
		
		for (int i = 0; i < this._dataCount; ++i)
		{
			// Each record is added with its product number, its remaining time and its buy count
			// cast to int.
			fcSingleton<fcPlayerInfo>.Instance.p_CashShopProductRemainTimes.Add(new fcShopProductTermRemainInfo(kAck.term_product_info[i].product_no, kAck.term_product_info[i].remain_time,(int)kAck.term_product_info[i].buy_cnt));
		}
		if (this._sequence == 255)
		{
			fcDebug.Log("_NET_RECV_ : TermProductInfoAck - DataCount(" + fcSingleton<fcPlayerInfo>.Instance.p_CashShopProductRemainTimes.Count.ToString() + ")");
			fcSingleton<fcPlayerInfo>.Instance.p_InitCashShopProductRemainData = true;
			// next_day_remain_sec is converted with ConvertDateTime into the free-buy reset time,
			// and the pending-request flag is then cleared.
			fcSingleton<fcPlayerInfo>.Instance.m_dtRemainFreeBuyCountResetTime = fcGlobalObject.ConvertDateTime(kAck.next_day_remain_sec);
			fcSingleton<fcPlayerInfo>.Instance.m_isRequestRemainFreeBuyCountResetTime = false;
		}
	}

	public override bool Update()
	{
		// Everything in Update runs only for sequence 255, after that packet's records have been
		// added.
		if (this._sequence == 255)
		{
			// 프리미엄 캐시숍의 시간 갱신이 표시될 수도 있으니 갱신한다.
			if (fcUIManager.m_ShopUI != null && fcUIManager.m_ShopUI.gameObject.activeInHierarchy == true)
			{
				fcUIManager.m_ShopUI.SetEventLabel();
			}

			//Notify 갱신
			if (fcSingleton<fcUIManager>.Instance.m_iCurUI == 0)
			{
				// The shop notification is set only when m_iCurUI is 0.
				fcSingleton<fcPlayerInfo>.Instance.SetNotify(fcE_NOTIFYUI.Shop_New, fcSingleton<fcGameEventManager>.Instance.IsSpecialNewShopItem());
				if (fcUIManager.m_MainUI != null)
				{
					fcUIManager.m_MainUI.NotifyUI();
				}
			}

			//NoviceRandomHero Notify
			bool noShopNotify = true;
			foreach (fcShopProductTermRemainInfo item in fcSingleton<fcPlayerInfo>.Instance.p_CashShopProductRemainTimes)
			{
				fcDataInfoShopItem dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoShopItem>(item._productNo, fcE_DATAINFO_TYPE.ShopItem);
				if (dataInfo == null)
				{
					continue;
				}

				// NoviceRandomHero products drive the free summon time. The first one with free
				// buys left and time remaining sets it; for example, m_iFreeBuyCount 1 and
				// _buyCount 0 give 1 > 0.
				if (dataInfo.m_eShopItemType == fcE_SHOPITEM_TYPE.NoviceRandomHero)
				{
					if (dataInfo.m_iFreeBuyCount - item._buyCount > 0 && item.RemainTime > 0)
					{
						// The stored value is the tick count of that product's _remainTime.
						fcSingleton<fcNotificationManager>.Instance.p_dbFreeNoviceSummonHeroTime = item._remainTime.Ticks;
						noShopNotify = false;
						break;
					}
				}
			}

			// If no product qualifies, the time is reset to 0.
			if (noShopNotify == true)
			{
				fcSingleton<fcNotificationManager>.Instance.p_dbFreeNoviceSummonHeroTime = 0;
			}
		}

		return false;
	}
}
