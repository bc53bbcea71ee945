/*
 * Sends PlayHaven placement requests from UI calls and static game code into the single static
 * onTriggerPlacement event, doing nothing off Google Play and iOS or when nothing has subscribed.
 * It also brackets store visits: StoreEnter clears a purchase flag, TrackPurchaseMade sets it, and
 * StoreExit uses it to choose between the store_exit and store_exit_no_purchase placements before
 * clearing it again.
 */
using UnityEngine;

public class PlayHavenHelper : MonoBehaviour
{
    /// <summary>
    /// Subscribers such as PlayHavenPlacementTrigger add themselves here; each one receives every
    /// placement and decides for itself whether to act.
    /// </summary>
    public static System.Action<PlayHavenConstants.PlacementId> onTriggerPlacement = null;

    public void PlayHavenRequestContent(PlayHavenConstants.PlacementId placementId)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
		if (onTriggerPlacement != null)
		    onTriggerPlacement(placementId);
    }
    
    public void MoreGamesEntered()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        if (onTriggerPlacement != null)
		    onTriggerPlacement(PlayHavenConstants.PlacementId.more_games_opened);
    }
    
    public void AbortMission()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;

        if (onTriggerPlacement != null)
            onTriggerPlacement(PlayHavenConstants.PlacementId.mission_aborted);
    }

    public static void PlayHavenRequestContentStatic(PlayHavenConstants.PlacementId placementId)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
		if (onTriggerPlacement != null)
		    onTriggerPlacement(placementId);
    }

    public static void StoreEnter()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        // Reset on entry so a purchase from an earlier visit cannot make this visit's exit report
        // store_exit.
        purchaseMadeThisEnter = false;

        if (onTriggerPlacement != null)
            onTriggerPlacement(PlayHavenConstants.PlacementId.store_enter);
    }

    public static void StoreExit()
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;
        
        if (!purchaseMadeThisEnter)
        {
            if (onTriggerPlacement != null)
                onTriggerPlacement(PlayHavenConstants.PlacementId.store_exit_no_purchase);
        }
        else
        {
            if (onTriggerPlacement != null)
                onTriggerPlacement(PlayHavenConstants.PlacementId.store_exit);
        }

        // Cleared again so a second exit without a new StoreEnter reports no purchase.
        purchaseMadeThisEnter = false;
    }

    static bool purchaseMadeThisEnter;

    public static void TrackPurchaseMade(GooglePurchase purchase)
    {
        if (Platforms.platform != Platform.GooglePlay && Platforms.platform != Platform.iOS)
            return;

        // Set before the try block and before the refund check, so a refunded purchase, or one
        // whose report throws, still makes StoreExit report store_exit.
        purchaseMadeThisEnter = true;

        try
        {
            // A purchase state not matched by the cases below keeps this unknown value and is
            // still reported.
            PlayHaven.PurchaseResolution purchaseState = PlayHaven.PurchaseResolution.unknown;

            switch (purchase.purchaseState)
            {
                case GooglePurchase.GooglePurchaseState.purchased:
                    purchaseState = PlayHaven.PurchaseResolution.success;
                    break;
                case GooglePurchase.GooglePurchaseState.canceled:
                    purchaseState = PlayHaven.PurchaseResolution.cancellation;
                    break;
                case GooglePurchase.GooglePurchaseState.refunded:
                    return;
            }

            PlayHaven.Purchase playHavenPurchase = new PlayHaven.Purchase();
            playHavenPurchase.productIdentifier = purchase.productId;

            PlayHavenManager.Instance.ProductPurchaseTrackingRequest(playHavenPurchase, purchaseState);
        }
        catch (System.Exception exc)
        {
            // Failures while building or sending the report are logged here and not passed on to
            // the caller.
            Debug.Log("An Exception was caught with: " + exc.Message);
        }
    }
}
