/*
 * Sums coin value picked up while the sibling StoreItem's trial runs. When the trial ends, it
 * writes that item's post-trial description, reporting half the sum as coins doubled.
 */
using UnityEngine;

public class CoinMintTrialDescriptionUpdater : MonoBehaviour {
	StoreItem storeItem;

	bool trialActivated;
	float coinsPickedUpThisTrial;

	void Awake() {
		storeItem = GetComponent<StoreItem>();

		storeItem.onTrialStarted += OnTrialStarted;
		storeItem.onTrialEnded += OnTrialEnded;

		trialActivated = false;
		coinsPickedUpThisTrial = 0f;

		CoinPickedUp.onCoinCollected += OnCoinsAdded;
	}

	void OnCoinsAdded(CoinPickedUp pickup) {
		// Coins collected outside a trial are ignored.
		if (trialActivated) {
			coinsPickedUpThisTrial += pickup.coinsValue;
		}
	}

	void OnTrialStarted() {
		trialActivated = true;
		coinsPickedUpThisTrial = 0f;
	}

	void OnTrialEnded() {
		trialActivated = false;
		// For example, 15 coins picked up gives 7.5, which floors to 7.
		int coinsDoubled = Mathf.FloorToInt(coinsPickedUpThisTrial * 0.5f);
		storeItem.trialEndedDescription = "You doubled " + coinsDoubled + " Coins! Activate the " + storeItem.displayTitle + " permantly in the Armory.";
	}
}
