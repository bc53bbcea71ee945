using UnityEngine;

/// <summary>
/// The reward roulette: a spin pays one of its prizes into the Wallet.
/// </summary>
public class RewardRoulette : MonoBehaviour
{
	static RewardRoulette instance;

	public int[] prizes = { 10, 25, 50, 100 };

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Spins the live roulette without charge.
	/// </summary>
	public static void FreeSpin()
	{
		instance.Spin();
	}

	void Spin()
	{
		int prize = prizes[Random.Range(0, prizes.Length)];
		Debug.Log("RewardRoulette prize " + prize);
		Wallet.AddCoins(prize);
	}
}
