/*
 * Checks social sharing: SocialNetworkSharing's menus, coin awards and login toggles, and how
 * RJFacebookManager and RJFacebookAndroid pass calls and events on. Load builds the UI, persistent
 * data and social network objects and runs one frame. Checks compare exact Host.log lines,
 * Wallet.coins, or which shared material a button or toggle shows.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SocialTests : EngineTest
{
	static SocialNetworkSharing Load()
	{
		GameObject ui = Scene.UIManagerPrefab();
		Object.Instantiate(ui);
		Object.Instantiate(Scene.PersistentDataPrefab());
		Object.Instantiate(Scene.SocialNetworkPrefab(ui.GetComponent<UIMenuManager>().menus));
		Host.Frame();
		return RJFacebookManager.GetInstance().GetComponent<SocialNetworkSharing>();
	}

	[Fact]
	public void FacebookCallsReachThePluginAndItsEventsOnlyWhileEnabled()
	{
		// Events are logged only while the manager is active: login logs FacebookLogin, but after
		// SetActive(false) the logout event logs nothing.
		RJFacebookManager manager = Load().GetComponent<RJFacebookManager>();
		manager.gameObject.SendMessage("OnEnable");
		RJFacebookManager.ShowLoginDialog();
		manager.gameObject.SetActive(false);
		RJFacebookManager.Logout();
		Assert.Single(Host.log, "Error: FacebookLogin()");
		Assert.DoesNotContain("Error: FacebookDidLogoutEvent()", Host.log);

		Host.log.Clear();
		RJFacebookAndroid android = new RJFacebookAndroid(manager, "app");
		android.OnEnable();
		android.ShowLoginDialog(new[] { "publish_stream" }, "url");
		Assert.Equal(32, android.GetSessionToken().Length);
		android.ExtendAccessToken();
		android.ShowPostMessageDialog();
		android.ShowDialog("apprequests", new Dictionary<string, string> { { "message", "Play" } });
		android.RestRequest("users.getInfo", "GET", new Dictionary<string, string>());
		android.Logout();

		Assert.False(android.IsSessionValid());
		// The extend-token line carries a varying suffix, so it is cut to its prefix before
		// comparing.
		Assert.Equal(new[] { "Log: FacebookAndroid.init", "Log: FacebookAndroid.login publish_stream", "Error: FacebookLogin()", "Log: facebookDidExtendTokenEvent",
			"Log: FacebookAndroid.showPostMessageDialog  |  |  | ", "Log: FacebookDialogCompleted: ", "Log: AnalyticsManager Social_Event  Social Share Game=Facebook", "Log: FacebookAndroid.showDialog apprequests 1",
			"Log: FacebookAndroid.restRequest GET users.getInfo 0", "Log: FacebookAndroid.logout", "Error: FacebookDidLogoutEvent()" },
			Host.log.ConvertAll(line => line.StartsWith("Log: facebookDidExtendTokenEvent") ? "Log: facebookDidExtendTokenEvent" : line));
	}

	[Fact]
	public void GameSharesPayOncePerNetworkUntilTheNextLevel()
	{
		// Each network pays 50 once per level. A second tweet only logs a warning, a Facebook
		// dialog that did not complete pays nothing, and the Facebook share after it brings the
		// total to 100. After LoadLevel the buttons are enabled again and a tweet pays 50 more,
		// for 150.
		SocialNetworkSharing sharing = Load();
		Assert.Equal("+r50", sharing.twitterCoinsText[0].text);

		sharing.BeginGameTweet();
		Assert.Same(UIMenuManager.GetInstance().GetUIMenuInstance(sharing.gameTweetMenu), UIMenuManager.GetInstance().CurrentMenu);
		Assert.Same(sharing.twitterActive, sharing.twitterLoginToggle[0].sharedMaterial);
		sharing.ShareGameOnTwitter();
		sharing.ShareGameOnTwitter();
		FacebookManager.dialogDidNotComplete();
		sharing.gameObject.SendMessage("ShareGameOnFacebook");

		Assert.Equal(100, Wallet.coins);
		Assert.True(Logged("Log: TwitterAndroid.postUpdate I'm playing this game on Android, and it's a blast! http://play.google.com/store/apps/details"));
		Assert.Contains("Log: AnalyticsManager Social_Event  Social Share Game=Facebook", Host.log);
		Assert.True(Logged("Warning: SocialNetworkSharing.AwardTwitterCoins()"));
		Assert.False(sharing.twitterButton[0].elementEnabled);
		Assert.Same(sharing.facebookDisabled, sharing.facebookButtonIcon[0].sharedMaterial);
		Assert.False(sharing.facebookCoinsText[0].renderer.enabled);

		Host.LoadLevel(2);
		Assert.True(sharing.facebookButton[0].elementEnabled);
		Assert.True(sharing.facebookCoinsText[0].renderer.enabled);
		sharing.ShareGameOnTwitter();
		Assert.Equal(150, Wallet.coins);
	}

	[Fact]
	public void OtherBuildsOpenThePagesAndReportTheShare()
	{
		SocialNetworkSharing sharing = Load();
		// On these four platforms both shares open a page instead, 4 pages each. Every share adds
		// one to Achievement.share, for 8, and no menu remains open.
		foreach (Platform platform in new[] { Platform.Android, Platform.Standalone, Platform.Steam, Platform.MacAppStore })
		{
			Platforms.platform = platform;
			sharing.BeginGameTweet();
			sharing.gameObject.SendMessage("ShareGameOnFacebook");
		}

		Assert.Equal(4, Host.log.FindAll(line => line == "Log: OpenURL http://www.gamestudio.example/twitter").Count);
		Assert.Equal(4, Host.log.FindAll(line => line == "Log: OpenURL http://www.gamestudio.example/facebook").Count);
		Assert.Equal(8, PlayerPrefs.GetInt("Achievement.share"));
		Assert.Null(UIMenuManager.GetInstance().CurrentMenu);
	}

	[Fact]
	public void ScoreSharesWriteTheScoreWithLevelOrMode()
	{
		SocialNetworkSharing sharing = Load();

		// Level 4 in Story mode reads as Tropics and Palm Down!. A Survival score of 1234567 is
		// written with thousands separators and the mode name, and the share pays 50.
		sharing.BeginScoreTweet(0, GameModes.Story, 4);
		Assert.Equal("0 points", sharing.scoreTweetScore.text);
		Assert.Equal("Tropics,", sharing.scoreTweetMode.text);
		Assert.Equal("Palm Down!\"", sharing.scoreTweetMission.text);
		Assert.Same(UIMenuManager.GetInstance().GetUIMenuInstance(sharing.scoreTweetMenu), UIMenuManager.GetInstance().CurrentMenu);

		sharing.ShareScoreOnFacebook(1234567, GameModes.Survival, 0);
		Assert.Equal(2.25f, sharing.messageParent.localPosition.y);
		Assert.EndsWith("| \"I scored 1,234,567 points in this game Survival mode! ", Host.log.Find(line => line.StartsWith("Log: FacebookAndroid.showPostMessageDialog")));
		Assert.Contains("Log: AnalyticsManager Social_Event  Social Share Score=Facebook", Host.log);
		Assert.Equal(50, Wallet.coins);
	}

	[Fact]
	public void LoginTogglesShowAndSwitchTheSessions()
	{
		SocialNetworkSharing sharing = Load();
		// Both toggles start disabled; each toggle call switches its session and material, and a
		// second call switches back.
		sharing.UpdateLoginToggles();
		Assert.Same(sharing.facebookDisabled, sharing.facebookLoginToggle[0].sharedMaterial);
		Assert.Same(sharing.twitterDisabled, sharing.twitterLoginToggle[0].sharedMaterial);

		sharing.ToggleFacebookLogin();
		sharing.ToggleTwitterLogin();
		Assert.Same(sharing.facebookActive, sharing.facebookLoginToggle[0].sharedMaterial);
		Assert.Same(sharing.twitterActive, sharing.twitterLoginToggle[0].sharedMaterial);

		sharing.ToggleFacebookLogin();
		sharing.ToggleTwitterLogin();
		Assert.Same(sharing.facebookDisabled, sharing.facebookLoginToggle[0].sharedMaterial);
		Assert.Same(sharing.twitterDisabled, sharing.twitterLoginToggle[0].sharedMaterial);
	}
}
