using UnityEngine;

/// <summary>
/// A rewarded video's coins, doubled while the Coin Mint is owned.
/// </summary>
public struct Reward
{
	public int quantity;

	public int GetQuantityWithMint()
	{
		StoreItem mint = Store.InstanceExists() ? Store.GetStoreItem("CoinMint") : null;
		return mint != null && mint.GetOwned() ? quantity * 2 : quantity;
	}

	public void award()
	{
		Wallet.AddCoins(GetQuantityWithMint());
		Wallet.SaveWallet();
		if (quantity == CurrencyRewardedVideoAdManager.primaryAdWatchRewardQuantity)
			PlayerPrefs.SetString("DailyAdWatchReward", CurrencyRewardedVideoAdManager.Today);
	}
}
