/// <summary>
/// The two modes a game can be played in.
/// </summary>
public enum GameModes
{
	Story,
	Survival
}
