// Stand-in for the PlayHaven promotion SDK's types. The SDK hands a content unit's reward to the game
// as the message OnPlayHavenRewardGiven(Reward).
using UnityEngine;

namespace PlayHaven
{
	public enum DismissType
	{
		CloseButton
	}

	public enum PurchaseResolution
	{
		unknown,
		success,
		cancellation
	}

	public class Purchase
	{
		public string productIdentifier;
	}

	public class Reward
	{
		public string name;
		public int quantity;
	}

	public class PlayHavenContentRequester : MonoBehaviour
	{
		public PlayHavenConstants.PlacementId placement;

		public void Request()
		{
			PlayHavenManager.Instance.ContentRequest(placement.ToString());
		}
	}
}
