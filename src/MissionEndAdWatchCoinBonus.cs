/*
 * Offers bonus coins for watching a rewarded video at mission end. While enabled, it listens for
 * rewarded-video cache changes and shows its UI element only when a reward is still available and
 * an ad is cached; if no ad is cached, it requests one. A completed video awards the reward, then
 * hides the element until the next mission completes. A cancelled video shows a popup naming the
 * amount.
 */
using UnityEngine;

public class MissionEndAdWatchCoinBonus : MonoBehaviour
{
	public TextMesh descriptionText;

	public UIElement element;

	public AnimationClip popAnimation;

	private Reward reward;

	private bool placementActive;

	private bool rewardAvailable = true;

	public string PlacementID
	{
		get
		{
			// The placement ID includes the current reward's quantity text, so analytics separate
			// placements by amount.
			return "missionBonusCoins" + reward.GetQuantityWithMint();
		}
	}

	private void Awake()
	{
		// Subscribed in Awake and removed only at destroy, so every completed mission makes the
		// bonus available again.
		MissionEvents.onMissionComplete += OnMissionComplete;
		SetCoinsText();
	}

	private void OnDestroy()
	{
		MissionEvents.onMissionComplete -= OnMissionComplete;
	}

	private void OnMissionComplete()
	{
		rewardAvailable = true;
	}

	private void OnDisable()
	{
		placementActive = false;
		FyberManager.onRewardedVideoAdChanged -= OnRewardedVideoCacheChanged;
	}

	private void OnRewardedVideoCacheChanged()
	{
		// The placement is tracked once per enable; OnDisable resets the flag.
		if (!placementActive)
		{
			placementActive = true;
			UnityAnalyticsManager.TrackRewardedVideoPlacement(PlacementID);
		}
		if (rewardAvailable && FyberManager.HasRewardedVideoAd())
		{
			reward = CurrencyRewardedVideoAdManager.GetBestRewardAvailable();
			UnityAnalyticsManager.TrackRewardedVideoPresented(PlacementID);
			SetCoinsText();
			element.Enable();
		}
		else
		{
			element.Disable(true);
		}
	}

	private void OnEnable()
	{
		FyberManager.onRewardedVideoAdChanged += OnRewardedVideoCacheChanged;
		// Runs the handler once directly, so the element matches the cache state before any change
		// event fires.
		OnRewardedVideoCacheChanged();
		if (!FyberManager.HasRewardedVideoAd())
		{
			FyberManager.RequestRewardedVideoAd();
		}
	}

	public void StartRewardedVideoAd()
	{
		FyberManager.ShowRewardedVideoAd(PlacementID, GiftReward, ShowCanceledPopup, null);
	}

	private void ShowCanceledPopup()
	{
		GenericPopup instance = GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop);
		// Matching primaryAdWatchRewardQuantity selects the daily wording; any other quantity gets
		// the bonus wording.
		if (reward.quantity == CurrencyRewardedVideoAdManager.primaryAdWatchRewardQuantity)
		{
			instance.ShowPopupAndTranslate("Finish a sponsored video to claim your daily " + reward.GetQuantityWithMint() + " bonus coins.", string.Empty, null, "OK", null, false, false);
		}
		else
		{
			instance.ShowPopupAndTranslate("Finish a sponsored video to claim your " + reward.GetQuantityWithMint() + " bonus coins.", string.Empty, null, "OK", null, false, false);
		}
	}

	private void GiftReward()
	{
		// Cleared before awarding; the cache handler then keeps the element hidden until
		// OnMissionComplete sets the flag again.
		rewardAvailable = false;
		reward.award();
		reward = CurrencyRewardedVideoAdManager.GetBestRewardAvailable();
		element.Disable(true);
	}

	private void SetCoinsText()
	{
		if (reward.quantity == CurrencyRewardedVideoAdManager.primaryAdWatchRewardQuantity)
		{
			descriptionText.text = "DAILY\nr" + reward.GetQuantityWithMint();
		}
		else
		{
			descriptionText.text = "BONUS\nr" + reward.GetQuantityWithMint();
		}
	}
}
