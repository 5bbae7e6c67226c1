/*
 * One tuning screen row: Refresh fills it from an upgrade's stage, progress and price, and
 * RefreshAsAdvancedTuning sets only the price and subheading.
 */
using UnityEngine;

public class UIupgradeItem : MonoBehaviour 
{	
	public UILabel stageLabel;
	public UILabel subheadingLabel;
	public UILabel priceLabel;
	public UILabel statLabel;
	public UISlider slider;
	public UIButton button;
	
	public void RefreshAsAdvancedTuning()
	{		
		bool advanced = GameManager.Instance.advancedTuningUnlocked;
		int price = GameManager.Instance.advancedTuningPrice;
		// Unlocked shows RESET; locked shows the price with group separators, for example $25,000
		// in an English culture.
		priceLabel.text = advanced ? "RESET" : "$" + price.ToString("N0");	
		subheadingLabel.text = advanced ? "DEFAULT ALL TUNING SETTINGS" : "LOCKED";
	}

	public void Refresh(Upgrade upgrade)
	{
		stageLabel.text = "STAGE " + upgrade.stage;

		slider.value = upgrade.stageNormalized;	
		statLabel.text = upgrade.displaySetting.ToString();	
		// A maxed upgrade shows MAX and no subheading instead of a next price.
		subheadingLabel.text = upgrade.isMaxed() ? string.Empty : "NEXT UPGRADE";
		priceLabel.text = upgrade.isMaxed() ? "MAX" : "$" + upgrade.nextStagePrice.ToString("N0");	
	}
}
