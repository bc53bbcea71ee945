/*
 * Tests for the store: Android purchases grant only what billing callbacks report, the store
 * ignores billing while disabled or unsupported, restore ends in a popup, and the Coin Mint trial
 * text reports half the coins of the latest trial. LoadStore creates the UI manager and store
 * prefabs and runs one frame before the tests drive purchases through IABAndroidManager callbacks
 * and read Store's static state.
 */
using UnityEngine;
using Xunit;

public class StoreTests : EngineTest
{
	static Store LoadStore()
	{
		Object.Instantiate(Scene.UIManagerPrefab());
		Store store = ((GameObject)Object.Instantiate(Scene.StorePrefab())).GetComponent<Store>();
		// One frame lets the new store finish loading; onStoreDataLoaded fires once per load.
		Host.Frame();
		return store;
	}

	[Fact]
	public void AndroidPurchasesGiveOnlyWhatBillingReports()
	{
		int loaded = 0, completed = 0;
		Store.onStoreDataLoaded += () => loaded++;
		Store.onVendorPurchaseComplete += () => completed++;
		Store store = LoadStore();
		StoreItem grenades = Store.GetStoreItem("Grenades");

		// A request for 2 is cut to 1 with a warning, and nothing is owned until billing reports
		// success.
		store.PurchaseProduct("Grenades", 2);
		Assert.True(Logged("Warning: Android In App Billing does not support multiple quantity purchases. Purchasing 1 Grenades instead of 2."));
		Assert.True(Logged("Log: IABAndroid.purchaseProduct mmGrenades"));
		Assert.Equal(0, grenades.owned);
		Assert.False(Store.RealWorldPurchaseMade);

		IABAndroidManager.purchaseSucceeded("mmGrenades");
		IABAndroidManager.purchaseSucceeded("mmGrenades");
		IABAndroidManager.purchaseSucceeded("mmCoinMint");
		// Each success callback adds one item and raises onVendorPurchaseComplete, so two reports
		// give 2 Grenades and three completions in all.
		Assert.Equal(2, grenades.owned);
		Assert.True(Store.GetStoreItem("CoinMint").GetOwned());
		Assert.Equal(3.97f, Store.RealWorldUserValue, 4);
		Assert.True(Store.RealWorldPurchaseMade);
		Assert.Equal(3, completed);

		IABAndroidManager.purchaseRefunded("mmCoinMint");
		IABAndroidManager.purchaseRefunded("mmGrenades");
		Object.Destroy(store.gameObject);
		Store.RealWorldUserValue = 0;
		LoadStore();

		Assert.Equal(2, loaded);
		Assert.Equal(1, Store.GetStoreItem("Grenades").owned);
		Assert.False(Store.GetStoreItem("CoinMint").GetOwned());
		// After the refunds and a reload, one Grenade remains and CoinMint is gone, yet the user
		// value comes back as 3.97 even though it was set to 0.
		Assert.Equal(3.97f, Store.RealWorldUserValue, 4);
	}

	[Fact]
	public void StoreHearsBillingOnlyWhileEnabledAndBuysOnlyWhenSupported()
	{
		Store store = LoadStore();
		IABAndroidManager.billingSupported(false);
		store.PurchaseProduct("Grenades", 1);
		store.gameObject.SetActive(false);
		// With billing unsupported no purchase request is made, and once deactivated the store
		// ignores the success report.
		IABAndroidManager.purchaseSucceeded("mmGrenades");

		Assert.False(Logged("Log: IABAndroid.purchaseProduct"));
		Assert.Equal(0, Store.GetStoreItem("Grenades").owned);
	}

	[Fact]
	public void RestoreEndsWithAPopup()
	{
		Store store = LoadStore();

		store.RestoreTransactions();
		GenericPopup popup = (GenericPopup)UIMenuManager.GetInstance().CurrentMenu;
		Assert.Equal("Your purchases have been restored.", popup.messageText.text);
		IABAndroidManager.transactionRestoreFailed("no account");
		// The failure callback rewrites the same popup, adding the reason after a blank line.
		Assert.Equal("Your purchases could not be restored.\n\nno account", popup.messageText.text);
	}

	[Fact]
	public void CoinMintTrialCountsHalfTheCoinsOfItsLastTrial()
	{
		LoadStore();
		StoreItem mint = Store.GetStoreItem("CoinMint");
		CoinPickedUp[] coins = new CoinPickedUp[4];
		for (int i = 0; i < coins.Length; i++)
		{
			coins[i] = Add<CoinPickedUp>("Coin");
			coins[i].coinsValue = i + 1;
			Activate(coins[i]);
		}
		Collider player = Activate(Add<Collider>("Player"));

		coins[0].gameObject.SendMessage("OnTriggerEnter", player);
		mint.StartTrial();
		coins[1].gameObject.SendMessage("OnTriggerEnter", player);
		// The second StartTrial restarts the count, so only coins worth 3 and 4 count: 7 halved
		// and rounded down is 3. The wallet gets 1+2+3+4 = 10, and touching the last coin again
		// after EndTrial adds nothing.
		mint.StartTrial();
		coins[2].gameObject.SendMessage("OnTriggerEnter", player);
		coins[3].gameObject.SendMessage("OnTriggerEnter", player);
		mint.EndTrial();
		coins[3].gameObject.SendMessage("OnTriggerEnter", player);

		Assert.Equal("You doubled 3 Coins! Activate the Coin Mint permantly in the Armory.", mint.trialEndedDescription);
		Assert.Equal(10, Wallet.coins);
		Assert.False(coins[0]);
	}
}
