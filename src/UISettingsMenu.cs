/*
 * Holds the player's option flags and steering sliders and mirrors them into on-screen labels.
 * Each button handler flips one setting and updates its label; the sound and game-services
 * handlers also raise a static event carrying the new state. Open rescans the scene for
 * LightSettings, redraws everything through refresh and resets the scrolling menu. Close hides the
 * menu and saves the game. The steering getters map slider positions from 0..1 into ranges set in
 * the inspector, and the graphics slider picks one of four quality levels.
 */
using UnityEngine;

public class UISettingsMenu : UIbaseclass {

	[HideInInspector]public bool sound = true;
	[HideInInspector]public bool music = true;

	[HideInInspector]public bool reverseLookback = true;
	[HideInInspector]public bool gameServices = true;
	
	public UISlider tiltSteeringSlider;
	public UISlider touchSteeringSlider;

	public UILabel gasPedalLabel;
	public UILabel musicLabel;
	public UILabel soundLabel;
	public UILabel controls;
	public UILabel reverseLookbackLabel;
	public UILabel gamecenterLabel;
	public UILabel cloudSavingLabel;
	public UILabel lastSaveLabel;

	[HideInInspector] public controlscheme controlScheme;

	public UIScrollView slidingMenu;
	public GameObject cloudRestore;
	public GameObject restorePurchases;

	public UILabel gameServicesHeadingLabel;
	public UISprite gameServicesIconSprite;

	public UILabel graphicsSettingLabel;
	public UISlider graphicsSlider;

	[HideInInspector] public bool gasPedalActive;

	private LightSettings[] lights;

	public Vector2 tiltSteeringLimits;
	public Vector2 touchSteeringLimits;

	public static event eventHandler onSoundStateChange;
	public static event eventHandler onGamecenterStateChange;

	public float GetTiltSteeringSetting() {
		// Lerp clamps the slider value, so the result always lies between the two limits; slider
		// 0.5 with limits (1, 3) gives 2.
		return Mathf.Lerp(tiltSteeringLimits.x, tiltSteeringLimits.y, tiltSteeringSlider.value);
	}

	public float GetTouchSteeringSetting() {
		return Mathf.Lerp(touchSteeringLimits.x, touchSteeringLimits.y, touchSteeringSlider.value);
	}

	public float GetMigratedTiltSensitivitySliderValue(float oldSliderValue) {
		// An old slider value is read as a multiplier between 0.75 and 1.25, then placed within
		// the current tilt limits: 0.5 becomes 1.0, which with limits (0.5, 1.5) gives a new
		// slider value of 0.5.
		float unmappedValue = Mathf.Lerp(0.75f, 1.25f, oldSliderValue);
		return Mathf.InverseLerp(tiltSteeringLimits.x, tiltSteeringLimits.y, unmappedValue);
	}

	public void OnQualitySliderChange(float value) {
		// Values from 0.4 up to 0.9 give level 2, which holds the 0.75 the medium level snaps to.
		int qualityLevel = 0;
		if (value < 0.1f) qualityLevel = 0;
		else if (value < 0.4f) qualityLevel = 1;
		else if (value < 0.9f) qualityLevel = 2;
		else qualityLevel = 3;

		// Work is done only when the level actually changes, so repeated slider events at the same
		// level do nothing.
		if (QualitySettings.GetQualityLevel() != qualityLevel) {
			Debug.Log("settings slider is attempting to change graphics quality to level " + qualityLevel);

			QualityManager.SetQualityLevel(qualityLevel);				
			QualitySettings.shadowDistance = GameManager.Instance.SHADOW_DIST_RACE;

			RefreshQualityLevelDisplayed();
			// lights comes from the scene scan in Open, so this loop needs Open to have run first.
			for (int i=0; i < lights.Length; i++) {
				LightSettings item = lights[i];
				item.Refresh();
			}

			Debug.Log("qualitySettings has been changed to level " + QualitySettings.GetQualityLevel());
		} 
	}

	private void Update() {
		if ( Input.GetKeyDown(KeyCode.Escape) ) {
			bool buyCashIsActive = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
			if (buyCashIsActive == false) onHomeButton();
		}
	}

	public void RefreshQualityLevelDisplayed() {
		int qualLevel = QualitySettings.GetQualityLevel();

		string qualLevelString = "Setting: ";
		// Each snapped slider position lies inside the band that OnQualitySliderChange maps back
		// to the same level; for example, 0.25 falls in level 1's band of 0.1 to 0.4. A level
		// outside 0 to 3 leaves the slider alone, and the label reads just "Setting: ".
		switch(qualLevel) {
			case 0:
			graphicsSlider.value = 0.0f;
			qualLevelString += "BASIC";
			break;
			
			case 1:
			graphicsSlider.value = 0.25f;
			qualLevelString += "LOW";
			break;
			
			case 2:
			graphicsSlider.value = 0.75f;
			qualLevelString += "MEDIUM";
			break;
			
			case 3:
			graphicsSlider.value = 1.0f;
			qualLevelString += "HIGH";
			break;
		}
		graphicsSettingLabel.text = qualLevelString;
	}

	public override void Open() {		
		lights = FindObjectsOfType<LightSettings>();

		NGUITools.SetActive( this.gameObject, true );
		refresh();
		this.slidingMenu.ResetPosition();
		this.slidingMenu.transform.localPosition = new Vector3(0f,0f,0f);

		gameServicesHeadingLabel.text = "Play Game Services";
		gameServicesIconSprite.spriteName = "options icon - playGameServices";
		cloudRestore.SetActive(false);
		restorePurchases.SetActive(false);
	}

	public override void Close() {
		NGUITools.SetActive( this.gameObject, false );
		// Closing is the point at which changed settings are saved.
		GameManager.Instance.prefs.SaveGame();
	}

	public void refresh() {
		RefreshQualityLevelDisplayed();

		if (gasPedalActive) gasPedalLabel.text = "ON";
		else gasPedalLabel.text = "AUTO";

		if (sound) soundLabel.text = "ON";
		else soundLabel.text = "OFF";

		if (music) musicLabel.text = "OFF";
		else musicLabel.text = "ON";

		if (reverseLookback) reverseLookbackLabel.text = "OFF";
		else reverseLookbackLabel.text = "ON";

		refreshControlScheme();

		if (gameServices) gamecenterLabel.text = "ON";
		else gamecenterLabel.text = "OFF";
	}

	private void refreshControlScheme() {
		switch (controlScheme) {
			case controlscheme.tiltSteering: controls.text = "TILT ON"; break;
			case controlscheme.touchSteering: controls.text = "TILT OFF"; break;
		}
	}

	public void updateSoundEvent() {
		// The null check skips the call when nothing has subscribed.
		if (onSoundStateChange != null) onSoundStateChange(sound);
	}
	public void updateGamecenterEvent() { 
		if (onGamecenterStateChange != null) onGamecenterStateChange(gameServices);
	}

	private void onSteeringSlider(float Value) {
			
	}

	public void OnGasPedalButton() {
		if (gasPedalActive) 
		{
			gasPedalActive = false;
			gasPedalLabel.text = "AUTO";
		} 
		else 
		{
			gasPedalActive = true;
			gasPedalLabel.text = "ON";
		}
	}

	public void onSoundButton() {
		if (sound) {
			sound = false;
			soundLabel.text = "OFF";
		} else {
			sound = true;
			soundLabel.text = "ON";
		}
		updateSoundEvent();
	}

	public void onMusicButton() {
		if (music) {
			music = false;
			musicLabel.text = "ON";
			GameManager.Instance.PlayMusic();
		} else {
			music = true;
			musicLabel.text = "OFF";
			GameManager.Instance.StopMusic(0f);
		}	
	}

	public void onReverseLookbackButton() {
		if (reverseLookback) {
			reverseLookback = false;
			reverseLookbackLabel.text = "ON";
		} else {
			reverseLookback = true;
			reverseLookbackLabel.text = "OFF";
		}	
	}

	public void onControlsButton() {
		// Steps to the next scheme and wraps from touchSteering back to tiltSteering, so repeated
		// presses cycle through the schemes.
		controlScheme++;
		if (controlScheme > controlscheme.touchSteering) controlScheme = controlscheme.tiltSteering;
		refreshControlScheme();
	}

	public void onGamecenterButton() {
		if (gameServices) {
			gameServices = false;
			gamecenterLabel.text = "OFF";
		} else {
			gameServices = true;
			gamecenterLabel.text = "ON";
			// Only switching services on starts a login; switching off just updates the flag and
			// raises the event.
			GameServices.Instance.Login();
		}
		updateGamecenterEvent();	
	}

	public void OnCloudSavingButton() {

	}

	public void OnRestorePurchasesBtn() {
		PurchaseManager.Instance.RequestRestorePurchases();
	}

	public void onHomeButton() {
		Close();
	}

	/// <summary>
	/// Signature shared by both static events; the bool is the setting's new value.
	/// </summary>
	public delegate void eventHandler(bool state);
}
