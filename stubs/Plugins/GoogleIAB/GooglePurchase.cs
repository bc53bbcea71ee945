// Stand-in for the Android in-app billing plugin's purchase record.
public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		purchased,
		canceled,
		refunded
	}

	public string productId;
	public GooglePurchaseState purchaseState;
}
