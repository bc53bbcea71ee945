/// <summary>
/// A platform's Facebook plugin, as RJFacebookManager drives it.
/// </summary>
public interface RJFacebookPlatform
{
	void OnEnable();
	void OnDisable();
	void ShowLoginDialog();
	bool IsSessionValid();
	void Logout();
	void ShowPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption);
}
