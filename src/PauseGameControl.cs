/*
 * Freezes or resumes game time, while audio pauses separately by its own flag.
 */
using UnityEngine;

public static class PauseGameControl
{
	public static void PauseStatic(bool pause, bool pauseAudio)
	{
		Time.timeScale = pause ? 0 : 1;
		AudioListener.pause = pauseAudio;
	}
}
