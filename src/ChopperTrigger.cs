/*
 * Sends OnChopperTriggerEnter up both the entering collider's hierarchy and this object's own,
 * then deactivates itself.
 */
using UnityEngine;

public class ChopperTrigger : MonoBehaviour {

    private void OnTriggerEnter(Collider otherCollider) {
        otherCollider.gameObject.SendMessageUpwards("OnChopperTriggerEnter", SendMessageOptions.DontRequireReceiver);
        gameObject.SendMessageUpwards("OnChopperTriggerEnter", SendMessageOptions.DontRequireReceiver);
		
		// Deactivating stops further trigger callbacks until the object is re-enabled.
		gameObject.SetActive(false);
    }
}
