// Stand-in for the Twitter plugin: the login dialog logs the player in, and a post goes out only
// while logged in. Each post goes to the log.
using UnityEngine;

public static class TwitterAndroid
{
	static bool loggedIn;

	public static void showLoginDialog()
	{
		loggedIn = true;
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	public static void logout()
	{
		loggedIn = false;
	}

	/// <summary>
	/// True when the post went out.
	/// </summary>
	public static bool postUpdate(string status)
	{
		Debug.Log("TwitterAndroid.postUpdate " + status);
		return loggedIn;
	}
}
