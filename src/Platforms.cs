public static class Platforms
{
	/// <summary>
	/// The platform of this build: its billing and store link are Google Play's.
	/// </summary>
	public static Platform platform = Platform.GooglePlay;
}
