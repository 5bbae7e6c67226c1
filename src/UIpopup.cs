/*
 * Confirmation popup with a price. OpenPopup shows the price and either the yes button or, when
 * the player cannot afford it, a get-credits button with a "need cash" message. Each button
 * handler passes the pressed button and callbackID to callback and then closes the popup.
 */
using UnityEngine;

public class UIpopup : UIbaseclass {

    /// <summary>
    /// Invoked by every button handler without a null check, so it must be assigned before the
    /// popup can be answered.
    /// </summary>
    public UIpopup.Callback callback;

    public GameObject yesButton;
    public GameObject getCreditsButton;
    public UILabel heading;
    public UILabel message;
    public UILabel qualifyingLabel;
    public UILabel champPointsLabel;
    public UISprite altButtonSprite;
    public Collider altButtonCol;

    public UISprite priceSprite;
    public UILabel priceLabel;

    public Color btnColor;

    public UILabel targetTimeLabel;

    /// <summary>
    /// Reset to -1 on every OpenPopup and passed back unchanged with each callback.
    /// </summary>
    int callbackID = -1;


    public void OpenPopup(string Heading, string Message, int price, bool isAffordable)
    {
        callbackID = -1;
        setPrice(price);

        if (isAffordable)
        {
            Open();
            NGUITools.SetActive(yesButton, true);
            NGUITools.SetActive(getCreditsButton, false);
            heading.text = Heading;
            message.text = Message;
        }
        else
        {
            Open();
            NGUITools.SetActive(yesButton, false);
            NGUITools.SetActive(getCreditsButton, true);
            // The caller's heading and message are replaced, e.g. a price of 2500 shows "NEED
            // $2,500" under a comma-grouping culture.
            heading.text = "NEED $" + price.ToString("N0");
            message.text = "BUY MORE CASH?";
        }
    }

    private void setPrice(int price)
    {
        string priceTxt=string.Empty;

        // Zero shows "$FREE"; any other price uses N0 grouping.
        if (price == 0)
        {
            priceTxt = "FREE";
        }
        else
        {
            priceTxt = price.ToString("N0");
        }

        priceLabel.text = "$" + priceTxt;
    }
	
    public void onYesButtonClicked()
    {
        callback(popupBtn.yes,callbackID);
        Close();
    }

    public void onGetCreditsButtonClicked()
    {
        // The buy-cash screen is opened before the callback runs and the popup closes.
        GameManager.Instance.buyCash.Open();
        callback(popupBtn.buyCash,callbackID);
        Close();
    }

    public void onAltButtonClicked()
    {
        callback(popupBtn.alt, callbackID);
        Close();
    }

    public void onNoButtonClicked()
    {
        callback(popupBtn.no,callbackID);
        Close();
    }


    public delegate void Callback(popupBtn button, int ID);
}
