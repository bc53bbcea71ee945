using System;
using UnityEngine;

/// <summary>
/// An item of the store, found by its object's name. Owned holds a consumable's count, or 1 for an
/// owned non-consumable.
/// </summary>
public class StoreItem : MonoBehaviour
{
	public enum PurchaseType
	{
		Consumable,
		NonConsumable
	}

	public string displayTitle;
	public string trialEndedDescription;
	public PurchaseType purchaseType;
	public float price;
	public int owned;

	public event Action onTrialStarted;
	public event Action onTrialEnded;

	public bool GetOwned()
	{
		return owned > 0;
	}

	public void Gift(bool save, int quantity)
	{
		owned = purchaseType == PurchaseType.Consumable ? owned + quantity : 1;
		if (save)
			Save();
	}

	public void Save()
	{
		PlayerPrefs.SetInt("StoreItem." + name, owned);
		PlayerPrefs.Save();
	}

	public void StartTrial()
	{
		if (onTrialStarted != null)
			onTrialStarted();
	}

	public void EndTrial()
	{
		if (onTrialEnded != null)
			onTrialEnded();
	}
}
