using UnityEngine;

/// <summary>
/// Twitter for the game, beside SocialNetworkSharing: a post that goes out pays its share coins.
/// </summary>
public class RJTwitterManager : Singleton<RJTwitterManager>
{
	/// <summary>
	/// Opens the tweet menu, whose button posts; asks for a login first when there is no session.
	/// </summary>
	public static void BeginTweet(UIMenu menu, string text, string imagePath, bool isScore)
	{
		if (!IsLoggedIn())
			ShowLoginDialog();
		UIMenuManager.GetInstance().PushMenu(menu, UIMenuManager.StackOptions.Push);
	}

	public static void PostUpdate(string message)
	{
		if (TwitterAndroid.postUpdate(message))
			GetInstance().GetComponent<SocialNetworkSharing>().AwardTwitterCoins();
	}

	public static bool IsLoggedIn()
	{
		return TwitterAndroid.isLoggedIn();
	}

	public static void Logout()
	{
		TwitterAndroid.logout();
		GetInstance().GetComponent<SocialNetworkSharing>().UpdateTwitterLoginToggle();
	}

	public static void ShowLoginDialog()
	{
		TwitterAndroid.showLoginDialog();
		GetInstance().GetComponent<SocialNetworkSharing>().UpdateTwitterLoginToggle();
	}
}
