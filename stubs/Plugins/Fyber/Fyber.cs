// Stand-in for the Fyber ad SDK. As the real SDK does, it answers on a later frame through the
// callback object that Start creates: a request is filled, and a started ad plays to its end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
	public enum AdFormat
	{
		INTERSTITIAL,
		REWARDED_VIDEO
	}

	public class RequestError
	{
	}

	public class AdResult
	{
		public AdFormat AdFormat;
		public string Message;
	}

	public class Ad
	{
		public AdFormat AdFormat;

		public void Start()
		{
			Debug.Log("Fyber Ad.Start " + AdFormat);
			if (FyberCallback.AdStarted != null)
				FyberCallback.AdStarted(this);
			FyberCallbackHandler.Later(() => FyberCallback.AdFinished?.Invoke(new AdResult { AdFormat = AdFormat, Message = "CLOSE_FINISHED" }));
		}
	}

	public static class FyberCallback
	{
		public static Action<string> NativeError;
		public static Action<Ad> AdAvailable;
		public static Action<AdFormat> AdNotAvailable;
		public static Action<RequestError> RequestFail;
		public static Action<Ad> AdStarted;
		public static Action<AdResult> AdFinished;
	}

	/// <summary>
	/// The callback object: sends the SDK's answers on a frame after the one that asked.
	/// </summary>
	public class FyberCallbackHandler : MonoBehaviour
	{
		static FyberCallbackHandler instance;
		List<KeyValuePair<int, Action>> answers = new List<KeyValuePair<int, Action>>();

		internal static void Start(GameObject go)
		{
			instance = go.AddComponent<FyberCallbackHandler>();
		}

		internal static void Later(Action answer)
		{
			if (instance != null)
				instance.answers.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
		}

		internal static void Fill(AdFormat format)
		{
			Debug.Log("Fyber request " + format);
			// Every request is filled, and AdNotAvailable and RequestFail are never called, while
			// the real SDK calls them when no ad is available or a request fails.
			Later(() => FyberCallback.AdAvailable?.Invoke(new Ad { AdFormat = format }));
		}

		void Update()
		{
			foreach (KeyValuePair<int, Action> answer in answers.ToArray())
			{
				if (answer.Key < Time.frameCount)
				{
					answers.Remove(answer);
					answer.Value();
				}
			}
		}
	}

	public class Fyber
	{
		public static Fyber With(string appId)
		{
			// The app id and the With options are ignored, while the real SDK is configured by
			// them before Start.
			return new Fyber();
		}

		public Fyber WithManualPrecaching()
		{
			return this;
		}

		public Fyber WithSecurityToken(string securityToken)
		{
			return this;
		}

		public void Start()
		{
			Debug.Log("Fyber.Start");
			GameObject go = new GameObject("FyberCallbackHandler");
			UnityEngine.Object.DontDestroyOnLoad(go);
			FyberCallbackHandler.Start(go);
		}
	}

	public static class FyberLogger
	{
		public static void EnableLogging(bool enable)
		{
		}
	}

	public class RewardedVideoRequester
	{
		public static RewardedVideoRequester Create()
		{
			return new RewardedVideoRequester();
		}

		public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
		{
			return this;
		}

		public void Request()
		{
			FyberCallbackHandler.Fill(AdFormat.REWARDED_VIDEO);
		}
	}

	public class InterstitialRequester
	{
		public static InterstitialRequester Create()
		{
			return new InterstitialRequester();
		}

		public void Request()
		{
			FyberCallbackHandler.Fill(AdFormat.INTERSTITIAL);
		}
	}

	public static class User
	{
		public static bool iap;
		public static float iapAmount;

		public static void SetIap(bool value)
		{
			iap = value;
		}

		public static void SetIapAmount(float value)
		{
			iapAmount = value;
		}
	}
}
