/// <summary>
/// The manager that holds the preallocated objects; here only its live instance is used.
/// </summary>
public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
}
