/*
 * Popup for a locked track: Open shows its qualify time, its price and either a buy button or a
 * get-credits button. Every button reports its choice and the track ID to the assigned callback
 * and then hides the popup.
 */
using UnityEngine;


public class UItrackUnlockPopup : MonoBehaviour {

    public Callback callback;
    public GameManager gm;

    public UILabel qualifyLabel;
    public UILabel priceLabel;

    public GameObject buyButton;
    public GameObject getCreditsButton;

    /// <summary>
    /// Track ID from the last Open, passed back with each choice.
    /// </summary>
    int callbackID = -1;
    public delegate void Callback(popupBtn button, int ID);

    public void Open(bool isAffordable, int ID) {
        callbackID = ID;
        // The qualify time has two integer digits and three decimals, e.g. 45.5 gives "QUALIFY
        // 45.500 SEC"; the price is grouped, e.g. "$25,000".
        qualifyLabel.text = "QUALIFY " + GameManager.Instance.tracks[ID].qualifyTime.ToString("00.000") + " SEC";
        priceLabel.text = "$" + GameManager.Instance.tracks[ID].price.ToString("N0");

        if (isAffordable) {
            NGUITools.SetActive(buyButton, true);
            NGUITools.SetActive(getCreditsButton, false);
        }
        else {
            NGUITools.SetActive(buyButton, false);
            NGUITools.SetActive(getCreditsButton, true);
        }

        NGUITools.SetActive(this.gameObject, true);
    }

    public void OnQualifyButton() {
        callback(popupBtn.alt, callbackID);
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OnPurchaseButton() {
        callback(popupBtn.yes, callbackID);
        NGUITools.SetActive(this.gameObject, false);
    }

    public void onGetCreditsButtonClicked(){
        // The cash shop is opened before the callback runs and the popup hides.
        GameManager.Instance.buyCash.Open();
        callback(popupBtn.buyCash, callbackID);
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OnCloseButton() {
        callback(popupBtn.no, callbackID);
        NGUITools.SetActive(this.gameObject, false);
    }
}
