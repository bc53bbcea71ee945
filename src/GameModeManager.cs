/// <summary>
/// Holds the game mode and the level a game starts from.
/// </summary>
public static class GameModeManager
{
	public static GameModes gameMode = GameModes.Story;
	public static int initialLevel;

	public static void SetGameMode(GameModes mode)
	{
		gameMode = mode;
	}

	public static void SetInitialLevel(int level)
	{
		initialLevel = level;
	}

	public static string GetModeName(GameModes mode)
	{
		return mode.ToString();
	}
}
