// Stand-in for the Facebook plugin's event manager: its methods are the answers Facebook sends, and
// each raises its event.
using System;

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action loggedOutEvent;
	public static event Action<DateTime> accessTokenExtendedEvent;
	public static event Action sessionInvalidatedEvent;
	public static event Action dialogCompletedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action dialogDidNotCompleteEvent;
	public static event Action<string> dialogFailedEvent;
	public static event Action<object> customRequestReceivedEvent;
	public static event Action<string> customRequestFailedEvent;

	public static void loginSucceeded() { if (loginSucceededEvent != null) loginSucceededEvent(); }
	public static void loggedOut() { if (loggedOutEvent != null) loggedOutEvent(); }
	public static void accessTokenExtended(DateTime expiry) { if (accessTokenExtendedEvent != null) accessTokenExtendedEvent(expiry); }
	public static void dialogCompleted() { if (dialogCompletedEvent != null) dialogCompletedEvent(); }
	/// <summary>
	/// Nothing here raises the other events, so they never fire, unlike the plugin, where
	/// Facebook's answers raise each of them.
	/// </summary>
	public static void dialogDidNotComplete() { if (dialogDidNotCompleteEvent != null) dialogDidNotCompleteEvent(); }
}
