using UnityEngine;

public class PlayHavenManualOpenCalls : MonoBehaviour
{
    bool paused;

    void Start()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        PlayHavenManager.Instance.OpenNotification();
        // The placement is passed by its enum name.
        PlayHavenManager.Instance.ContentRequest(PlayHavenConstants.PlacementId.game_launch.ToString());
    }

    void Update() { }

    public void OnApplicationPause(bool pause)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        // A resume only counts after a real pause, so an unpause without a prior pause does not
        // follow game_launch with game_resume.
        if (!pause && paused)
        {
            paused = false;
            PlayHavenManager.Instance.OpenNotification();
            PlayHavenManager.Instance.ContentRequest(PlayHavenConstants.PlacementId.game_resume.ToString());
        }
        else if (pause)
        {
            paused = true;
        }
    }
}
