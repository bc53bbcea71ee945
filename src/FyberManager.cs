/*
 * Wraps the ad SDK for interstitial and rewarded-video ads in a single persistent object whose
 * state lives in static fields. Start registers the SDK callbacks and begins delayed
 * rewarded-video requests. Each request sets a requesting flag, which OnAdAvailable,
 * OnAdNotAvailable or OnRequestFail later clears; the cached Ad is stored through properties that
 * raise change events. Callers show ads through the static Show methods, which store the placement
 * and the rewarded-video callbacks that OnAdStarted and OnAdFinished later use for analytics and
 * results. Interstitials stay blocked while the countdown timer is positive or the user has any
 * real-world purchase value.
 */
using System;
using System.Collections;
using FyberPlugin;
using UnityEngine;

public class FyberManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Start; the static Show methods start their coroutines on it, so Start must
	/// have run before they are called.
	/// </summary>
	private static FyberManager instance;

	public static Action onInterstitialChanged;

	private static Ad interstitialAd;

	private static bool requestingInterstitialAd;

	public static Action onRewardedVideoAdChanged;

	private static Ad rewardedVideoAd;

	private static bool requestingRewardedVideoAd;

	private static Action rewardCallback;

	private static Action cancelledCallback;

	private static Action errorCallback;

	private static GenericPopup loadingPopup;

	private static string currentPlacement = string.Empty;

	/// <summary>
	/// Seconds (1800, thirty minutes) that interstitials are blocked after a rewarded video ends
	/// with CLOSE_FINISHED.
	/// </summary>
	private static float interstitialDisabledTime = 1800f;

	/// <summary>
	/// Countdown in seconds, reduced each frame by Update. Interstitials are neither requested nor
	/// shown while it is above zero, so at 2100 none appear for the first 2100 seconds (35 minutes)
	/// of scaled game time.
	/// </summary>
	public static float interstitialDelayTimer = 2100f;

	/// <summary>
	/// StartDelayedRequests makes up to this many rewarded-video attempts, spaced requestIntervals
	/// seconds apart, after an initial pause of intialWait seconds.
	/// </summary>
	private static int requestAttempts = 3;

	private static float requestIntervals = 4f;

	private static float intialWait = 10f;

	private static Ad InterstitialAd
	{
		get
		{
			return interstitialAd;
		}
		set
		{
			if (interstitialAd != value)
			{
				interstitialAd = value;
			}
			// Raises onInterstitialChanged on every set, even when the value is unchanged; the
			// rewarded-video setter below raises its event only on a real change.
			if (onInterstitialChanged != null)
			{
				onInterstitialChanged();
			}
		}
	}

	public static bool HasInterstitialAd()
	{
		// In the editor this is always true, regardless of the cache.
		return interstitialAd != null || Application.isEditor;
	}

	private static Ad RewardedVideoAd
	{
		get
		{
			return rewardedVideoAd;
		}
		set
		{
			if (rewardedVideoAd != value)
			{
				rewardedVideoAd = value;
				if (onRewardedVideoAdChanged != null)
				{
					onRewardedVideoAdChanged();
				}
			}
		}
	}

	public static bool HasRewardedVideoAd()
	{
		return rewardedVideoAd != null || Application.isEditor;
	}

	private void Update()
	{
		// Time.deltaTime is scaled time, so the countdown pauses while Time.timeScale is 0.
		if (interstitialDelayTimer > 0f)
		{
			interstitialDelayTimer -= Time.deltaTime;
		}
	}

	private void Start()
	{
		// Keeps one instance. A later copy, such as one created when the scene reloads, destroys
		// itself before subscribing to anything.
		if (instance)
		{
			DestroyImmediate(gameObject);
			return;
		}
		// Each mission start tries to request an interstitial, subject to the guards in
		// RequestInterstitialAd.
		MissionEvents.onMissionStart += RequestInterstitialAd;
		FyberLogger.EnableLogging(false);
		instance = this;
		DontDestroyOnLoad(gameObject);
		string appID = "YOUR_FYBER_APP_ID";
		string securityToken = "YOUR_FYBER_SECURITY_TOKEN";
		// Manual precaching is selected, and ads are fetched through the explicit requester calls
		// in this class.
		Fyber.With(appID).WithManualPrecaching().WithSecurityToken(securityToken)
			.Start();
		Store.onStoreDataLoaded += OnStoreDataLoaded;
		Store.onVendorPurchaseComplete += OnPurchaseComplete;
		FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;
		FyberCallback.AdAvailable += OnAdAvailable;
		FyberCallback.AdNotAvailable += OnAdNotAvailable;
		FyberCallback.RequestFail += OnRequestFail;
		FyberCallback.AdStarted += OnAdStarted;
		FyberCallback.AdFinished += OnAdFinished;
		StartCoroutine(StartDelayedRequests());
	}

	private void OnStoreDataLoaded()
	{
		User.SetIap(Store.RealWorldPurchaseMade);
		User.SetIapAmount(Store.RealWorldUserValue);
	}

	public static void OnPurchaseComplete()
	{
		User.SetIap(Store.RealWorldPurchaseMade);
		User.SetIapAmount(Store.RealWorldUserValue);
	}

	public void OnNativeExceptionReceivedFromSDK(string message)
	{
		Debug.LogError(message, gameObject);
	}

	/// <summary>
	/// Timing trace: the first check comes at 10 s and each later one at least 4 s after the
	/// previous, plus any time spent waiting for an in-flight request. With 3 attempts, the last
	/// check comes no earlier than 18 s.
	/// </summary>
	private IEnumerator StartDelayedRequests()
	{
		yield return new WaitForSeconds(intialWait);
		int i = 0;
		while (i < requestAttempts)
		{
			if (i > 0)
			{
				yield return new WaitForSeconds(requestIntervals);
			}
			// Waiting for the flag to clear avoids sending a second request while one is still in
			// flight.
			while (requestingRewardedVideoAd)
			{
				yield return null;
			}
			// An attempt made while an ad is already cached sends nothing but still counts toward
			// requestAttempts.
			if (!HasRewardedVideoAd())
			{
				requestingRewardedVideoAd = true;
				RewardedVideoRequester.Create().NotifyUserOnCompletion(false).Request();
			}
			i++;
		}
	}

	private void OnAdAvailable(Ad ad)
	{
		switch (ad.AdFormat)
		{
		case AdFormat.INTERSTITIAL:
			InterstitialAd = ad;
			requestingInterstitialAd = false;
			break;
		case AdFormat.REWARDED_VIDEO:
			// Assigning through the property raises onRewardedVideoAdChanged for listeners such as
			// the mission-end coin bonus.
			RewardedVideoAd = ad;
			requestingRewardedVideoAd = false;
			break;
		}
	}

	private void OnAdNotAvailable(AdFormat adFormat)
	{
		switch (adFormat)
		{
		case AdFormat.INTERSTITIAL:
			InterstitialAd = null;
			requestingInterstitialAd = false;
			break;
		case AdFormat.REWARDED_VIDEO:
			RewardedVideoAd = null;
			requestingRewardedVideoAd = false;
			break;
		}
	}

	private bool Requesting()
	{
		return requestingInterstitialAd || requestingRewardedVideoAd;
	}

	/// <summary>
	/// The error is not matched to a format here, so both flags are cleared; a later call to either
	/// Request method can then send again.
	/// </summary>
	private void OnRequestFail(RequestError error)
	{
		requestingInterstitialAd = false;
		requestingRewardedVideoAd = false;
	}

	private void OnAdStarted(Ad ad)
	{
		switch (ad.AdFormat)
		{
		case AdFormat.INTERSTITIAL:
			UnityAnalyticsManager.TrackInterstitialStarted(currentPlacement);
			// Clears the cache because the ad has started, and listeners see the change.
			InterstitialAd = null;
			break;
		case AdFormat.REWARDED_VIDEO:
			UnityAnalyticsManager.TrackRewardedVideoStarted(currentPlacement);
			RewardedVideoAd = null;
			break;
		}
	}

	private void OnAdFinished(AdResult result)
	{
		// Closes the loading popup that StartRewardedVideoAd left on screen while the ad played.
		if (loadingPopup)
		{
			loadingPopup.Dismiss();
			loadingPopup = null;
		}
		switch (result.AdFormat)
		{
		case AdFormat.INTERSTITIAL:
			UnityAnalyticsManager.TrackInterstitialSuccess(currentPlacement);
			break;
		case AdFormat.REWARDED_VIDEO:
			// Requests the next rewarded video at once, whatever the outcome.
			RequestRewardedVideoAd();
			// CLOSE_FINISHED is treated as a completed view: it grants the reward and blocks
			// interstitials for interstitialDisabledTime. ERROR runs the error callback, and any
			// other message counts as skipped. Each callback is cleared after it runs, so it fires
			// at most once; the other two stay stored until the next ShowRewardedVideoAd replaces
			// them.
			if (result.Message == "CLOSE_FINISHED")
			{
				interstitialDelayTimer = interstitialDisabledTime;
				UnityAnalyticsManager.TrackRewardedVideoSuccess(currentPlacement);
				if (rewardCallback != null)
				{
					rewardCallback();
					rewardCallback = null;
				}
			}
			else if (result.Message == "ERROR")
			{
				UnityAnalyticsManager.TrackRewardedVideoFailed(currentPlacement);
				if (errorCallback != null)
				{
					errorCallback();
					errorCallback = null;
				}
			}
			else
			{
				UnityAnalyticsManager.TrackRewardedVideoSkipped(currentPlacement);
				if (cancelledCallback != null)
				{
					cancelledCallback();
					cancelledCallback = null;
				}
			}
			break;
		}
	}

	public static void RequestRewardedVideoAd()
	{
		// Does nothing while a request is pending or an ad is cached, so repeated calls send at
		// most one request.
		if (!requestingRewardedVideoAd && rewardedVideoAd == null)
		{
			requestingRewardedVideoAd = true;
			RewardedVideoRequester.Create().NotifyUserOnCompletion(false).Request();
		}
	}

	public static void RequestInterstitialAd()
	{
		// Any real-world purchase value above zero turns interstitials off for this user.
		if (Store.RealWorldUserValue > 0f)
		{
			return;
		}
		if (interstitialDelayTimer > 0f)
		{
			return;
		}
		if (!requestingInterstitialAd && interstitialAd == null)
		{
			requestingInterstitialAd = true;
			InterstitialRequester.Create().Request();
		}
	}

	public static void ShowInterstitialAd(string placement)
	{
		if (Store.RealWorldUserValue > 0f)
		{
			return;
		}
		if (interstitialDelayTimer > 0f)
		{
			return;
		}
		// When no ad is ready, this only starts a request and shows nothing; a later call can show
		// the ad once OnAdAvailable caches it.
		if (requestingInterstitialAd || interstitialAd == null)
		{
			if (!requestingInterstitialAd)
			{
				RequestInterstitialAd();
			}
		}
		else
		{
			currentPlacement = placement;
			if (Application.isEditor)
			{
				GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("Fake Interstitial Ad.\nPlacement = " + currentPlacement, string.Empty, null, string.Empty, null, true, false);
			}
			else if (InterstitialAd != null)
			{
				InterstitialAd.Start();
				// Clears the cache right after starting, so the next call finds no ad and requests
				// a new one.
				InterstitialAd = null;
			}
		}
	}

	/// <summary>
	/// Shows a loading popup. If no ad is cached, it requests one and waits until the request ends,
	/// the 15-second timer runs out or the user dismisses the popup. Three outcomes follow: an ad
	/// plays; or no ad arrived and the popup is still open, so a retry prompt appears whose NO runs
	/// cancelledCallback and YES calls TryRewardedVideoAgain; or the popup was dismissed, so
	/// cancelledCallback runs once and is cleared.
	/// </summary>
	private static IEnumerator StartRewardedVideoAd()
	{
		loadingPopup = GenericPopup.GetInstance("LoadingPopup", UIMenuManager.StackOptions.Pop);
		loadingPopup.Show(string.Empty, string.Empty, null, string.Empty, null, false, true);
		float timeoutTimer = 15f;
		if (rewardedVideoAd == null)
		{
			if (!requestingRewardedVideoAd)
			{
				RequestRewardedVideoAd();
			}
			while (requestingRewardedVideoAd && timeoutTimer > 0f && !loadingPopup.Dismissed)
			{
				timeoutTimer -= DeltaRealtime.deltaRealtime;
				yield return null;
			}
		}
		if (rewardedVideoAd != null)
		{
			// A second loading popup stays up while the ad starts; OnAdFinished dismisses it.
			loadingPopup = GenericPopup.GetInstance("LoadingPopup", UIMenuManager.StackOptions.Pop);
			loadingPopup.Show(string.Empty, string.Empty, null, string.Empty, null, false, false);
			rewardedVideoAd.Start();
			RewardedVideoAd = null;
		}
		else if (loadingPopup && !loadingPopup.Dismissed)
		{
			GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("Sorry, No videos were found.\n\nWould you like to try again?.", "NO", cancelledCallback, "YES", TryRewardedVideoAgain, false, false);
		}
		else
		{
			if (loadingPopup)
			{
				loadingPopup.Dismiss();
				loadingPopup = null;
			}
			if (cancelledCallback != null)
			{
				cancelledCallback();
				cancelledCallback = null;
			}
		}
	}

	public static void TryRewardedVideoAgain()
	{
		// Reuses the placement and callbacks stored by the last ShowRewardedVideoAd call.
		ShowRewardedVideoAd(currentPlacement, rewardCallback, cancelledCallback, errorCallback);
	}

	public static void ShowRewardedVideoAd(string placement, Action reward, Action cancelled, Action error)
	{
		// With no network, the callbacks are not stored and the popup's OK button runs error
		// directly.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("No internet connection.\n\nPlease connect to the internet and try again.", string.Empty, null, "OK", error, false, false);
		}
		else
		{
			UnityAnalyticsManager.TrackRewardedVideoAttempt(placement);
			currentPlacement = placement;
			rewardCallback = reward;
			cancelledCallback = cancelled;
			errorCallback = error;
			if (Application.isEditor)
			{
				instance.StartCoroutine(FakeVideoAd());
			}
			else
			{
				instance.StartCoroutine(StartRewardedVideoAd());
			}
		}
	}

	/// <summary>
	/// Editor-only simulation. After a 2-second loading popup, or sooner if the user dismisses it,
	/// holding T shows the cancelled prompt with a retry option; otherwise the OK button runs
	/// rewardCallback.
	/// </summary>
	private static IEnumerator FakeVideoAd()
	{
		GenericPopup popup = GenericPopup.GetInstance("LoadingPopup", UIMenuManager.StackOptions.Pop);
		popup.Show(string.Empty, string.Empty, null, string.Empty, null, false, true);
		float delay = 2f;
		while (delay > 0f && !popup.Dismissed)
		{
			delay -= DeltaRealtime.deltaRealtime;
			yield return null;
		}
		if (Input.GetKey(KeyCode.T))
		{
			GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("Fake video ad cancelled! Try Again?", "NO", cancelledCallback, "OK", TryRewardedVideoAgain, false, false);
		}
		else
		{
			GenericPopup.GetInstance(UIMenuManager.StackOptions.Pop).ShowPopupAndTranslate("Fake video ad finished.\n Reward granted!", string.Empty, null, "OK", rewardCallback, false, false);
		}
	}
}
