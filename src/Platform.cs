/// <summary>
/// The build targets; Store creates its billing vendor only for GooglePlay.
/// </summary>
public enum Platform
{
	GooglePlay,
	iOS,
	Android,
	MacAppStore,
	Standalone,
	Steam
}
