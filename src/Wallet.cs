using UnityEngine;

/// <summary>
/// The player's coins, kept in PlayerPrefs.
/// </summary>
public static class Wallet
{
	public static int coins = PlayerPrefs.GetInt("coins");

	public static void AddCoins(int amount)
	{
		AddCoins(amount, false);
	}

	public static void AddCoins(int amount, bool gift)
	{
		coins += amount;
	}

	public static void SaveWallet()
	{
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.Save();
	}
}
