// Stand-in for the Android in-app billing plugin. It answers unpaid: billing is reported supported,
// a purchase ends cancelled and a restore restores nothing. Only a test's own call to
// IABAndroidManager reports a purchase or a refund.
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		Debug.Log("IABAndroid.init");
	}

	public static void startCheckBillingAvailableRequest()
	{
		IABAndroidManager.billingSupported(true);
	}

	public static void stopBillingService()
	{
		Debug.Log("IABAndroid.stopBillingService");
	}

	public static void restoreTransactions()
	{
		IABAndroidManager.transactionsRestored();
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("IABAndroid.purchaseProduct " + productId);
		IABAndroidManager.purchaseCancelled(productId);
	}
}
