/*
 * Fills one preview row from an upgrade: the upper-cased name, the displayed setting value, and
 * the normalized stage on the slider.
 */
using UnityEngine;

public class UIUpgradesPreviewItem : MonoBehaviour {

	public UILabel headingLabel;
	public UILabel valueLabel;
	public UISlider slider;

	public void Refresh( Upgrade upgrade ) {
		headingLabel.text = upgrade.name.ToUpper();
		valueLabel.text =  upgrade.displaySetting.ToString();
		slider.value = upgrade.stageNormalized;
	}
}
