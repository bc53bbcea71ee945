/*
 * Drives the social-sharing part of the menus: it builds share text for tweets and wall posts
 * about the game or a score, awards a one-time coin bonus per network, and shows each network's
 * login state through materials. Start fills the coin labels and the pools of captions and
 * pictures, and looks up the level data that score text needs. Score sharing first writes its
 * texts into the score TextMesh fields with SetScoreText, then reads those same fields back to
 * build the message. The per-network award flags hold the bonus to once per network until a level
 * load calls ResetCoinRewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PriraRia.Analytics;

public class SocialNetworkSharing : MonoBehaviour {
	
	/// <summary>
	/// True once the bonus for this network has been paid; cleared by ResetCoinRewards on each
	/// level load.
	/// </summary>
	private bool facebookCoinsAwarded = false;
	private bool twitterCoinsAwarded = false;
	
	/// <summary>
	/// Coins added to the Wallet by each award, and the number shown on the coin labels.
	/// </summary>
	public int coinShareReward = 50;
	
	public UIMenu gameTweetMenu;
	
	public TextMesh gameTweetIntro;
	public TextMesh gameTweetGameTitle;
	public TextMesh gameTweetPlatform;
	public TextMesh gameTweetEnding;

	public UIMenu scoreTweetMenu;

	public TextMesh scoreTweetIntro;
	public TextMesh scoreTweetScore;
	public TextMesh scoreTweetGame;
	public TextMesh scoreTweetMode;
	public TextMesh scoreTweetMission;

	public Transform messageParent;
	/// <summary>
	/// Vertical gap used to centre the score message; modes other than Story lift messageParent by
	/// half of it.
	/// </summary>
	public float spacing = 4.5f;

	/// <summary>
	/// These label, icon and button arrays are indexed in parallel, so the icon and button arrays
	/// must be at least as long as the matching coin-text array.
	/// </summary>
	public TextMesh[] twitterCoinsText;
	public TextMesh[] facebookCoinsText;
	public Renderer[] twitterButtonIcon;
	public Renderer[] facebookButtonIcon;
	

	public Material twitterActive;
	public Material facebookActive;
	public Material twitterDisabled;
	public Material facebookDisabled;
	

	public UIElement[] twitterButton;
	public UIElement[] facebookButton;

	public Renderer[] twitterLoginToggle;
	public Renderer[] facebookLoginToggle;
	
	/// <summary>
	/// Filled only in Start; the share methods pick random entries from these lists.
	/// </summary>
	List<string> facebookShareGameMessages = new List<string>();
	List<string> facebookShareGameImages = new List<string> ();

	private PersistantLevelDataManager levelData;
	public string gameImagePath = string.Empty;
	
	private string androidLink = "http://play.google.com/store/apps/details?id=com.miteza.asmajormayhem";
	
	public	void		Start(){
		
		// With the default reward of 50, each label reads "+r50".
		for( int i = 0; i < twitterCoinsText.Length; ++i ) {
			if( twitterCoinsText[i] != null ) {
				twitterCoinsText[i].text = "+r" + coinShareReward.ToString();
			}
		}
		
		for( int i = 0; i < facebookCoinsText.Length; ++i ) {
			if( facebookCoinsText[i] != null ) {
				facebookCoinsText[i].text = "+r" + coinShareReward.ToString();
			}
		}
		
		levelData = PersistantLevelDataManager.GetInstance();
		
		facebookShareGameMessages.Add("I'm playing Major Mayhem, it's a blast!");
		facebookShareGameMessages.Add("One of the best rail shooters on mobile.");
		facebookShareGameMessages.Add("Major Mayhem is free! Have you tried it?");
		facebookShareGameMessages.Add("Give Major Mayhem a go, it's free!");
		facebookShareGameMessages.Add("Ninjas are going down!");
		facebookShareGameMessages.Add("Mad fun! Major Mayhem.");
		facebookShareGameMessages.Add("You won't regret this free game!");
		facebookShareGameMessages.Add("Pow pow! Ninja down!");
		facebookShareGameMessages.Add("Totally free, what have you got to lose?");
		facebookShareGameMessages.Add("Major Mayhem is free!");
		facebookShareGameMessages.Add("Can you save the world?");
		facebookShareGameMessages.Add("Can you save your girlfriend?");
		facebookShareGameMessages.Add("The world needs you!");
		facebookShareGameMessages.Add("Action packed! Major Mayhem.");
		facebookShareGameMessages.Add("The world needs you!");
		
		facebookShareGameImages.Add("http://www.gamestudio.example/appservices/images/iconfree175x175-75.png");
		facebookShareGameImages.Add("http://www.gamestudio.example/appservices/images/icon175x175-75.png");
		facebookShareGameImages.Add("http://www.gamestudio.example/appservices/images/204x132.png");
		facebookShareGameImages.Add("http://www.gamestudio.example/appservices/images/iconfree175x175-75.png");
	}
	
	/// <summary>
	/// A level load makes both share bonuses available again.
	/// </summary>
	void		OnLevelWasLoaded (int levelIndex) {
		ResetCoinRewards();
	}
	
	public void ResetCoinRewards() {
		facebookCoinsAwarded = false;
		twitterCoinsAwarded = false;
		
		// Shows the coin label, swaps in the active icon and re-enables the button for every slot.
		for( int i = 0; i < twitterCoinsText.Length; ++i ) {
			if( twitterCoinsText[i] != null ) {
				twitterCoinsText[i].renderer.enabled = true;
			}
			if( twitterButtonIcon[i] != null )	twitterButtonIcon[i].sharedMaterial = twitterActive;
			if( twitterButton[i] != null )		twitterButton[i].Enable();
		}
		
		for( int i = 0; i < facebookCoinsText.Length; ++i ) {
			if( facebookCoinsText[i] != null ) {
				facebookCoinsText[i].renderer.enabled = true;
			}
			if( facebookButtonIcon[i] != null )	facebookButtonIcon[i].sharedMaterial = facebookActive;
			if( facebookButton[i] != null )		facebookButton[i].Enable();
		}
	}

	public void AwardFacebookCoins() {
		// Guards against paying twice; the flag stays set until ResetCoinRewards runs.
		if( facebookCoinsAwarded ) {
			Debug.LogWarning("SocialNetworkSharing.AwardFacebookCoins(): Something has gone wrong somewhere. We shouldn't be able to award coins twice.");
			return;
		}

		Wallet.AddCoins(coinShareReward);
		facebookCoinsAwarded = true;
		// Hides the coin label, greys the icon and disables the button so the bonus cannot be
		// claimed again.
		for( int i = 0; i < facebookCoinsText.Length; ++i ) {
			if( facebookCoinsText[i] != null ) {
				facebookCoinsText[i].renderer.enabled = false;
			}
			if( facebookButtonIcon[i] != null ) facebookButtonIcon[i].sharedMaterial = facebookDisabled;
			if( facebookButton[i] != null ) 	facebookButton[i].Disable();
		}
		

	}

	public void AwardTwitterCoins() {
		// Same single-payment guard as the other network, with its own flag.
		if( twitterCoinsAwarded ) {
			Debug.LogWarning("SocialNetworkSharing.AwardTwitterCoins(): Something has gone wrong somewhere. We shouldn't be able to award coins twice.");
			return;
		}
		
		Wallet.AddCoins(coinShareReward);
		twitterCoinsAwarded = true;
		for( int i = 0; i < twitterCoinsText.Length; ++i ) {
			if( twitterCoinsText[i] != null ) {
				twitterCoinsText[i].renderer.enabled = false;
			}
			if( twitterButtonIcon[i] != null ) twitterButtonIcon[i].sharedMaterial = twitterDisabled;
			if( twitterButton[i] != null ) twitterButton[i].Disable();
		}
		

	}
	

	private	string	GetPlatformText() {
		string platformText = string.Empty;
		
		platformText = "on Android";
		
		return platformText;
	}
	
	private void SetGameText() {
		string defaultText = "right now,";
		string platformText = GetPlatformText() + ",";
		// GetPlatformText result plus a comma, for example "on Android,"; the default applies only
		// when that whole string is empty.
		if( platformText == string.Empty) platformText = defaultText;
		gameTweetPlatform.text = platformText;
	}
	
	public void BeginGameTweet() {
		// On these platforms the game opens a web page and reports the share achievement instead
		// of composing a tweet in game.
		if( Platforms.platform == Platform.MacAppStore || Platforms.platform == Platform.Standalone || Platforms.platform == Platform.Steam || Platforms.platform == Platform.Android )
		{
			LaunchWebPages.LaunchTwitterFeedStatic();

			InGameAchievementManager.ReportAchievement("share", 1);
		} else {
			SetGameText();
		
			// The platform line must be set before GetGameTweetText reads it back from the
			// TextMesh.
			RJTwitterManager.BeginTweet( gameTweetMenu, GetGameTweetText(), gameImagePath, false );
		}
	}

	private string GetGameTweetText() {
		string url = string.Empty;

		url = androidLink;
		// Drops the intro's first character and the ending's last character before joining with
		// spaces and the store link, so both TextMesh texts must be non-empty or Substring throws.
		return gameTweetIntro.text.Substring(1)
			+ " " + gameTweetGameTitle.text
				+ " " + gameTweetPlatform.text
				+ " " + gameTweetEnding.text.Substring(0, gameTweetEnding.text.Length-1)
				+ " " + url;
	}


	public void ShareGameOnTwitter() {
		string message = GetGameTweetText();
		// Logs the share to analytics before posting, whatever the post's outcome.
		AnalyticsManager.OnEventWithCustomParameter( "Social_Event", string.Empty, "Social Share Game", "Twitter" );
		RJTwitterManager.PostUpdate( message );
	}
	
	private void ShareGameOnFacebook() {
		// Same platform split as BeginGameTweet: these platforms open a web page and report the
		// achievement.
		if( Platforms.platform == Platform.MacAppStore || Platforms.platform == Platform.Standalone || Platforms.platform == Platform.Steam || Platforms.platform == Platform.Android )
		{
			LaunchWebPages.LaunchFacebookPageStatic();
			InGameAchievementManager.ReportAchievement("share", 1);
		} 
		else 
		{
			string url = string.Empty;
			string message = "Major Mayhem";
			// Random.Range with int arguments excludes its upper bound, so with four pictures the
			// index is 0, 1 or 2.
			string picture = facebookShareGameImages[UnityEngine.Random.Range(0, facebookShareGameImages.Count - 1)];
			string caption = "I'm playing Major Mayhem, it's a blast!";

			if( facebookShareGameMessages != null && facebookShareGameMessages.Count > 0 ) {
				// Same bound rule applies: with fifteen captions the index runs from 0 to 13.
				caption = facebookShareGameMessages[ UnityEngine.Random.Range(0, facebookShareGameMessages.Count - 1) ];
			}

			url = androidLink;

			string platformText = GetPlatformText();
			// Appends the platform, giving for example the title followed by " on Android".
			if( platformText != string.Empty ) message += " " + platformText;
			
			RJFacebookManager.ShowPostMessageDialogWithOptions( url, message, picture, caption );
		}
	}

	/// <summary>
	/// Uppercases the first character and lowercases the rest, so "mISSION" becomes "Mission"; an
	/// empty word yields an empty string.
	/// </summary>
	private string NameCaseSingleWord( string subject ) {
		string ret = string.Empty;
		if( subject.Length > 0 ) {
			ret = subject.Substring(0, 1).ToUpper();
		}
		if( subject.Length > 1 ) {
			ret += subject.Substring(1, subject.Length - 1).ToLower();
		}
		return ret;
	}

	private string NameCase(string subject) {
		string ret = string.Empty;
		// Splits on single spaces, so "THE DARK  forest" becomes "The Dark  Forest", keeping the
		// double space because the empty word between the spaces is preserved.
		string[] words = subject.Split(' ');
		for( int i = 0; i < words.Length; ++i ) {
			ret += NameCaseSingleWord( words[i] );
			if( i < words.Length - 1 )
				ret += " ";
		}
		return ret;
	}

	private void SetScoreText( int score, GameModes mode, int levelIndex ) {
		// Groups digits, for example 1234567 gives "1,234,567" with the current culture's
		// separator; zero formats as an empty string, hence the override on the next line.
		string scoreString = score.ToString("###,###,###,###,###");
		if( score == 0 ) scoreString = "0";

		scoreTweetScore.text = scoreString + " points";

		// Story mode fills two lines, chapter and level name; other modes fill only the mode line
		// and shift the block up to centre it.
		if( mode == GameModes.Story ) {
			messageParent.localPosition = Vector3.zero;

			string chapterName = levelData.GetChapterNameByLevelIndex( levelIndex );
			string levelName = levelData.GetFullLevelName( levelIndex );

			scoreTweetMode.text = NameCase(chapterName) + ",";
			// The trailing quote closes the quote begun in the intro text; GetScoreTweetText
			// strips it again.
			scoreTweetMission.text = NameCase(levelName) + "!\"";
		} else {
			Vector3 offset = new Vector3( 0, spacing * 0.5f, 0 );
			messageParent.localPosition = offset;

			scoreTweetMode.text = NameCase(GameModeManager.GetModeName( mode ) ) + " mode!";
			scoreTweetMission.text = string.Empty;
		}
	}

	public void BeginScoreTweet( int score, GameModes mode, int levelIndex ) {
		SetScoreText( score, mode, levelIndex );

		// The texts must be set first because GetScoreTweetText reads them back from the TextMesh
		// fields.
		RJTwitterManager.BeginTweet( scoreTweetMenu, GetScoreTweetText(), gameImagePath, true );
	}

	private string GetScoreTweetText() {
		string url = string.Empty;

		url = androidLink;

		// An empty mission line means a mode other than Story, so the last character is trimmed
		// from the mode line instead: "Survival mode!" becomes "Survival mode".
		if( scoreTweetMission.text != null && scoreTweetMission.text.Length > 0 ) {
			// In the Story branch the mode line keeps its comma, and the mission line loses its
			// final quote, so "Level One!\"" becomes "Level One!".
			return scoreTweetIntro.text.Substring(1)
				+ " " + scoreTweetScore.text
					+ " " + scoreTweetGame.text
					+ " " + scoreTweetMode.text
					+ " " + scoreTweetMission.text.Substring(0, scoreTweetMission.text.Length-1)
					+ " " + url;
		} else {
			return scoreTweetIntro.text.Substring(1)
				+ " " + scoreTweetScore.text
					+ " " + scoreTweetGame.text
					+ " " + scoreTweetMode.text.Substring(0, scoreTweetMode.text.Length-1)
					+ " " + url;
		}
	}

	private void ShareScoreOnTwitter( ) {
		string message = GetScoreTweetText();

		AnalyticsManager.OnEventWithCustomParameter( "Social_Event", string.Empty, "Social Share Score", "Twitter" );
		RJTwitterManager.PostUpdate( message );
	}

	public void ShareScoreOnFacebook( int score, GameModes mode, int levelIndex ) {
		
		SetScoreText( score, mode, levelIndex);

		string url = string.Empty;
		string message = "Major Mayhem";
		string picture = facebookShareGameImages[ UnityEngine.Random.Range(0, facebookShareGameImages.Count - 1) ];
		// Unlike the tweet text, the caption joins the TextMesh texts untrimmed, so the intro's
		// first character and the mission's closing quote stay in.
		string caption = scoreTweetIntro.text + " " + scoreTweetScore.text + " " + scoreTweetGame.text + " " + scoreTweetMode.text + " " + scoreTweetMission.text;

		url = androidLink;
	
		string platformText = GetPlatformText();
		if( platformText != string.Empty ) message += " " + platformText;

		// The extra true argument sets this call apart from the game share in ShareGameOnFacebook,
		// which omits it.
		RJFacebookManager.ShowPostMessageDialogWithOptions( url, message, picture, caption, true );

	}

	private void ShareAchievementOnTwitter( ) {
		// Posts a fixed text, the method's own name.
		RJTwitterManager.PostUpdate( "ShareAchievementOnTwitter" );
	}
	
	private void ShareAchievementOnFacebook( ) {
		RJFacebookManager.ShowPostMessageDialogWithOptions( string.Empty, string.Empty, string.Empty, "ShareAchievementOnFacebook" );
	}


	public void UpdateLoginToggles() {
		UpdateFacebookLoginToggle();
		UpdateTwitterLoginToggle();
	}


	public void UpdateFacebookLoginToggle() {
		// The icon shows the active material only while the session is valid; it is otherwise
		// disabled.
		Material mat = facebookDisabled;
		if( RJFacebookManager.IsSessionValid() )
			mat = facebookActive;
		
		for( int i = 0; i < facebookLoginToggle.Length; ++i ) {
			if( facebookLoginToggle[i] != null ) {
				facebookLoginToggle[i].sharedMaterial = mat;
			}
		}
	}

	public void UpdateTwitterLoginToggle() {
		Material mat = twitterDisabled;
		if( RJTwitterManager.IsLoggedIn() )
			mat = twitterActive;
		
		for( int i = 0; i < twitterLoginToggle.Length; ++i ) {
			if( twitterLoginToggle[i] != null ) {
				twitterLoginToggle[i].sharedMaterial = mat;
			}
		}
	}

	/// <summary>
	/// Only starts a logout or shows the login dialog; the toggle materials change when
	/// UpdateLoginToggles is called.
	/// </summary>
	public void ToggleFacebookLogin() {
		if( RJFacebookManager.IsSessionValid() )
			RJFacebookManager.Logout();
		else
			RJFacebookManager.ShowLoginDialog();
	}

	/// <summary>
	/// Same flow as the other network: the login state is read from the manager, and nothing here
	/// refreshes the toggles.
	/// </summary>
	public void ToggleTwitterLogin() {
		if( RJTwitterManager.IsLoggedIn() )
			RJTwitterManager.Logout();
		else
			RJTwitterManager.ShowLoginDialog();
	}
	
}
