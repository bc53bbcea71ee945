/*
 * Exercises FyberManager's rewarded-video and interstitial flow together with the UI manager and
 * store that Load builds. Each test moves simulated time with Host.Run and Host.Frame. It then
 * checks results three ways: by counting exact lines in Host.log, by reading the popup
 * UIMenuManager shows, and by the counts array that ShowVideo's three callbacks fill.
 * VideosEndWith changes what FyberCallback.AdFinished reports, so a test can make every played
 * video end as finished, aborted or failed.
 */
using System;
using FyberPlugin;
using UnityEngine;
using Xunit;

public class AdTests : EngineTest
{
	/// <summary>
	/// How often each ShowVideo callback ran, by argument position; the theory below shows
	/// CLOSE_FINISHED reaching index 0, CLOSE_ABORTED index 1 and ERROR index 2.
	/// </summary>
	int[] counts = new int[3];

	/// <summary>
	/// FyberManager, then the UI manager and the store, after the first frame.
	/// </summary>
	static UIMenuManager Load()
	{
		Activate(Add<FyberManager>("Fyber"));
		UnityEngine.Object.Instantiate(Scene.UIManagerPrefab());
		UnityEngine.Object.Instantiate(Scene.StorePrefab());
		Host.Frame();
		return UIMenuManager.GetInstance();
	}

	static GenericPopup Popup()
	{
		// The cast throws if a menu of another type is current; with no current menu it yields
		// null.
		return (GenericPopup)UIMenuManager.GetInstance().CurrentMenu;
	}

	static int Count(string line)
	{
		// Only whole-line matches count, so a line with extra text after the expected one is not
		// counted.
		return Host.log.FindAll(l => l == line).Count;
	}

	void ShowVideo()
	{
		FyberManager.ShowRewardedVideoAd("test", () => counts[0]++, () => counts[1]++, () => counts[2]++);
	}

	/// <summary>
	/// Every video the SDK plays ends with this result.
	/// </summary>
	static void VideosEndWith(string message)
	{
		// The current handler is captured before the swap, so the wrapper forwards to it with the
		// format kept and only the message replaced. Wrappers stack: after VideosEndWith("A") then
		// VideosEndWith("B"), B is applied first and A last, so the first call's message reaches
		// the original handler.
		Action<AdResult> finished = FyberCallback.AdFinished;
		FyberCallback.AdFinished = result => finished(new AdResult { AdFormat = result.AdFormat, Message = message });
	}

	[Fact]
	public void StartsOnceThenRequestsVideosAfterTenSecondsUpToThreeTimes()
	{
		// The second FyberManager is destroyed (it tests false) and the SDK starts once. With
		// AdAvailable cleared no request fills. The steps reach 14.2, 18.5, 22.8 and 27.1 seconds,
		// and although each request is failed, the request count stops at three.
		Load();
		FyberManager second = Activate(Add<FyberManager>("Fyber"));
		FyberCallback.AdAvailable = null;
		Host.Run(9.9f);
		Assert.Equal(0, Count("Log: Fyber request REWARDED_VIDEO"));
		for (int i = 1; i <= 4; i++)
		{
			Host.Run(4.3f);
			Assert.Equal(Math.Min(i, 3), Count("Log: Fyber request REWARDED_VIDEO"));
			FyberCallback.RequestFail(null);
		}
		Assert.False(second);
		Assert.Equal(1, Count("Log: Fyber.Start"));
	}

	[Fact]
	public void InterstitialsOnlyAfterTheDelayAndNeverForPayers()
	{
		Load();
		MissionEvents.onMissionStart();
		// After 2100 simulated seconds the delay has passed, yet a player with RealWorldUserValue
		// 1 still causes no interstitial request.
		Host.Run(2100, 1);
		Store.RealWorldUserValue = 1;
		MissionEvents.onMissionStart();
		Assert.Equal(0, Count("Log: Fyber request INTERSTITIAL"));

		Store.RealWorldUserValue = 0;
		MissionEvents.onMissionStart();
		Host.Frame();
		// Two show calls start only one ad, while two requests appear in all.
		FyberManager.ShowInterstitialAd("levelEnd");
		FyberManager.ShowInterstitialAd("levelEnd");

		Assert.Equal(1, Count("Log: Fyber Ad.Start INTERSTITIAL"));
		Assert.Equal(1, Count("Log: Analytics interstitialStarted placement=levelEnd"));
		Assert.Equal(2, Count("Log: Fyber request INTERSTITIAL"));
	}

	[Theory]
	[InlineData("CLOSE_FINISHED", 0, 1800)]
	[InlineData("ERROR", 2, 2089)]
	[InlineData("CLOSE_ABORTED", 1, 2089)]
	public void VideoResultRunsItsCallbackOnce(string message, int callback, float interstitialDelay)
	{
		// The video is ended twice, once by the SDK during Host.Run(1) and once by hand, and still
		// only one callback runs. After a finished video the timer lies near 1800; otherwise it
		// has kept counting and, about 12 seconds in, lies between 2087.9 and 2089.
		Load();
		Host.Run(11);
		VideosEndWith(message);

		ShowVideo();
		Host.Run(1);
		FyberCallback.AdFinished(new AdResult { AdFormat = AdFormat.REWARDED_VIDEO, Message = message });

		Assert.Equal(1, counts[callback]);
		Assert.Equal(1, counts[0] + counts[1] + counts[2]);
		Assert.InRange(FyberManager.interstitialDelayTimer, interstitialDelay - 1.1f, interstitialDelay);
		Assert.Null(UIMenuManager.GetInstance().CurrentMenu);
		Assert.Equal(2, Count("Log: Fyber request REWARDED_VIDEO"));
	}

	[Fact]
	public void WithoutInternetOnlyThePopupRunsTheErrorCallback()
	{
		Load();
		Application.internetReachability = NetworkReachability.NotReachable;

		ShowVideo();
		Assert.Equal("No internet connection.\n\nPlease connect to the internet and try again.", Popup().messageText.text);
		Popup().OnButton2();

		Assert.Equal(new[] { 0, 0, 1 }, counts);
	}

	[Fact]
	public void NoFillOffersARetryAndClosingTheWaitCancels()
	{
		// The loading popup still shows at 14 seconds and the no-videos popup by 15.5, whose first
		// button runs the cancel callback. Dismissing a fresh loading popup cancels after one
		// frame. Once fill is restored and the pending request failed, the second button retries
		// and the video succeeds within a second.
		Load();
		Action<Ad> fill = FyberCallback.AdAvailable;
		FyberCallback.AdAvailable = null;

		ShowVideo();
		Host.Run(14);
		Assert.Equal("LoadingPopup(Clone)", Popup().name);
		Host.Run(1.5f);
		Assert.Equal("Sorry, No videos were found.\n\nWould you like to try again?.", Popup().messageText.text);
		Popup().OnButton1();
		Assert.Equal(new[] { 0, 1, 0 }, counts);

		ShowVideo();
		Popup().Dismiss();
		Host.Frame();
		Assert.Equal(new[] { 0, 2, 0 }, counts);

		ShowVideo();
		Host.Run(15.5f);
		FyberCallback.AdAvailable = fill;
		FyberCallback.RequestFail(null);
		Popup().OnButton2();
		Host.Run(1);
		Assert.Equal(new[] { 1, 2, 0 }, counts);
	}

	[Fact]
	public void StoreFiguresReachTheAdUser()
	{
		// Figures saved before Load reach User; buying mmGrenades then raises iapAmount from 2.5
		// to 3.49, a step of 0.99.
		PlayerPrefs.SetFloat("RealWorldUserValue", 2.5f);
		PlayerPrefs.SetInt("RealWorldPurchaseMade", 1);
		Load();
		Assert.True(User.iap);
		Assert.Equal(2.5f, User.iapAmount);

		IABAndroidManager.purchaseSucceeded("mmGrenades");
		Assert.Equal(3.49f, User.iapAmount, 4);
	}

	[Fact]
	public void EditorFakesTheAds()
	{
		// In the editor the interstitial is a popup naming its placement, and a video shows the
		// loading popup for about two seconds before a popup whose second button completes it.
		// Holding T makes the fake video cancel, and the retry popup's first button runs the
		// cancel callback, giving counts 1, 1, 0.
		Application.isEditor = true;
		Load();
		FyberManager.interstitialDelayTimer = 0;
		MissionEvents.onMissionStart();
		Host.Frame();
		FyberManager.ShowInterstitialAd("levelEnd");
		Assert.Equal("Fake Interstitial Ad.\nPlacement = levelEnd", Popup().messageText.text);

		ShowVideo();
		Host.Run(1.9f);
		Assert.Equal("LoadingPopup(Clone)", Popup().name);
		Host.Run(0.2f);
		Popup().OnButton2();
		Host.Hold(KeyCode.T, true);
		ShowVideo();
		Host.Run(2.1f);
		Assert.Equal("Fake video ad cancelled! Try Again?", Popup().messageText.text);
		Popup().OnButton1();

		Assert.Equal(new[] { 1, 1, 0 }, counts);
	}

	[Fact]
	public void MissionEndBonusPaysTheBestRewardOncePerMission()
	{
		// The first watched video pays the daily 50 coins and disables the element. Giving
		// CoinMint and reshowing the menu keeps it disabled until a mission completes; after that
		// the offer becomes 40 bonus coins, and an aborted video asks to finish for them.
		UIMenuManager ui = Load();
		Host.Run(11);
		MissionEndAdWatchCoinBonus bonus = ui.PushMenu(ui.menus[5], UIMenuManager.StackOptions.Push).GetComponent<MissionEndAdWatchCoinBonus>();
		Assert.Equal("DAILY\nr50", bonus.descriptionText.text);

		bonus.StartRewardedVideoAd();
		Host.Run(1);
		Assert.Equal(50, PlayerPrefs.GetInt("coins"));
		Assert.False(bonus.element.elementEnabled);
		Assert.Equal(1, Count("Log: Analytics rewardedVideoSuccess placement=missionBonusCoins50"));

		Store.GetStoreItem("CoinMint").Gift(true, 1);
		ui.PushMenu(ui.menus[5], UIMenuManager.StackOptions.Pop);
		Assert.False(bonus.element.elementEnabled);
		MissionEvents.onMissionComplete();
		ui.PushMenu(ui.menus[5], UIMenuManager.StackOptions.Pop);
		Assert.Equal("BONUS\nr40", bonus.descriptionText.text);
		Assert.True(bonus.element.renderer.enabled);

		VideosEndWith("CLOSE_ABORTED");
		bonus.StartRewardedVideoAd();
		Host.Run(1);
		Assert.Equal("Finish a sponsored video to claim your 40 bonus coins.", Popup().messageText.text);
	}

	[Fact]
	public void WatchedVideoGivesAFreeSpin()
	{
		// A finished video offers a SPIN popup before any coins are paid, and spinning pays
		// exactly one of the roulette's prizes.
		UIMenuManager ui = Load();
		Host.Run(11);
		RewardRouletteAdWatchFreeSpinHelper helper = ui.PushMenu(ui.menus[6], UIMenuManager.StackOptions.Push).GetComponent<RewardRouletteAdWatchFreeSpinHelper>();

		helper.StartRewardedVideoAd();
		Host.Run(1);
		Assert.Equal("SPIN", Popup().button2Text.text);
		Assert.Equal(0, Wallet.coins);
		Popup().OnButton2();
		Assert.Contains(Wallet.coins, helper.GetComponent<RewardRoulette>().prizes);

		VideosEndWith("CLOSE_ABORTED");
		helper.StartRewardedVideoAd();
		Host.Run(1);
		Assert.Equal("Finish a sponsored video to claim your free spin.", Popup().messageText.text);
	}
}
