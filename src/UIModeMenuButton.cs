/*
 * Toggles a mode button between pressable, with a white sprite and black label, and unpressable,
 * with both fully transparent.
 */
using UnityEngine;

public class UIModeMenuButton : MonoBehaviour {
	public UIButton btn;
	public UISprite headingSprite;
	public UILabel headingLabel;
	public Color transparentWhite;

	public void SetEnabled () {
		btn.isEnabled = true;
		headingSprite.color = Color.white;
		headingLabel.color = Color.black;
	}

	public void SetDisabled () {
		btn.isEnabled = false;
		headingSprite.color = Color.clear;
		headingLabel.color = Color.clear;
	}
}
