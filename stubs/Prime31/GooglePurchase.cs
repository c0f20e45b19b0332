// Stand-in for Prime31's GooglePurchase: one purchase's product, order, payload and state.
public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public GooglePurchase(string productId, string orderId, string developerPayload, GooglePurchaseState purchaseState)
	{
		this.productId = productId;
		this.orderId = orderId;
		this.developerPayload = developerPayload ?? "";
		this.purchaseState = purchaseState;
		// originalJson is built here from three fields only, while in Prime31 it is the store's
		// own purchase JSON.
		originalJson = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + productId + "\",\"purchaseState\":" + (int)purchaseState + "}";
	}

	public string productId { get; private set; }

	public string orderId { get; private set; }

	public string developerPayload { get; private set; }

	public string originalJson { get; private set; }

	public GooglePurchaseState purchaseState { get; private set; }

	public override string ToString() { return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId + ", state: " + purchaseState; }
}
