using System;
using UnityEngine;

/// <summary>
/// The coins a rewarded video pays: the daily reward once a day, else a smaller bonus.
/// </summary>
public static class CurrencyRewardedVideoAdManager
{
	public const int primaryAdWatchRewardQuantity = 50;
	public const int bonusAdWatchRewardQuantity = 20;

	public static string Today
	{
		get { return DateTime.Today.ToString("yyyy-MM-dd"); }
	}

	public static Reward GetBestRewardAvailable()
	{
		bool dailyClaimed = PlayerPrefs.GetString("DailyAdWatchReward") == Today;
		return new Reward { quantity = dailyClaimed ? bonusAdWatchRewardQuantity : primaryAdWatchRewardQuantity };
	}
}
