using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine with the game's static state loaded anew.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Host.Reset(typeof(Wallet).Assembly);
	}

	/// <summary>
	/// A component on a new inactive object, so that its fields are set before it wakes on Activate.
	/// </summary>
	protected static T Add<T>(string name, Transform parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	protected static T Activate<T>(T component) where T : Component
	{
		component.gameObject.SetActive(true);
		return component;
	}

	protected static bool Logged(string start)
	{
		return Host.log.Exists(line => line.StartsWith(start));
	}
}

/// <summary>
/// Records the messages it receives.
/// </summary>
public class Recorder : MonoBehaviour
{
	public List<string> heard = new List<string>();

	void OnGroundEnter(GameObject ground) { heard.Add("enter " + ground.name); }
	void OnGroundExit(GameObject ground) { heard.Add("exit " + ground.name); }
	void OnChopperTriggerEnter() { heard.Add("chopper"); }
	void Hit(int damage, string by) { heard.Add(damage + " by " + by); }
	void PersistData() { heard.Add("persist"); }
}
