// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, with GoogleIABManager's events):
// there is no store here, so nothing is ever paid. purchaseProduct answers with purchaseFailedEvent
// (unpaid); queryInventory answers the purchases owned (none); consumeProduct fails for a product
// not owned. Only a test's own call (AllowTestPurchase) makes the next purchase of a product
// succeed: it is then owned until consumed. Events are raised at once, from the call.
using System.Collections.Generic;

public static class GoogleIAB
{
	static readonly HashSet<string> s_allowed = new HashSet<string>();
	static readonly List<GooglePurchase> s_owned = new List<GooglePurchase>();
	static int s_orderNo = 0;

	// For tests only: the next purchaseProduct of this product succeeds (once).
	public static void AllowTestPurchase(string sku) { if (sku != null) s_allowed.Add(sku); }

	// For tests only: forgets allowed and owned purchases.
	public static void ResetTestPurchases() { s_allowed.Clear(); s_owned.Clear(); }

	public static void init(string publicKey) { }

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> owned = new List<GooglePurchase>();
		foreach (GooglePurchase p in s_owned)
			if (skus == null || System.Array.IndexOf(skus, p.productId) >= 0) owned.Add(p);
		GoogleIABManager.RaiseQueryInventorySucceeded(owned, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (sku == null || !s_allowed.Remove(sku))
		{
			GoogleIABManager.RaisePurchaseFailed("Purchase failed: not paid (no store here)");
			return;
		}
		++s_orderNo;
		GooglePurchase purchase = new GooglePurchase(sku, "TEST." + s_orderNo, developerPayload, GooglePurchase.GooglePurchaseState.Purchased);
		s_owned.Add(purchase);
		GoogleIABManager.RaisePurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		for (int i = 0; i < s_owned.Count; ++i)
		{
			if (s_owned[i].productId == sku)
			{
				GooglePurchase purchase = s_owned[i];
				s_owned.RemoveAt(i);
				GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
				return;
			}
		}
		GoogleIABManager.RaiseConsumePurchaseFailed("Consume failed: " + sku + " is not owned");
	}
}
