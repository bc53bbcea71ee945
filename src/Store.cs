/*
 * Holds the store items, which are read from and saved to PlayerPrefs, and on Google Play runs a
 * vendor object. Start restores owned counts and the player's spending, then asks the vendor
 * whether billing is available and requests product data for each item. The vendor answers through
 * the Vendor methods, which update the items and totals, save them, and raise the static
 * callbacks.
 */
using System;
using UnityEngine;

/// <summary>
/// The store: its items are the StoreItems below it. Real-money purchases go through the platform's
/// vendor, which calls back the Vendor methods.
/// </summary>
public class Store : Singleton<Store>
{
	public static Action onStoreDataLoaded;
	public static Action onVendorPurchaseComplete;

	/// <summary>
	/// The real money the player has spent.
	/// </summary>
	public static float RealWorldUserValue;
	public static bool RealWorldPurchaseMade;

	InAppVendor vendor;
	bool inAppPurchasesAvailable;

	protected override void Awake()
	{
		base.Awake();
		// Only Google Play gets a vendor; on every other platform it stays null and each vendor
		// call below is skipped.
		if (Platforms.platform == Platform.GooglePlay)
			vendor = new InAppVendorAndroid(this, AndroidConstants.AndroidPublicKey);
	}

	void OnEnable()
	{
		if (vendor != null)
			vendor.OnEnable();
	}

	void OnDisable()
	{
		if (vendor != null)
			vendor.OnDisable();
	}

	void OnDestroy()
	{
		if (vendor != null)
			vendor.StopInAppPurchaseService();
	}

	void Start()
	{
		foreach (StoreItem item in GetComponentsInChildren<StoreItem>())
			item.owned = PlayerPrefs.GetInt("StoreItem." + item.name, item.owned);
		RealWorldUserValue = PlayerPrefs.GetFloat("RealWorldUserValue");
		RealWorldPurchaseMade = PlayerPrefs.GetInt("RealWorldPurchaseMade") == 1;
		if (vendor != null)
		{
			vendor.StartCheckInAppPurchasesAvailable();
			foreach (StoreItem item in GetComponentsInChildren<StoreItem>())
				vendor.RequestProductData(item.name);
		}
		// The loaded event fires right after the product requests are sent, without waiting for
		// the vendor's answers.
		if (onStoreDataLoaded != null)
			onStoreDataLoaded();
	}

	public static StoreItem GetStoreItem(string name)
	{
		foreach (StoreItem item in GetInstance().GetComponentsInChildren<StoreItem>())
		{
			// The first child whose object name matches is returned; an unknown name gives null.
			if (item.name == name)
				return item;
		}
		return null;
	}

	public void PurchaseProduct(string productID, int quantity)
	{
		// Purchases are dropped silently until the vendor reports billing as available through
		// VendorInAppPurchasesAvailable.
		if (inAppPurchasesAvailable)
			vendor.PurchaseProduct(productID, quantity);
	}

	public void RestoreTransactions()
	{
		if (vendor != null)
			vendor.RestoreTransactions();
	}

	public void VendorInAppPurchasesAvailable(bool available)
	{
		inAppPurchasesAvailable = available;
	}

	public void VendorPurchaseComplete(string productID, int quantity)
	{
		StoreItem item = GetStoreItem(productID);
		item.Gift(false, quantity);
		RealWorldUserValue += item.price;
		RealWorldPurchaseMade = true;
		Save();
		PlayHavenHelper.TrackPurchaseMade(new GooglePurchase { productId = productID, purchaseState = GooglePurchase.GooglePurchaseState.purchased });
		if (onVendorPurchaseComplete != null)
			onVendorPurchaseComplete();
	}

	public void VendorPurchaseRefunded(string productID, int quantity)
	{
		StoreItem item = GetStoreItem(productID);
		// A consumable loses the refunded quantity, floored at zero (owned 2 and refunded 3 gives
		// 0); a non-consumable is simply no longer owned.
		item.owned = item.purchaseType == StoreItem.PurchaseType.Consumable ? Math.Max(0, item.owned - quantity) : 0;
		Save();
	}

	public void VendorTransactionsRestored()
	{
		GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("Your purchases have been restored.", string.Empty, null, "OK", null, false, false);
	}

	public void VendorTransactionsRestoreFailed(string error)
	{
		GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("Your purchases could not be restored.\n\n" + error, string.Empty, null, "OK", null, false, false);
	}

	void Save()
	{
		foreach (StoreItem item in GetComponentsInChildren<StoreItem>())
			item.Save();
		PlayerPrefs.SetFloat("RealWorldUserValue", RealWorldUserValue);
		PlayerPrefs.SetInt("RealWorldPurchaseMade", RealWorldPurchaseMade ? 1 : 0);
		PlayerPrefs.Save();
	}
}
