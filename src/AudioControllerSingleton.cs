/// <summary>
/// The manager that plays the game's audio; here only its live instance is used.
/// </summary>
public class AudioControllerSingleton : Singleton<AudioControllerSingleton>
{
}
