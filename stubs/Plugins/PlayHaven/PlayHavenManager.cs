// Stand-in for the PlayHaven promotion SDK's manager. A content request shows content at once under
// a new id, which the player closes with a tap (DismissContent). Requests and reports go to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayHavenManager : MonoBehaviour
{
	static PlayHavenManager instance;
	static int lastContentId;
	List<int> shown = new List<int>();

	public event Action<int> OnWillDisplayContent;
	public event Action<int, PlayHaven.DismissType> OnDismissContent;

	public static PlayHavenManager Instance
	{
		get
		{
			if (instance == null)
				new GameObject("PlayHavenManager").AddComponent<PlayHavenManager>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void OpenNotification()
	{
		Debug.Log("PlayHavenManager.OpenNotification");
	}

	public int ContentRequest(string placement)
	{
		Debug.Log("PlayHavenManager.ContentRequest " + placement);
		int contentId = ++lastContentId;
		shown.Add(contentId);
		if (OnWillDisplayContent != null)
			OnWillDisplayContent(contentId);
		return contentId;
	}

	/// <summary>
	/// The content takes the tap and closes once the frame is over.
	/// </summary>
	void Update()
	{
		if (shown.Count > 0 && Input.GetMouseButtonDown(0))
			Invoke("CloseContent", 0);
	}

	void CloseContent()
	{
		if (shown.Count > 0)
			DismissContent(shown[0]);
	}

	public void DismissContent(int contentId)
	{
		shown.Remove(contentId);
		if (OnDismissContent != null)
			OnDismissContent(contentId, PlayHaven.DismissType.CloseButton);
	}

	public void ProductPurchaseTrackingRequest(PlayHaven.Purchase purchase, PlayHaven.PurchaseResolution resolution)
	{
		Debug.Log("PlayHavenManager.ProductPurchaseTrackingRequest " + purchase.productIdentifier + " " + resolution);
	}
}
