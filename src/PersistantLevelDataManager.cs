/// <summary>
/// The names of the chapters and of their levels.
/// </summary>
public class PersistantLevelDataManager : Singleton<PersistantLevelDataManager>
{
	public string[] chapterNames;
	public string[] levelNames;
	public int levelsPerChapter = 1;

	public string GetChapterNameByLevelIndex(int levelIndex)
	{
		return chapterNames[levelIndex / levelsPerChapter];
	}

	public string GetFullLevelName(int levelIndex)
	{
		return levelNames[levelIndex];
	}
}
