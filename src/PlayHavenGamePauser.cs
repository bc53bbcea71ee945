/*
 * Pauses the game while PlayHaven content is on screen and resumes it on dismissal, on Google Play
 * and iOS only. The flag records that this component did the pausing, so a dismissal only undoes a
 * pause that this component started.
 */
using UnityEngine;

public class PlayHavenGamePauser : MonoBehaviour
{
    bool pausedFromHere;

    void Awake()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        PlayHavenManager.Instance.OnWillDisplayContent += OnDidDisplayContent;
        PlayHavenManager.Instance.OnDismissContent     += OnDismissedContent;
    }

    void OnDestroy()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;

        PlayHavenManager.Instance.OnWillDisplayContent -= OnDidDisplayContent;
        PlayHavenManager.Instance.OnDismissContent     -= OnDismissedContent;
    }

    void OnDidDisplayContent(int contentID)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;

        // Set before pausing so the matching dismissal knows to undo it; a dismissal with no prior
        // display leaves the pause state alone.
        pausedFromHere = true;
        PauseGameControl.PauseStatic(true, true);
    }

    void OnDismissedContent(int contentID, PlayHaven.DismissType dismissType)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;

        if (pausedFromHere)
        {
            pausedFromHere = false;
            PauseGameControl.PauseStatic(false, false);
        }
    }
}
