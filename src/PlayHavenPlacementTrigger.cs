/*
 * Connects one PlayHavenContentRequester on the same GameObject to the placement broadcast: every
 * placement raised through PlayHavenHelper reaches each trigger, and only those whose requester's
 * placement matches send a request.
 */
using UnityEngine;

public class PlayHavenPlacementTrigger : MonoBehaviour 
{
    PlayHaven.PlayHavenContentRequester requester;

    public void Awake()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        requester = GetComponent<PlayHaven.PlayHavenContentRequester>();
        PlayHavenHelper.onTriggerPlacement += Trigger;
    }

    public void OnDestroy()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        // The event is static, so without this it would keep calling Trigger on a destroyed
        // component.
        PlayHavenHelper.onTriggerPlacement -= Trigger;
    }

    void Trigger(PlayHavenConstants.PlacementId placement)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        if (requester.placement == placement)
            requester.Request();
    }
}
