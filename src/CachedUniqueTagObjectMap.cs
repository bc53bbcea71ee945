using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds each uniquely tagged object once and keeps it until the next scene asks again.
/// </summary>
public static class CachedUniqueTagObjectMap
{
	static Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

	public static void AquireCachedObjects()
	{
		cache.Clear();
	}

	public static GameObject GetObject(string tag)
	{
		GameObject found;
		if (!cache.TryGetValue(tag, out found))
		{
			found = GameObject.FindWithTag(tag);
			cache[tag] = found;
		}
		return found;
	}
}
