using System;
using UnityEngine;

/// <summary>
/// A coin. Only the player collides with coins: touching one adds its value to the Wallet and
/// removes it.
/// </summary>
public class CoinPickedUp : MonoBehaviour
{
	public int coinsValue = 1;

	public static Action<CoinPickedUp> onCoinCollected;

	void OnTriggerEnter(Collider other)
	{
		Wallet.AddCoins(coinsValue);
		if (onCoinCollected != null)
			onCoinCollected(this);
		Destroy(gameObject);
	}
}
