/// <summary>
/// A platform's in-app purchase service, as Store drives it.
/// </summary>
public interface InAppVendor
{
	void OnEnable();
	void OnDisable();
	void StartCheckInAppPurchasesAvailable();
	void StopInAppPurchaseService();
	void RestoreTransactions();
	void PurchaseProduct(string productID, int quantity);
	void RequestProductData(string productID);
}
