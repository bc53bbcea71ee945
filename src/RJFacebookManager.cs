/*
 * Puts a platform Facebook object, created for Android in Awake, behind static calls that go
 * through the singleton instance, and turns the platform's callbacks into login toggle updates, an
 * analytics event and a coin award on the SocialNetworkSharing component beside it.
 */
using PriraRia.Analytics;
using UnityEngine;

/// <summary>
/// Facebook for the game, beside SocialNetworkSharing: a completed post pays its share coins.
/// </summary>
public class RJFacebookManager : Singleton<RJFacebookManager>
{
	const string appID = "YOUR_FACEBOOK_APP_ID";

	RJFacebookPlatform platform;
	bool scorePost;

	protected override void Awake()
	{
		base.Awake();
		// The platform object is created in Awake so it already exists when OnEnable forwards to
		// it.
		platform = new RJFacebookAndroid(this, appID);
	}

	void OnEnable()
	{
		platform.OnEnable();
	}

	void OnDisable()
	{
		platform.OnDisable();
	}

	public static void ShowLoginDialog()
	{
		GetInstance().platform.ShowLoginDialog();
	}

	public static void Logout()
	{
		GetInstance().platform.Logout();
	}

	public static bool IsSessionValid()
	{
		return GetInstance().platform.IsSessionValid();
	}

	public static void ShowPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		ShowPostMessageDialogWithOptions(link, linkName, linkToImage, caption, false);
	}

	public static void ShowPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption, bool isScore)
	{
		// The flag is kept until the post completes, where it picks the analytics label; the
		// four-argument overload always reports a game share.
		GetInstance().scorePost = isScore;
		GetInstance().platform.ShowPostMessageDialogWithOptions(link, linkName, linkToImage, caption);
	}

	public void OnFacebookLoggedIn()
	{
		// SocialNetworkSharing must be on the same object, and Scene's SocialNetworkPrefab adds
		// both components to one prefab.
		GetComponent<SocialNetworkSharing>().UpdateFacebookLoginToggle();
	}

	public void OnFacebookLoggedFailed(string error)
	{
	}

	public void OnFacebookLoggedOut()
	{
		GetComponent<SocialNetworkSharing>().UpdateFacebookLoginToggle();
	}

	public void OnFacebookPostCompleted()
	{
		AnalyticsManager.OnEventWithCustomParameter("Social_Event", string.Empty, scorePost ? "Social Share Score" : "Social Share Game", "Facebook");
		GetComponent<SocialNetworkSharing>().AwardFacebookCoins();
	}

	public void OnFacebookPostCompletedWithURL(string url)
	{
		OnFacebookPostCompleted();
	}

	public void OnFacebookPostNotCompleted()
	{
	}
}
