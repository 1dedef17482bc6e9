using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Store references are static, so they outlive this component and Start initialises only once.
/// Instace is whichever instance woke last.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    //replace your app's product ID prices.
    public static string Remove_Add = "removeads"; // Replace with your product ID that you set on google play console.
    /// <summary>
    /// Selects the test product in RemoveAdd; it defaults to false.
    /// </summary>
    private bool is_testId;
    private string testId = "android.test.purchased";

    public static IAPManager Instace { get; set; }

    // Use this for initialization    
    void Awake()
    {
        Instace = this;
    }

    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {  // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier with its store-specific identifiers.
        builder.AddProduct(Remove_Add, ProductType.NonConsumable);
        // The test id is consumable, so it can be bought repeatedly.
        builder.AddProduct(testId, ProductType.Consumable);

        // Initialisation is asynchronous and reports to OnInitialized or OnInitializeFailed. Until
        // it succeeds, BuyProductID only logs.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Purchase entry point for removing ads. The grant happens later in ProcessPurchase, not here.
    /// </summary>
    public void RemoveAdd()
    {
        if (is_testId)
        {
            BuyProductID(testId);
        }

        else
        {
            print("InApps->RemoveAdd");
            BuyProductID(Remove_Add);
        }
    }

    void BuyProductID(string productId)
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
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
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
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The references stay null here, so a later Start or InitializePurchasing call tries again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Ids are compared ordinally, so they must match exactly, case included. Only removeads grants
    /// anything. Complete is returned for every id, unknown ones included, so the store will not
    /// deliver the purchase again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, testId, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }

        else if (String.Equals(args.purchasedProduct.definition.id, Remove_Add, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            removeadd();
        }

        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }



    /// <summary>
    /// Both flags are saved at once so the grant persists even if the app is closed right after
    /// buying.
    /// </summary>
    void removeadd()
    {
        print("Ads Remove Succeeded");
        PlayerPrefs.SetInt("Removeads", 1);
        PlayerPrefs.SetInt("DestroyefbBanner", 1);
        PlayerPrefs.Save();

    }
    /// <summary>
    /// Stores 100 as the unlocked level, then reloads the current scene so it reads the new value.
    /// </summary>
    void UnlockLevels()
    {
        print("Levels are purchased");
        PlayerPrefs.SetInt("UnlockedLevel", 100);
        PlayerPrefs.Save();
        Application.LoadLevel(Application.loadedLevel);
    }
}
