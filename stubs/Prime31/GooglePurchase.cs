// Stand-in for Prime31's Google billing GooglePurchase and GooglePurchaseState (global namespace), written for this project: one owned, unconsumed purchase.
public enum GooglePurchaseState
{
	Purchased
}

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public GooglePurchaseState purchaseState;
}
