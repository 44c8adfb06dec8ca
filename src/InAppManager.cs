using System;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// IAP manager. Implements IStoreListener.
/// </summary>
public class InAppManager : MonoBehaviour, IStoreListener
{
 
    /// <summary>
    /// Single live instance, set in Awake; later copies destroy themselves.
    /// </summary>
    public static InAppManager instance = null;
  
    public int SelectedPack;

    /// <summary>
    /// Static, so the store references outlive any one instance and Start skips re-initialising
    /// once they are set.
    /// </summary>
    private static IStoreController mStoreController;          
    private static IExtensionProvider mStoreExtensionProvider; 

    // Product identifiers for the consumable coin packs, built in Start as "product_1" .. "product_N".
    List<string> mProductIds = new List<string>();
    private static System.Action<bool> no;

    /// <summary>
    /// Must match the five SelectedPack branches in PurchaseSuccess and the product1Coin to
    /// product5Coin settings.
    /// </summary>
    int mTotalProduct = 5;



    void PurchaseSuccess()
    {
        // Only packs 1 to 5 add coins; any other value adds nothing, but the UI refresh still
        // runs.
        if (SelectedPack == 1)
        {
            GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + Configure.instance.product1Coin);

        }else if (SelectedPack == 2)
        {
            GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + Configure.instance.product2Coin);

        }
        else if (SelectedPack == 3)
        {
            GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + Configure.instance.product3Coin);

        }
        else if (SelectedPack == 4)
        {
            GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + Configure.instance.product4Coin);

        }
        else if (SelectedPack == 5)
        {
            GameData.instance.SavePlayerCoin(GameData.instance.GetPlayerCoin() + Configure.instance.product5Coin);

        }
        

        StartCoroutine(HandleUi());


    }

    /// <summary>
    /// Runs at the end of the frame, after ProcessPurchase has already read SelectedPack, so
    /// clearing it here does not affect the current purchase.
    /// </summary>
    IEnumerator HandleUi()
    {
        yield return new WaitForEndOfFrame();
        AudioManager.instance.CoinAddAudio();
        ShopManager.instance.UpdateCoinAmountLabel();
        SelectedPack = 0;

    }
    void PurchaseFailed()
    {
        Debug.LogWarning("[IN-APP MANAGER] Purchase Failed.");
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        for (int i = 0; i < mTotalProduct; i++)
        {
            // Index i holds the id for pack i + 1, so pack 1 is "product_1".
            mProductIds.Add("product_" + (i + 1));
        }
        // If we haven't set up the Unity Purchasing reference
        if (mStoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }

    }

    private void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add each coin pack as a consumable product, then initialize Purchasing.
        foreach (string item in mProductIds)
        {
            builder.AddProduct(item, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set together in OnInitialized, so either one being null means
    /// initialisation has not finished or has failed.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return mStoreController != null && mStoreExtensionProvider != null;
    }

    public void BuyCoinPack()
    {
        // The list is empty until Start fills it, so an earlier call does nothing.
        if (mProductIds.Count == 0)
        {
            return;
        }
        // SelectedPack must be 1 to mTotalProduct here; for example, 3 gives index 2, "product_3".
        string productId = mProductIds[SelectedPack - 1];
        if (IsInitialized())
        {
            Product product = mStoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                mStoreController.InitiatePurchase(product);
            }
            else
            {
                // ... report the product look-up failure situation  
                Debug.LogWarning("[IN-APP MANAGER] BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet.
            Debug.LogWarning("[IN-APP MANAGER] BuyProductID FAIL. Not initialized.");
            PurchaseFailed();
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring.
            Debug.LogWarning("[IN-APP MANAGER] RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // Fetch the Apple store-specific subsystem.
            var apple = mStoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Restored products arrive through ProcessPurchase.
            apple.RestoreTransactions((result) => {
            });
        }

        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.LogWarning("[IN-APP MANAGER] RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
   
        mStoreController = controller;
        mStoreExtensionProvider = extensions;
    }


    /// <summary>
    /// The store references stay null, so later purchases fail the IsInitialized check.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason.
        Debug.LogWarning("[IN-APP MANAGER] OnInitializeFailed InitializationFailureReason: " + error);
        PurchaseFailed();
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        // A consumable product has been purchased by this user.

        if (String.Equals(args.purchasedProduct.definition.id, mProductIds[SelectedPack - 1], StringComparison.Ordinal))
        {


            PurchaseSuccess();

        }
        else
        {
            Debug.LogWarning(string.Format("[IN-APP MANAGER] ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            PurchaseFailed();
        }


        // Return a flag indicating that this product has completely been received.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        Debug.LogWarning(string.Format("[IN-APP MANAGER] OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        PurchaseFailed();
    }
}
