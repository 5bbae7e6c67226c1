/*
 * Shows a front/rear pair of sliders with percentage labels. open enables input and redraws the
 * labels, disable dims the row and turns off its colliders, and reset centres both sliders. The
 * change handlers are attached only while the object is enabled.
 */
using UnityEngine;

public class UIadvancedItem : MonoBehaviour {

	public UILabel headingLabel;
	public UISlider upperSlider;
	public UISlider lowerSlider;

	public UILabel upperLabel;
	public UILabel lowerLabel;

	public UISprite fadeoutSprite;
	public UISprite iconSprite;

	public string headingName = "ADV. SETTING";
	public string upperName = "FRONT";
	public string lowerName = "REAR";

	public string iconSpriteID;

	public Collider infoCol;

	private void Awake () {
		headingLabel.text = headingName;
		iconSprite.spriteName = iconSpriteID;
	}

	private void OnEnable () {
		EventDelegate.Add(upperSlider.onChange, OnUpperChange);
		EventDelegate.Add(lowerSlider.onChange, OnLowerChange);
	}
	
	private void OnDisable () {
		// Removing what OnEnable added stops each enable from stacking another handler.
		EventDelegate.Remove(upperSlider.onChange, OnUpperChange);
		EventDelegate.Remove(lowerSlider.onChange, OnLowerChange);
	}

	private void OnUpperChange() {
		// UIProgressBar.current is the slider raising the change, read during the callback.
		var sliderValue = UIProgressBar.current.value;
		// The "00" format always gives at least two digits: 0.05 shows as "05", 0.5 as "50" and 1
		// as "100".
		upperLabel.text = upperName + " " + (sliderValue*100f).ToString("00") + "%";
	}
	
	private void OnLowerChange() {
		var sliderValue = UIProgressBar.current.value;
		lowerLabel.text = lowerName + " " + (sliderValue*100f).ToString("00") + "%";
	}

	public void open() {
		fadeoutSprite.alpha = 0f;
		upperSlider.GetComponent<Collider>().enabled = true;
		lowerSlider.GetComponent<Collider>().enabled = true;
		upperSlider.thumb.GetComponent<Collider>().enabled = true;
		lowerSlider.thumb.GetComponent<Collider>().enabled = true;
		infoCol.enabled = true;

		upperLabel.text = upperName + " " + (upperSlider.value*100f).ToString("00") + "%";
		lowerLabel.text = lowerName + " " + (lowerSlider.value*100f).ToString("00") + "%";
	}

	public void disable() {

		// Turning off the slider, thumb and info colliders blocks taps, and the sprite at 0.7
		// alpha greys the row out.
		fadeoutSprite.alpha = 0.7f;
		upperSlider.GetComponent<Collider>().enabled = false;
		lowerSlider.GetComponent<Collider>().enabled = false;
		upperSlider.thumb.GetComponent<Collider>().enabled = false;
		lowerSlider.thumb.GetComponent<Collider>().enabled = false;
		infoCol.enabled = false;
	}

	public void reset() {
		upperSlider.value = 0.5f;
		lowerSlider.value = 0.5f;
	}
}
