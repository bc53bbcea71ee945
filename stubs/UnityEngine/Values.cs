// Stand-in for the engine's value types and static services (UnityEngine) that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Rotates about z, then x, then y, as the engine does; angles in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so every run draws the same sequence in this stub; Unity seeds its
		/// generator differently each run.
		/// </summary>
		internal static System.Random random = new System.Random(0);

		/// <summary>max is excluded, as in the engine.</summary>
		public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }

		/// <summary>Both ends included.</summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime, time, realtimeSinceStartup, timeScale = 1;
		public static int frameCount;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static bool isEditor;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// This stub only logs the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print("Log", message); }
		public static void Log(object message, Object context) { Host.Print("Log", message); }
		public static void LogWarning(object message) { Host.Print("Warning", message); }
		public static void LogWarning(object message, Object context) { Host.Print("Warning", message); }
		public static void LogError(object message) { Host.Print("Error", message); }
		public static void LogError(object message, Object context) { Host.Print("Error", message); }
	}

	public enum KeyCode { None, T }

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static bool tapped;

		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine { }

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		/// <summary>
		/// Does nothing here, since values live only in the in-memory dictionary; Unity writes
		/// PlayerPrefs to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string text = "Analytics " + customEventName;
			foreach (KeyValuePair<string, object> pair in eventData)
				text += " " + pair.Key + "=" + pair.Value;
			// Logs the event as one line instead of sending it to the Analytics service as Unity
			// does.
			Debug.Log(text);
		}
	}
}
