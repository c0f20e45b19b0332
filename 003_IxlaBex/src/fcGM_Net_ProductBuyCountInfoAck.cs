/*
 * Loads the per-product purchase counts the server sends in SetData. Packets with sequence 1 or
 * 254 first clear m_dicCaratPurchaseCount, then each of the info_cnt entries is passed to
 * SetPurchaseLog. Update does nothing.
 */
using UnityEngine;

public class fcGM_Net_ProductBuyCountInfoAck : fcGameMessage
{

	public fcGM_Net_ProductBuyCountInfoAck()
		: base()
	{
	}

	public override void SetData(byte[] pData)
	{
		fcDebug.Log("_NET_RECV_ : fcGM_Net_ProductBuyCountInfoAck");

		IxlaBex.ProductBuyCountInfoAck		kAck = new IxlaBex.ProductBuyCountInfoAck();

		kAck.ByteToPacket(pData);

		if (kAck.sequence == 1 || kAck.sequence == 254)
		{
			fcSingleton<fcPlayerInfo>.Instance.m_dicCaratPurchaseCount.Clear();
		}
		for (int i = 0; i < kAck.info_cnt; i++)
		{
			fcSingleton<fcPlayerInfo>.Instance.SetPurchaseLog(kAck.info[i].product_no, kAck.info[i].buy_cnt);
		}
	}

	public override bool Update()
	{
		return false;
	}
}
