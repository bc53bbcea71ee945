/*
 * Opens the game's Twitter feed and Facebook page with Application.OpenURL.
 */
using UnityEngine;

public static class LaunchWebPages
{
	public static void LaunchTwitterFeedStatic()
	{
		Application.OpenURL("http://www.gamestudio.example/twitter");
	}

	public static void LaunchFacebookPageStatic()
	{
		Application.OpenURL("http://www.gamestudio.example/facebook");
	}
}
