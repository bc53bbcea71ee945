/// <summary>
/// The manager that saves the game; here only its live instance is used.
/// </summary>
public class SaveGameManager : Singleton<SaveGameManager>
{
}
