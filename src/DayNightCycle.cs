/// <summary>
/// The manager that turns day into night; here only its live instance is used.
/// </summary>
public class DayNightCycle : Singleton<DayNightCycle>
{
}
