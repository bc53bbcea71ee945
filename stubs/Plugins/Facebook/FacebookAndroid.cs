// Stand-in for the Facebook plugin for Android. Login makes a session and logout ends it; the token
// and its extension come from the session; a post dialog completes. Each call goes to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	static string accessToken;
	static DateTime expiry;

	public static void init(string appId)
	{
		Debug.Log("FacebookAndroid.init");
	}

	public static void login()
	{
		loginWithRequestedPermissions(new string[0]);
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		loginWithRequestedPermissions(permissions, null);
	}

	public static void loginWithRequestedPermissions(string[] permissions, string url)
	{
		Debug.Log("FacebookAndroid.login " + string.Join(",", permissions));
		accessToken = Guid.NewGuid().ToString("N");
		expiry = DateTime.Now.AddDays(60);
		// The login event fires before this call returns, with no login screen, and the
		// permissions and url are ignored; the real plugin reports back later, after the user has
		// acted.
		FacebookManager.loginSucceeded();
	}

	public static bool isSessionValid()
	{
		return accessToken != null;
	}

	public static string getAccessToken()
	{
		return accessToken;
	}

	public static void extendAccessToken()
	{
		if (accessToken != null)
		{
			expiry = DateTime.Now.AddDays(60);
			FacebookManager.accessTokenExtended(expiry);
		}
	}

	public static void logout()
	{
		Debug.Log("FacebookAndroid.logout");
		accessToken = null;
		FacebookManager.loggedOut();
	}

	public static void showPostMessageDialog()
	{
		showPostMessageDialogWithOptions(string.Empty, string.Empty, string.Empty, string.Empty);
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Debug.Log("FacebookAndroid.showPostMessageDialog " + link + " | " + linkName + " | " + linkToImage + " | " + caption);
		FacebookManager.dialogCompleted();
	}

	public static void showDialog(string dialogType, Dictionary<string, string> parameters)
	{
		Debug.Log("FacebookAndroid.showDialog " + dialogType + " " + parameters.Count);
	}

	public static void restRequest(string restMethod, string httpMethod, Dictionary<string, string> parameters)
	{
		Debug.Log("FacebookAndroid.restRequest " + httpMethod + " " + restMethod + " " + parameters.Count);
	}
}
