// Stand-in for the analytics library of the game's maker, which is not here: it prints each event.
using UnityEngine;

namespace PriraRia.Analytics
{
	public class AnalyticsManager : MonoBehaviour
	{
		static AnalyticsManager instance;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		public static bool InstanceExists()
		{
			return instance != null;
		}

		public static void OnEventWithCustomParameter(string eventName, string description, string parameterName, string parameterValue)
		{
			Debug.Log("AnalyticsManager " + eventName + " " + description + " " + parameterName + "=" + parameterValue);
		}
	}
}
