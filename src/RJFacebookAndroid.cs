/*
 * Connects an RJFacebookManager to the static FacebookAndroid and FacebookManager API on Android.
 * The public methods pass calls straight through to FacebookAndroid, and results come back later
 * as FacebookManager events. OnEnable must run before any callbacks can reach the manager. The
 * handlers log the event, then call the matching RJFacebookManager method. Token extension and
 * custom request results are logged only.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class RJFacebookAndroid : RJFacebookPlatform
{
	/// <summary>
	/// Receives every login, logout and dialog result that the handlers pass on.
	/// </summary>
	RJFacebookManager facebookManager;
	
	
	/// <summary>
	/// Records whether the handlers are currently attached to the FacebookManager events, so they
	/// are added at most once and only removed when present.
	/// </summary>
	bool enabled;
	bool debugLogging = true;
	
	
	public RJFacebookAndroid( RJFacebookManager _manager, string appID )
	{
		facebookManager = _manager;
		// Initialises the plugin as soon as the object is built, before any login or dialog call
		// is made through it.
		FacebookAndroid.init( appID );
	}
	
	
	#region Public methods
	
	
	public void ShowLoginDialog()
	{
		FacebookAndroid.login();
	}
	
	
	public void ShowLoginDialog( string[] permissions )
	{
		FacebookAndroid.loginWithRequestedPermissions( permissions );
	}
	
	
	public void ShowLoginDialog( string[] permissions, string url )
	{
		FacebookAndroid.loginWithRequestedPermissions( permissions, url );
	}
	
	
	public bool IsSessionValid()
	{
		return FacebookAndroid.isSessionValid();
	}
	
	
	public string GetSessionToken()
	{
		return FacebookAndroid.getAccessToken();
	}
	
	
	public void ExtendAccessToken()
	{
		FacebookAndroid.extendAccessToken();
	}
	
	
	public void Logout()
	{
		FacebookAndroid.logout();
	}
	
	
	public void ShowPostMessageDialog()
	{
		FacebookAndroid.showPostMessageDialog();
	}
	
	
	public void ShowPostMessageDialogWithOptions( string link, string linkName, string linkToImage, string caption )
	{
		FacebookAndroid.showPostMessageDialogWithOptions( link, linkName, linkToImage, caption );
	}
	
	
	public void ShowDialog( string dialogType, Dictionary<string,string> parameters )
	{
		FacebookAndroid.showDialog( dialogType, parameters );
	}

	
	public void RestRequest( string restMethod, string httpMethod, Dictionary<string,string> parameters )
	{
		FacebookAndroid.restRequest(restMethod, httpMethod, parameters);
	}
		
	#endregion
	
	
	
	#region Event Registration
	
	public void OnEnable()
	{
		// Without this guard, a second OnEnable would add every handler again, and each event
		// would then call the manager twice.
		if( !enabled )
		{
			FacebookManager.loginSucceededEvent += FacebookLogin;
			FacebookManager.loginFailedEvent += FacebookLoginFailed;
			FacebookManager.loggedOutEvent += FacebookLogoutEvent;
			
			FacebookManager.accessTokenExtendedEvent += FacebookExtendTokenEvent;
			FacebookManager.sessionInvalidatedEvent += FacebookSessionInvalidatedEvent;
			
			FacebookManager.dialogCompletedEvent += FacebookDialogCompleted;
			FacebookManager.dialogCompletedWithUrlEvent += FacebookDialogCompletedWithUrl;
			FacebookManager.dialogDidNotCompleteEvent += FacebookDialogDidNotComplete;
			FacebookManager.dialogFailedEvent += FacebookDialogFailed;
			
			FacebookManager.customRequestReceivedEvent += FacebookCustomRequestReceived;
			FacebookManager.customRequestFailedEvent += FacebookCustomRequestFailed;
			
		}
		
		enabled = true;
	}
	
	
	public void OnDisable()
	{
		// Removes exactly the handlers that OnEnable added. The events are static and hold a
		// reference to this object, so it stays reachable and keeps receiving callbacks until this
		// runs.
		if( enabled )
		{
			FacebookManager.loginSucceededEvent -= FacebookLogin;
			FacebookManager.loginFailedEvent -= FacebookLoginFailed;
			FacebookManager.loggedOutEvent -= FacebookLogoutEvent;
			
			FacebookManager.accessTokenExtendedEvent -= FacebookExtendTokenEvent;
			FacebookManager.sessionInvalidatedEvent -= FacebookSessionInvalidatedEvent;
			
			FacebookManager.dialogCompletedEvent -= FacebookDialogCompleted;
			FacebookManager.dialogCompletedWithUrlEvent -= FacebookDialogCompletedWithUrl;
			FacebookManager.dialogDidNotCompleteEvent -= FacebookDialogDidNotComplete;
			FacebookManager.dialogFailedEvent -= FacebookDialogFailed;
			
			FacebookManager.customRequestReceivedEvent -= FacebookCustomRequestReceived;
			FacebookManager.customRequestFailedEvent -= FacebookCustomRequestFailed;
		}		
	
		enabled = false;
	}
	#endregion
	
	
	
	#region Event Handlers
	void FacebookLogin()
	{
		if(debugLogging)
			Debug.LogError( "FacebookLogin()") ;
		
		
		facebookManager.OnFacebookLoggedIn();
	}
	
	
	void FacebookLoginFailed( string error )
	{
		if(debugLogging)
			Debug.LogError( "FacebookLoginFailed(): " + error ) ;
		
		
		facebookManager.OnFacebookLoggedFailed( error );
	}
	
	void FacebookLogoutEvent()
	{
		if(debugLogging)
			Debug.LogError( "FacebookDidLogoutEvent()");
		
		
		facebookManager.OnFacebookLoggedOut();
	}
	
	
	void FacebookExtendTokenEvent( DateTime newExpiry )
	{
		if(debugLogging)
			Debug.Log( "facebookDidExtendTokenEvent: " + newExpiry);
	}
	
	
	void FacebookSessionInvalidatedEvent()
	{
		if(debugLogging)
			Debug.LogError( "FacebookSessionInvalidatedEvent()" );
		
		
		// An invalidated session is reported to the manager as a plain logout, so it takes the
		// same path as a user logout.
		facebookManager.OnFacebookLoggedOut();
	}
	
	
	void FacebookDialogCompleted()
	{
		if(debugLogging)
			Debug.Log( "FacebookDialogCompleted: " );
		
		
		facebookManager.OnFacebookPostCompleted();
	}
	
	
	void FacebookDialogCompletedWithUrl( string url )
	{
		if(debugLogging)
			Debug.Log( "FacebookDialogCompletedWithUrl: " + url );
		
		
		facebookManager.OnFacebookPostCompletedWithURL( url );
	}
	
	
	void FacebookDialogDidNotComplete()
	{
		if(debugLogging)
			Debug.Log( "FacebookDialogDidntComplete: " );
		
		
		facebookManager.OnFacebookPostNotCompleted();
	}
	
	
	void FacebookDialogFailed( string error )
	{
		if(debugLogging)
			Debug.Log( "FacebookDialogFailed: " + error );
		
		
		// A failed dialog is reported the same way as a cancelled one, and the error text only
		// reaches the log.
		facebookManager.OnFacebookPostNotCompleted();
	}
	
	
	/// <summary>
	/// The received object is not used or passed on, so custom request results never reach
	/// RJFacebookManager.
	/// </summary>
	void FacebookCustomRequestReceived( object obj )
	{
		if(debugLogging)
			Debug.Log( "facebookReceivedCustomRequest" );
	}
	
	
	
	void FacebookCustomRequestFailed( string error )
	{
		if(debugLogging)
			Debug.Log( "facebookCustomRequestFailed failed: " + error );
	}
		
	#endregion
	
}
