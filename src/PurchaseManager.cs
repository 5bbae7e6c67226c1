using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's store over the Google billing plug-in. Products by index: 0-3 cash packs, 4 unlock
/// everything, 5 remove ads, 6 the in-app car. Nothing is granted unless the store reports the
/// payment made (or, on restore, the product owned).
/// </summary>
public class PurchaseManager : MonoBehaviour
{
    [System.Serializable]
    public class itemClass
    {
        public string productId;
        /// <summary>
        /// Consumed after the payment so it can be bought again (the cash packs).
        /// </summary>
        public bool consumable;
        public int cash;

        /// <summary>
        /// The store's product data (price...), null until it has loaded.
        /// </summary>
        [System.NonSerialized]
        public GoogleSkuInfo cachedProduct;
    }

    public static PurchaseManager Instance;

    public string publicKey;
    public List<itemClass> items = new List<itemClass>();

    bool isRestoring;

    static GameManager gm { get { return GameManager.Instance; } }

    void Awake()
    {
        // Each Awake overwrites Instance, so with two managers the one that woke last is used.
        Instance = this;
    }

    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    /// <summary>
    /// Mirrors OnEnable, so re-enabling adds no second handler and a disabled manager gets no store
    /// callbacks.
    /// </summary>
    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void Start()
    {
        // Support is answered through billingSupportedEvent, which then loads the product data.
        GoogleIAB.init(publicKey);
    }

    /// <summary>
    /// Ids in the order of items, so a list index and a store product line up.
    /// </summary>
    string[] productIds
    {
        get
        {
            string[] ids = new string[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                ids[i] = items[i].productId;
            }
            return ids;
        }
    }

    int IndexOf(string productId)
    {
        return items.FindIndex(item => item.productId == productId);
    }

    /// <summary>
    /// index is a position in items; the store's answer later closes the popup or marks it
    /// cancelled.
    /// </summary>
    public void RequestInAppPurchase(int index)
    {
        gm.processingPurchasePopup.Open();
        GoogleIAB.purchaseProduct(items[index].productId);
    }

    /// <summary>
    /// Asks the store what the player owns; what was bought and not consumed is granted again.
    /// </summary>
    public void RequestRestorePurchases()
    {
        // Set before querying: the success handler grants only while this is true, so the startup
        // query grants nothing.
        isRestoring = true;
        gm.processingPurchasePopup.Open();
        GoogleIAB.queryInventory(productIds);
    }

    void billingSupportedEvent()
    {
        GoogleIAB.queryInventory(productIds);
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billing not supported: " + error);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        foreach (GoogleSkuInfo sku in skus)
        {
            // Every SKU the store returns must match an item's productId; IndexOf gives -1
            // otherwise and indexing throws.
            items[IndexOf(sku.productId)].cachedProduct = sku;
        }

        gm.buyCash.OnProductDataLoaded();

        if (isRestoring)
        {
            isRestoring = false;

            foreach (GooglePurchase purchase in purchases)
            {
                int index = IndexOf(purchase.productId);
                if (purchase.purchaseState != GooglePurchaseState.Purchased)
                {
                    continue;
                }

                // A cash pack paid but never consumed is consumed now and paid out then.
                if (items[index].consumable)
                {
                    GoogleIAB.consumeProduct(purchase.productId);
                }
                else
                {
                    Grant(index);
                }
            }

            // Cash packs consumed above pay out and close the popup again later, in
            // consumePurchaseSucceededEvent.
            gm.processingPurchasePopup.Close();
        }
    }

    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("store inventory failed: " + error);

        // Only a restore opened the popup, so a failed startup query leaves it alone.
        if (isRestoring)
        {
            isRestoring = false;
            gm.processingPurchasePopup.Close();
        }
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        int index = IndexOf(purchase.productId);
        // A purchase in any state but Purchased grants nothing.
        if (purchase.purchaseState != GooglePurchaseState.Purchased)
        {
            gm.processingPurchasePopup.SetAsCancelled();
            return;
        }

        // Cash packs pay out once the store has consumed them.
        if (items[index].consumable)
        {
            // The popup stays open until the consume answer arrives.
            GoogleIAB.consumeProduct(purchase.productId);
            return;
        }

        Grant(index);
        gm.processingPurchasePopup.Close();
    }

    void purchaseFailedEvent(string error, int response)
    {
        Debug.Log("purchase failed: " + error + " (" + response + ")");
        gm.processingPurchasePopup.SetAsCancelled();
    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        // Pays out after both a fresh purchase and a restore; a failed consume pays nothing and
        // leaves the pack unconsumed, so a later restore consumes it again.
        Grant(IndexOf(purchase.productId));
        gm.processingPurchasePopup.Close();
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consume failed: " + error);
        gm.processingPurchasePopup.SetAsCancelled();
    }

    void Grant(int index)
    {
        Debug.Log("granting store product " + index + " (" + items[index].productId + ")");

        // Rewards follow list positions, so reordering items changes what each product grants; an
        // index above 6 grants nothing.
        switch (index)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                GameManager.credits += items[index].cash;
                gm.StartCoroutine(gm.BuyCashAudioSequence());
                gm.prefs.SaveGame();
                gm.header.Refresh();
                break;

            case 4:
                gm.UnlockEverything();
                gm.buyCash.Refresh();
                break;

            case 5:
                gm.bannerAdsEnabled = false;
                BannerAds.DeactivateAllAdvertisements();
                gm.prefs.SaveGame();
                gm.header.Refresh();
                break;

            case 6:
                // Granted again on restore only if it is not owned, so its paint is kept.
                if (!IsOwnedCar(index))
                {
                    gm.OnPrototypeCarPurchased();
                }
                break;
        }
    }

    /// <summary>
    /// A car belongs to a product when its purchaseItemId equals that product's index in items.
    /// </summary>
    bool IsOwnedCar(int index)
    {
        foreach (VehicleData vehicle in VehicleDatabase.Instance.vehicles)
        {
            if (vehicle.purchaseItemId == index && vehicle.purchased)
            {
                return true;
            }
        }
        return false;
    }
}
