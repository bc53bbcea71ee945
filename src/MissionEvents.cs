using System;

/// <summary>
/// Raised by the mission code.
/// </summary>
public static class MissionEvents
{
	public static Action onMissionStart;
	public static Action onMissionComplete;
}
