/// <summary>
/// The manager that holds the social network managers; here only its live instance is used.
/// </summary>
public class SocialNetworkSingleton : Singleton<SocialNetworkSingleton>
{
}
