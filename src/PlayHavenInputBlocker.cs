/*
 * While any PlayHaven content is displayed, marks every pending input entry as processed each
 * frame so the game ignores it. Display and dismiss events add and remove content IDs from a list,
 * and input is left untouched again once the list is empty.
 */
using UnityEngine;

public class PlayHavenInputBlocker : MonoBehaviour
{
    /// <summary>
    /// Holds each displayed content ID at most once; the 3 is only an initial capacity, not a
    /// limit.
    /// </summary>
    System.Collections.Generic.List<int> displayingContent = new System.Collections.Generic.List<int>(3);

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
        
        // Skipping duplicates means a single dismissal clears an ID even if its display was
        // reported twice.
        if (!displayingContent.Contains(contentID))
            displayingContent.Add(contentID);
    }

    void OnDismissedContent(int contentID, PlayHaven.DismissType dismissType)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        if (displayingContent.Contains(contentID))
            displayingContent.Remove(contentID);
    }

    public void Update()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        if (displayingContent.Count > 0)
        {
            System.Collections.Generic.List<InputData> inputData = InputManager.inputData;

            for (int i = 0; i < inputData.Count; i++)
            {
                // Every entry is flagged on each frame, so input arriving while content is shown
                // is never left unprocessed.
                inputData[i].processed = true;
            }
        }
    }
}
