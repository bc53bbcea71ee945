// Stand-in for the engine's own part (UnityEngine), which no script calls: it owns the scene, sends
// the engine's messages, runs frames, coroutines and Invokes, makes prefabs and copies them, and
// resets everything. The example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Host
	{
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public string method; public float at; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();

		/// <summary>Every line the engine's log printed since the last Reset.</summary>
		public static List<string> log = new List<string>();

		/// <summary>A prefab, or a child of one: outside the scene, so its components get no messages.</summary>
		public static GameObject Prefab(string name, Transform parent = null)
		{
			GameObject go = new GameObject(name) { prefab = parent == null };
			go.transform.parent = parent;
			return go;
		}

		/// <summary>Runs one frame: Start before a component's first Update, then Update, then due coroutines and Invokes.</summary>
		public static void Frame(float step = 1 / 30f)
		{
			Time.frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && !b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && b.started)
					Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (r.owner == null)
					routines.Remove(r);
				else if (Time.frameCount > r.frame && Time.time >= r.at)
					Step(r);
			Input.tapped = false;
		}

		public static void Run(float seconds, float step = 1 / 30f)
		{
			for (float t = 0; t < seconds; t += step)
				Frame(step);
		}

		public static void Hold(KeyCode key, bool down)
		{
			if (down) Input.held.Add(key); else Input.held.Remove(key);
		}

		/// <summary>The player taps the screen at position during the next frame.</summary>
		public static void Tap(Vector3 position)
		{
			Input.tapped = true;
			Input.mousePosition = position;
		}

		/// <summary>Sends a message to every active object, as the engine does for pauses and level loads.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					Send(go, message, value);
		}

		public static void Pause(bool pause) { Broadcast("OnApplicationPause", pause); }

		/// <summary>Loads another level: what was not kept with DontDestroyOnLoad goes.</summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.prefab && !go.kept)
					Destroy(go);
			Broadcast("OnLevelWasLoaded", index);
		}

		/// <summary>Empties the engine and reloads the static state of the given assemblies, as entering play mode does.</summary>
		public static void Reset(params Assembly[] game)
		{
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			log.Clear();
			PlayerPrefs.prefs.Clear();
			Input.held.Clear();
			Input.tapped = false;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			AudioListener.pause = false;
			Application.isEditor = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Random.random = new System.Random(0);
			HashSet<Type> types = new HashSet<Type>();
			foreach (Assembly a in game)
				foreach (Type type in a.GetTypes())
					for (Type t = type; t != null && t.Assembly == a; t = t.BaseType)
						if (!t.ContainsGenericParameters)
							types.Add(t);
			foreach (Type t in types)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, null);
			foreach (Assembly a in game)
			{
				DynamicMethod reload = new DynamicMethod("Reload", null, Type.EmptyTypes, a.ManifestModule, true);
				ILGenerator il = reload.GetILGenerator();
				foreach (Type t in types)
					if (t.Assembly == a && t.TypeInitializer != null)
						il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				reload.Invoke(null, null);
			}
		}

		internal static void Print(string kind, object message)
		{
			string line = kind + ": " + message;
			log.Add(line);
			Console.WriteLine(line);
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static Component Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			if (c is MonoBehaviour b)
			{
				behaviours.Add(b);
				if (go.activeInHierarchy)
					Wake(b);
			}
			return c;
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && !b.destroyed)
				Call(b, "OnEnable", null);
		}

		/// <summary>Awake and OnEnable, or OnDisable, through an object and its active children.</summary>
		internal static void Enable(GameObject go, bool on)
		{
			if (!go.active)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b)
				{
					if (on) Wake(b); else if (b.enabled) Call(b, "OnDisable", null);
				}
			foreach (Transform child in go.transform.children.ToArray())
				Enable(child.gameObject, on);
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Remove(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
				return;
			}
			bool live = go.activeInHierarchy;
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			foreach (Component c in go.components.ToArray())
				Remove(c, live);
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		static void Remove(Component c, bool live)
		{
			if (c is MonoBehaviour b)
			{
				if (live && b.enabled)
					Call(b, "OnDisable", null);
				if (b.awoken)
					Call(b, "OnDestroy", null);
				behaviours.Remove(b);
			}
			c.destroyed = true;
		}

		/// <summary>
		/// Copies an object and its children with their components' public fields; references to
		/// anything inside the original point at the copy.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			if (position != null)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			copy.prefab = false;
			if (copy.activeInHierarchy)
				Enable(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name) { prefab = true, tag = original.tag, active = original.active };
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components)
				if (!(c is Transform))
					map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform.children)
			{
				GameObject childCopy = Copy(child.gameObject, map);
				childCopy.prefab = false;
				childCopy.transform.parent = go.transform;
			}
			return go;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Array array)
			{
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			return value;
		}

		/// <summary>Calls a message on every script of an active object; true when one received it.</summary>
		internal static bool Send(GameObject go, string message, object value)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					received |= c is MonoBehaviour b && Call(b, message, value);
			return received;
		}

		internal static void Require(bool received, string message, SendMessageOptions options)
		{
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + message + " has no receiver!");
		}

		/// <summary>Calls a method of any access with no or one parameter; an exception is logged, as the engine does.</summary>
		static bool Call(MonoBehaviour b, string method, object value)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length <= 1)
					{
						try
						{
							m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
						}
						catch (TargetInvocationException e)
						{
							Debug.LogError(e.InnerException);
						}
						return true;
					}
			return false;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			routines.Add(new Routine { owner = owner, method = method, at = Time.time + time, frame = Time.frameCount });
		}

		static void Step(Routine r)
		{
			if (r.method != null || !r.steps.MoveNext())
			{
				routines.Remove(r);
				if (r.method != null)
					Call(r.owner, r.method, null);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.at = wait == null ? 0 : Time.time + wait.seconds;
			r.frame = Time.frameCount;
		}
	}
}
