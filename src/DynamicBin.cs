/// <summary>
/// The manager that collects the scene's short-lived objects; here only its live instance is used.
/// </summary>
public class DynamicBin : Singleton<DynamicBin>
{
}
