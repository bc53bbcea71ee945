/*
 * Sends ad lifecycle events to Unity Analytics, where each public method fixes one event name and
 * passes the ad placement as the only parameter.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Reports each ad event with its placement.
/// </summary>
public static class UnityAnalyticsManager
{
	public static void TrackInterstitialStarted(string placement) { Track("interstitialStarted", placement); }
	public static void TrackInterstitialSuccess(string placement) { Track("interstitialSuccess", placement); }
	public static void TrackRewardedVideoPlacement(string placement) { Track("rewardedVideoPlacement", placement); }
	public static void TrackRewardedVideoPresented(string placement) { Track("rewardedVideoPresented", placement); }
	public static void TrackRewardedVideoAttempt(string placement) { Track("rewardedVideoAttempt", placement); }
	public static void TrackRewardedVideoStarted(string placement) { Track("rewardedVideoStarted", placement); }
	public static void TrackRewardedVideoSuccess(string placement) { Track("rewardedVideoSuccess", placement); }
	public static void TrackRewardedVideoFailed(string placement) { Track("rewardedVideoFailed", placement); }
	public static void TrackRewardedVideoSkipped(string placement) { Track("rewardedVideoSkipped", placement); }

	static void Track(string eventName, string placement)
	{
		// For example, TrackRewardedVideoSkipped("menu") sends "rewardedVideoSkipped" with
		// placement "menu"; the names are sent exactly as written, so changing a string changes
		// the reported event.
		Analytics.CustomEvent(eventName, new Dictionary<string, object> { { "placement", placement } });
	}
}
