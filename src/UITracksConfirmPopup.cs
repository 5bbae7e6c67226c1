/*
 * Asks the player to confirm unlocking a track. Whether the track's price is affordable decides
 * which button shows: confirm, or a shortcut to the buy-cash screen. Each open also fades the
 * backdrop in. Confirming hands off to the mode menu without passing a track.
 */
using UnityEngine;
using Prime31.ZestKit;

public class UITracksConfirmPopup : MonoBehaviour 
{
	private const float backgroundAlpha = 0.8f;

	public UISprite backgroundSprite;

	public UILabel headingLabel;
	public UILabel descriptionLabel;

	public GameObject confirmBtn;
	public UILabel confirmBtnLabel;
	public GameObject buyCashBtn;

	public UISprite graphicSprite;
	
	public void Open (trackClass track)
	{
		headingLabel.text = "UNLOCK " + track.name.ToUpper();
		if(track.price.isAffordable())
		{
			confirmBtn.SetActive(true);
			buyCashBtn.SetActive(false);
			descriptionLabel.text = string.Empty;

			graphicSprite.alpha = 1;
			graphicSprite.spriteName = track.iconName;
		}
		else
		{
			confirmBtn.SetActive(false);
			buyCashBtn.SetActive(true);
			descriptionLabel.text = "NEED MORE CASH!";
			// A dimmed icon marks the track as not yet affordable.
			graphicSprite.alpha = 0.3f;
			graphicSprite.spriteName = track.iconName;
		}
		confirmBtnLabel.transform.localPosition = new Vector3(0,0,0);
		// The price is set in both branches and formatted with group separators and no decimals,
		// so 12500 shows as $12,500 in an English culture.
		confirmBtnLabel.text =  "$" + track.price.ToString("N0");
		gameObject.SetActive(true);

		// Resetting to 0 first makes every open fade from transparent to 0.8 over 0.3 seconds.
		backgroundSprite.alpha = 0f;
		PropertyTweens.floatPropertyTo(backgroundSprite,"alpha", 0f, backgroundAlpha, 0.3f).start();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void OnConfirm()
	{
		GameManager.Instance.modeMenu.OnBuyConfirmation();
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
