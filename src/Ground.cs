/*
 * Relays contacts with this ground object to whatever touches it. Trigger and collision enter and
 * exit send OnGroundEnter or OnGroundExit, with this object as the argument, up the other object's
 * hierarchy; objects without a receiver are ignored.
 */
using UnityEngine;

public class Ground : MonoBehaviour
{
	private void OnTriggerEnter(Collider otherCollider)
	{
		otherCollider.gameObject.SendMessageUpwards("OnGroundEnter", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void OnTriggerExit(Collider otherCollider)
	{
		otherCollider.gameObject.SendMessageUpwards("OnGroundExit", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// collision.gameObject is the other body, so the trigger and collision paths message the same
	/// side.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		collision.gameObject.SendMessageUpwards("OnGroundEnter", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	private void OnCollisionExit(Collision collision)
	{
		collision.gameObject.SendMessageUpwards("OnGroundExit", gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
