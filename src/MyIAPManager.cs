/*
 * Sells the game's in-app products through Unity IAP. Start registers each entry of
 * purchaseIDController and initializes purchasing with this object as the listener, and
 * OnInitialized keeps the controller it is handed. BuyProductID then remembers how many coins the
 * purchase pays and starts it. On success, ProcessPurchase credits those coins and, by product id,
 * sets the unlock-all-game flag or marks every vehicle owned, all in PlayerPrefs; a failed
 * purchase is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store's in-app products, in StoreGameMethod's order: 1000, 3000 and 4500 coins, unlock all
/// game, unlock all vehicles.
/// </summary>
public class MyIAPManager : MonoBehaviour, IStoreListener {

    [System.Serializable]
    public class PurchaseItem
    {
        public string purchaseID;
        public ProductType type;
    }

    /// <summary>
    /// Order matters: ProcessPurchase picks the unlock-all-game and unlock-all-vehicles products by
    /// their positions 3 and 4.
    /// </summary>
    public static PurchaseItem[] purchaseIDController = {
        new PurchaseItem { purchaseID = "coins1000", type = ProductType.Consumable },
        new PurchaseItem { purchaseID = "coins3000", type = ProductType.Consumable },
        new PurchaseItem { purchaseID = "coins4500", type = ProductType.Consumable },
        new PurchaseItem { purchaseID = "unlockallgame", type = ProductType.NonConsumable },
        new PurchaseItem { purchaseID = "unlockallvehicles", type = ProductType.NonConsumable },
    };

    IStoreController storeController;
    int purchaseCoins;

    void Start()
    {
        ConfigurationBuilder builder = new ConfigurationBuilder();
        foreach (PurchaseItem item in purchaseIDController)
        {
            builder.AddProduct(item.purchaseID, item.type);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Needs OnInitialized to have run first, since that is the only place storeController is set.
    /// The coins are kept for ProcessPurchase, because the product id alone carries no amount.
    /// </summary>
    public void BuyProductID(string productId, int coins)
    {
        purchaseCoins = coins;
        storeController.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller)
    {
        storeController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        if (purchaseCoins > 0)
        {
            PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") + purchaseCoins);
        }
        if (id == purchaseIDController[3].purchaseID)
        {
            PlayerPrefs.SetInt("UnlockAllGamePurchased", 1);
        }
        if (id == purchaseIDController[4].purchaseID)
        {
            // The vehicle count comes from the MainMenuHandler of the loaded scene, so this loop
            // needs the menu scene to be loaded.
            for (int i = 0; i < FindObjectOfType<MainMenuHandler>().vehicleGroup.Length; i++)
            {
                PlayerPrefs.SetInt("PurchasedVehicle" + i, 1);
            }
        }
        Debug.Log("Purchase complete: " + id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + ", " + reason);
    }
}
