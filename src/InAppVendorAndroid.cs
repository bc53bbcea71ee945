/*
 * Connects the IABAndroid billing plugin to a Store. Requests go out through static IABAndroid
 * calls, and results come back as IABAndroidManager events that are passed to the Store's Vendor
 * callbacks. Product IDs get androidProductPrefix added on the way out and removed on the way
 * back, so the Store only sees its own IDs. Results only arrive between OnEnable and OnDisable,
 * and the constructor sets up the plugin with the public key first.
 */
using UnityEngine;

public class InAppVendorAndroid : InAppVendor
{
    Store store;
    /// <summary>
    /// This flag tracks whether the handlers are subscribed, so the += and -= calls stay balanced.
    /// Without it, a second OnEnable would add every handler again and the Store would get each
    /// event twice.
    /// </summary>
    bool enabled = false;

    //For extra assurance on identifying Android in-app purchases from all purchases
    string androidProductPrefix = "mm";

    public InAppVendorAndroid(Store newStore, string publicKey)
    {
        store = newStore;

        // The plugin is set up here, before any other IABAndroid call this class makes.
        IABAndroid.init( publicKey );
    }

    //---------------------------------------------------------------------------------------------
    // IAN VENDOR FUNCTIONS
    //---------------------------------------------------------------------------------------------
    public void StartCheckInAppPurchasesAvailable()
    {
        IABAndroid.startCheckBillingAvailableRequest();
    }

    public void StopInAppPurchaseService()
    {
        IABAndroid.stopBillingService();
    }

    public void RestoreTransactions()
    {
        IABAndroid.restoreTransactions();
    }

    public void PurchaseProduct(string productID)
    {
        PurchaseProduct(productID, 1);
    }

    public void PurchaseProduct(string productID, int quantity)
    {
        // Only single purchases go through. A request for 3 buys 1, and the success handler always
        // reports a quantity of 1.
        if (quantity != 1)
        {
            Debug.LogWarning("Android In App Billing does not support multiple quantity purchases. Purchasing 1 " + productID + " instead of " + quantity + ".");
        }

        // For example, "coins" is sent to the plugin as "mmcoins".
        IABAndroid.purchaseProduct(androidProductPrefix + productID);
    }

    /// <summary>
    /// Nothing is requested from the plugin here.
    /// </summary>
    public void RequestProductData(string productID)
    {
    }

    //---------------------------------------------------------------------------------------------
    // REGISTER FOR EVENT CALLBACKS
    //---------------------------------------------------------------------------------------------
    public void OnEnable()
    {
        // Each event from the plugin is subscribed to only once, however many times OnEnable is
        // called.
        if (enabled == false)
        {
            //purchases
            IABAndroidManager.billingSupportedEvent += BillingSupportedEvent;
            IABAndroidManager.purchaseSignatureVerifiedEvent += PurchaseSignatureVerifiedEvent;
            IABAndroidManager.purchaseSucceededEvent += PurchaseSucceededEvent;
            IABAndroidManager.purchaseCancelledEvent += PurchaseCancelledEvent;
            IABAndroidManager.purchaseRefundedEvent += PurchaseRefundedEvent;
            IABAndroidManager.purchaseFailedEvent += PurchaseFailedEvent;
            IABAndroidManager.transactionsRestoredEvent += TransactionsRestoredEvent;
            IABAndroidManager.transactionRestoreFailedEvent += TransactionRestoreFailedEvent;
        }
        enabled = true;
    }

    public void OnDisable()
    {
        // Handlers are removed only if they were added, and the flag ends up false either way.
        if (enabled == true)
        {
            //purchases
            IABAndroidManager.billingSupportedEvent -= BillingSupportedEvent;
            IABAndroidManager.purchaseSignatureVerifiedEvent -= PurchaseSignatureVerifiedEvent;
            IABAndroidManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
            IABAndroidManager.purchaseCancelledEvent -= PurchaseCancelledEvent;
            IABAndroidManager.purchaseRefundedEvent -= PurchaseRefundedEvent;
            IABAndroidManager.purchaseFailedEvent -= PurchaseFailedEvent;
            IABAndroidManager.transactionsRestoredEvent -= TransactionsRestoredEvent;
            IABAndroidManager.transactionRestoreFailedEvent -= TransactionRestoreFailedEvent;
        }
        enabled = false;
    }

    //---------------------------------------------------------------------------------------------
    // EVENT CALLBACK HANDLERS
    //---------------------------------------------------------------------------------------------
    void BillingSupportedEvent( bool isSupported )
    {
        // The check started by StartCheckInAppPurchasesAvailable reports back here.
        store.VendorInAppPurchasesAvailable(isSupported);
    }

    void PurchaseSignatureVerifiedEvent( string signedData, string signature )
    {
        // The verified data is only logged and is not passed to the Store.
        Debug.Log( "purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature );
    }

    string RemoveAndroidPrefix(string productID)
    {
        if (androidProductPrefix == string.Empty)
        {
            return productID;
        }
        else
        {
            // This drops the first prefix-length characters, so "mmcoins" becomes Substring(2, 5),
            // which is "coins". The characters are dropped without checking that they match the
            // prefix.
            return productID.Substring(androidProductPrefix.Length, productID.Length - androidProductPrefix.Length);
        }
    }

    void PurchaseSucceededEvent( string productId )
    {
        // The count is fixed at 1 to match the single-quantity purchases sent by PurchaseProduct.
        store.VendorPurchaseComplete(RemoveAndroidPrefix(productId), 1);
    }

    /// <summary>
    /// Cancelled and failed purchases are not passed on, so the Store gets no callback for them.
    /// </summary>
    void PurchaseCancelledEvent( string productId )
    {

    }

    void PurchaseRefundedEvent( string productId )
    {
        store.VendorPurchaseRefunded(RemoveAndroidPrefix(productId), 1);
    }

    void PurchaseFailedEvent( string productId )
    {
    }

    void TransactionsRestoredEvent()
    {
        // Completion and failure of RestoreTransactions both go to the Store. Failure passes the
        // plugin's error text.
        store.VendorTransactionsRestored();
    }

    void TransactionRestoreFailedEvent( string error )
    {
        store.VendorTransactionsRestoreFailed(error);
    } 
}
