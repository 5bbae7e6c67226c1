/*
 * Runs the in-app store screen. Open shows the unlock-everything text and the remove-ads button.
 * Update keeps the watch-video button in step with ad readiness and treats Escape as the home
 * button. When product data arrives, OnProductDataLoaded fills the price labels and then calls
 * Refresh. Each purchase button passes a fixed product index to PurchaseManager.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UIBuyCash : UIbaseclass {

    public UIIAPitem[] items;

    public UIIAPitem watchVideoItem;
	public GameObject watchVideoBtnContent;

    public UIIAPitem removeAdsBtn;
    public UILabel UnlockEverythingDescriptionLabel;


    public override void Open() {
        UnlockEverythingDescriptionLabel.text = "ALL CARS, UPGRADES, TRACKS, REMOVE ADS, STICKERS";
        removeAdsBtn.gameObject.SetActive(true);
        NGUITools.SetActive(gameObject, true);

    }

    void Update() {

        // The button and label change only when readiness flips, so the label is not rewritten
        // every frame while the state holds.
        if (Advertisement.IsReady()) {
            if (watchVideoItem.btn.isEnabled == false) {
                watchVideoItem.setPrice("WATCH VIDEO");
                watchVideoItem.btn.isEnabled = true;
            }
        } else {
            if (watchVideoItem.btn.isEnabled) {
                watchVideoItem.setPrice("PLEASE WAIT...");
                watchVideoItem.btn.isEnabled = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            OnHomeButton();
        }

    }

    public void Refresh() {
        // Index 4 is the unlock-everything product, the same index OnUnlockEverythingBtn requests,
        // so a finished purchase disables that button.
        if (GameManager.Instance.unlockEverythingPurchased == true) {
            items[4].setPrice("PURCHASED");
            items[4].GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void OnProductDataLoaded() {
        // Only indices 0 to 4 get prices here, so the remove-ads product at index 5 keeps whatever
        // label it already has.
        for (int i = 0; i < 5; i++) {
            string priceString = "BUY";
            GoogleSkuInfo product = PurchaseManager.Instance.items[i].cachedProduct;
            // A missing cached product leaves the label at "BUY" instead of a store price.
            if (product != null) {
                priceString = product.price;
            }
            items[i].setPrice(priceString);
        }

        // Refresh runs after pricing so that "PURCHASED" replaces any price written to item 4 in
        // the loop.
        Refresh();
    }



    public void OnHomeButton() {
        Close();
    }

    public void OnItem00Btn() {
        Debug.Log("OnItem00Btn()");
        PurchaseManager.Instance.RequestInAppPurchase(0);
    }

    public void OnItem01Btn() {
        PurchaseManager.Instance.RequestInAppPurchase(1);
    }

    public void OnItem02Btn() {
        PurchaseManager.Instance.RequestInAppPurchase(2);
    }

    public void OnItem03Btn() {
        PurchaseManager.Instance.RequestInAppPurchase(3);
    }

    public void OnUnlockEverythingBtn() {
        PurchaseManager.Instance.RequestInAppPurchase(4);
    }

    /// <summary>
    /// The number 25 is passed straight to the video reward call and is not checked here.
    /// </summary>
    public void OnWatchVideoBtn() {
        VideoAds.WatchVideoForReward(25);
    }

    public void OnRemoveAdsBtn() {
        PurchaseManager.Instance.RequestInAppPurchase(5);
    }

    public void OnRestorePurchasesBtn() {
        PurchaseManager.Instance.RequestRestorePurchases();
    }



}
