// The start: the engine's part and no more. It loads the game's scene, runs the frame loop in the
// editor's play mode for a fixed time and prints the engine's log as it goes.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Application.isEditor = true;
		Scene.Load();
		Host.Run(2);
		// The player taps away the promotion shown at launch.
		Host.Tap(new Vector3(100, 100, 0));
		Host.Run(18);
		Console.WriteLine("Ran " + Time.frameCount + " frames, " + Time.time + " s.");
	}
}
