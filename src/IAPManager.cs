using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells two non-consumables, no_ads and super_jump, through Unity IAP and records each purchase
/// only as a PlayerPrefs flag. The flow is asynchronous. Start triggers initialization, and
/// OnInitialized later stores the controller that BuyProductID needs. ProcessPurchase then sets
/// "FullVersion" or "SuperJump", and GameMaster re-reads these every frame. Purchase calls made
/// before OnInitialized arrives only log a failure.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so the store connection is shared by every instance and survives scene loads; a
    /// second IAPManager does not initialize again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    // assining product ids to constants to prevent typos
    public static string PRODUCT_NO_ADS = "no_ads";
    /// <summary>
    /// Must match the product id configured in the store.
    /// </summary>
    public static string PRODUCT_SUPER_JUMP = "super_jump";

    void Start()
    {
        // If not already initialized, set up Unity IAP
        if (m_StoreController == null)
        {
            // Only the controller is checked here, but InitializePurchasing checks both references
            // again.
            InitializePurchasing();
        }
    }

    public void InitializePurchasing() 
    {
        // If already initialized, bail out
        if (IsInitialized())
        {
            return;
        }

        // create instance of our product catalog tree
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // add Non-Consumable product to our product catalog for both Google and Apple Stores
        builder.AddProduct(PRODUCT_NO_ADS, ProductType.NonConsumable);

        // add Non-Consumable product to our product catalog for both Google and Apple Stores
        builder.AddProduct(PRODUCT_SUPER_JUMP, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set together in OnInitialized, so they are either both null or both set.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
    }
    public void BuySuperJump()
    {
        BuyProductID(PRODUCT_SUPER_JUMP);
    }

    /// <summary>
    /// Only products the store reports as available can be bought; an unknown id or unfinished
    /// initialization just logs and returns.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    // Notification that IAP is ready for making purchases. 
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Purchasing has succeeded initializing
        m_StoreController = controller;
        // Kept so store-specific extensions can be reached later; this class only uses it in
        // IsInitialized.
        m_StoreExtensionProvider = extensions;
    }

    // Notification of IAP initialization failure. 
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check InitializationFailureReason for reason.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // The centralized IAP business logic comes into play
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // No Ads purchase unlocks the full version
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, StringComparison.Ordinal))
        {
            Debug.Log("Full version available - No Ads");
            // A flag only: nothing here hides ads, and GameMaster picks the value up as
            // FullVersion on the next frame.
            PlayerPrefs.SetInt("FullVersion", 1);
        }
        // THE SAME WITH SUPER JUMP
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_SUPER_JUMP, StringComparison.Ordinal))
        {
            Debug.Log("Super Jump is active now!");
            // The same key that rewarded ads in AdManager set, so both routes grant the same
            // SuperJump state.
            PlayerPrefs.SetInt("SuperJump", 1);
        }
        else
        {
            Debug.Log(String.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned even for unknown products, telling Unity IAP the transaction is
        // finished and should not be delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check PurchaseFailureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
