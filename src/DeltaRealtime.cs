using UnityEngine;

/// <summary>
/// Real seconds between the last two frames, whatever the time scale. The first frame it is read
/// after a pause in reading gives 0.
/// </summary>
public static class DeltaRealtime
{
	static int frame = -1;
	static float lastRealtime;
	static float delta;

	public static float deltaRealtime
	{
		get
		{
			if (Time.frameCount != frame)
			{
				delta = Time.frameCount == frame + 1 ? Time.realtimeSinceStartup - lastRealtime : 0;
				frame = Time.frameCount;
				lastRealtime = Time.realtimeSinceStartup;
			}
			return delta;
		}
	}
}
