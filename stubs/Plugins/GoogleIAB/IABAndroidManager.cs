// Stand-in for the Android in-app billing plugin's event manager: its methods are the answers the
// billing service sends, and each raises its event.
using System;

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string, string> purchaseSignatureVerifiedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	public static void billingSupported(bool isSupported) { if (billingSupportedEvent != null) billingSupportedEvent(isSupported); }
	public static void purchaseSucceeded(string productId) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId); }
	public static void purchaseCancelled(string productId) { if (purchaseCancelledEvent != null) purchaseCancelledEvent(productId); }
	public static void purchaseRefunded(string productId) { if (purchaseRefundedEvent != null) purchaseRefundedEvent(productId); }
	public static void transactionsRestored() { if (transactionsRestoredEvent != null) transactionsRestoredEvent(); }
	/// <summary>
	/// Nothing here raises purchaseSignatureVerifiedEvent or purchaseFailedEvent, so they never
	/// fire, unlike the plugin, where billing can report them.
	/// </summary>
	public static void transactionRestoreFailed(string error) { if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent(error); }
}
