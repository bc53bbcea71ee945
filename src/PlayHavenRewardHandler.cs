/*
 * Grants a PlayHaven reward: the name "coins" adds that many coins to the wallet and saves it, any
 * other name is looked up as a store item, and names with no store item are ignored.
 */
using UnityEngine;

public class PlayHavenRewardHandler : MonoBehaviour
{
    public void OnPlayHavenRewardGiven(PlayHaven.Reward reward)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        if (reward.name == "coins")
        {
            Wallet.AddCoins(reward.quantity, true);
            Wallet.SaveWallet();
        }
        else
        {
            StoreItem item = Store.GetStoreItem(reward.name);

            if (item != null)
            {
                // Consumables are gifted with the reward's quantity; a non-consumable is gifted
                // once, and skipped if already owned.
                if (item.purchaseType == StoreItem.PurchaseType.Consumable || !item.GetOwned())
                {
                    int quantity = 1;

                    if (item.purchaseType == StoreItem.PurchaseType.Consumable)
                        quantity = reward.quantity;

                    item.Gift(true, quantity);
                }
            }
        }
    }
}
