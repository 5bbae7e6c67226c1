/*
 * Shows a purchase confirmation popup for a vehicle, setting its buttons, description and icon
 * from whether the price is affordable and whether it is an in-app purchase, then fading in the
 * background. Confirm hands off to the cars menu, buy-cash opens the cash purchase screen, and
 * every button closes the popup.
 */
using UnityEngine;
using Prime31.ZestKit;

public class UIMyCarsConfirmPopup : MonoBehaviour 
{
	/// <summary>
	/// Final alpha of the dimming background after the fade-in.
	/// </summary>
	private const float	backgroundAlpha	= 0.8f;
	
	public UICarsMenu		carsMenu;
	public UISprite			backgroundSprite;
	public GameObject		box;
	
	public UILabel			headingLabel;
	public UILabel			descriptionLabel;
	
	public GameObject		confirmBtn;
	public UILabel			confirmBtnLabel;
	public GameObject		confirmBtnIAP;		//add graphic when IAP
	public GameObject		buyCashBtn;
	
	public UISprite			graphicSprite;
	
	public void Open(VehicleData vehicle)
	{
		headingLabel.text = "BUY "+vehicle.name.ToUpper();
		
		// Affordable vehicles get a confirm button and a full-opacity icon; otherwise a buy-cash
		// button and a dimmed icon.
		if (vehicle.price.isAffordable())
		{
			confirmBtn.SetActive(true);
			buyCashBtn.SetActive(false);
			descriptionLabel.text = string.Empty;
			
			graphicSprite.alpha = 1;
			graphicSprite.spriteName = vehicle.iconName;
		}
		else
		{
			confirmBtn.SetActive(false);
			buyCashBtn.SetActive(true);
			descriptionLabel.text = "NEED MORE CASH!";
			
			graphicSprite.alpha = 0.3f;
			graphicSprite.spriteName = vehicle.iconName;
		}
		
		if (vehicle.priceType == VehicleData.PriceType.inAppPurchase)
		{
			// In-app purchases raise the price label 16 units and show the IAP graphic; other
			// price types keep the label centred.
			confirmBtnLabel.transform.localPosition = new Vector3(0, 16, 0);
			confirmBtnIAP.SetActive(true);
		}
		else
		{
			confirmBtnLabel.transform.localPosition = new Vector3(0, 0, 0);
			confirmBtnIAP.SetActive(false);
		}
		
		confirmBtnLabel.text = vehicle.GetPriceText();
		
		this.gameObject.SetActive(true);
		
		// Starts transparent so each opening fades from 0 to 0.8 over 0.3 seconds.
		backgroundSprite.alpha = 0;
		
		PropertyTweens.floatPropertyTo(backgroundSprite, "alpha", 0, backgroundAlpha, 0.3f).start();
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnConfirm()
	{
		carsMenu.OnPopupConfirmation();
		Close();
	}
	
	public void OnBuyCash()
	{
		GameManager.Instance.buyCash.Open();
		Close();
	}
	
	public void OnCancel()
	{
		Close();
	}
}
