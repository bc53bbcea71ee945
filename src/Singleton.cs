using UnityEngine;

/// <summary>
/// Keeps the live instance of a manager, set in Awake and kept across level loads, as SharedParticles
/// does.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	static T instance;

	public static T GetInstance()
	{
		return instance;
	}

	public static bool InstanceExists()
	{
		return instance != null;
	}

	protected virtual void Awake()
	{
		instance = (T)this;
		DontDestroyOnLoad(gameObject);
	}
}
