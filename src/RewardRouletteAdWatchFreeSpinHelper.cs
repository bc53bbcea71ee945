/*
 * Shows a rewarded video for the free-spin placement. The spin is not granted directly: a finished
 * video opens a popup whose SPIN button calls RewardRoulette.FreeSpin, and a cancelled video
 * explains that a finished video is needed.
 */
using UnityEngine;

public class RewardRouletteAdWatchFreeSpinHelper : MonoBehaviour
{
	public static string PlacementID = "freeSpin";

	public void StartRewardedVideoAd()
	{
		FyberManager.ShowRewardedVideoAd(PlacementID, ShowGiftPopup, ShowCanceledPopup, null);
	}

	private void GiftReward()
	{
		RewardRoulette.FreeSpin();
	}

	private void ShowGiftPopup()
	{
		GenericPopup instance = GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop);
		instance.ShowPopupAndTranslate("You have earned a\nFree Spin!", string.Empty, null, "SPIN", GiftReward, false, false);
	}

	private void ShowCanceledPopup()
	{
		GenericPopup instance = GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop);
		instance.ShowPopupAndTranslate("Finish a sponsored video to claim your free spin.", string.Empty, null, "OK", null, false, false);
	}
}
