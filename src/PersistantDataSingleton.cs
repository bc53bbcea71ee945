using UnityEngine;

/// <summary>
/// The data kept across levels.
/// </summary>
public class PersistantDataSingleton : Singleton<PersistantDataSingleton>
{
	void PersistData()
	{
		PlayerPrefs.Save();
	}
}
