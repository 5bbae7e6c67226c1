/*
 * Qualifying HUD: Open loads the target time, and each player lap while enabled shows the gap to
 * it until a lap is at or under the target. That lap qualifies the player once: the AI drives the
 * car, audio and HUD fade, the banner shows the track name, and the track is marked purchased and
 * saved.
 */
using UnityEngine;

public class UIwidgetQualifying : MonoBehaviour 
{    
	public GameManager gm;	
	public UILabel currentTimeLabel;
	public UILabel targetTimeLabel;
	public UILabel gapLabel;
	public UIPanel qualifiedPanel;
	public UILabel bannerLabel;
	
	private float qualifyTime;
	private bool hasQualified;

	void OnEnable() {		
		VehicleController.OnPlayerCompletedLap += OnPlayerCompletedLap;
	}
	
	void OnDisable() {
		VehicleController.OnPlayerCompletedLap -= OnPlayerCompletedLap;
	}


    public void Open()
    {
		qualifiedPanel.alpha = 0.0f;
        qualifyTime = GameManager.Instance.getQualifyTime();
        hasQualified = false;
		targetTimeLabel.text = qualifyTime.ToString("0.000");
		gapLabel.text = string.Empty;
		NGUITools.SetActive(gameObject, true);
	}


	void OnPlayerCompletedLap(RacerInfo racer)
	{
		float lapTime = racer.GetLastLaptime();					
		// A positive gap means the lap beat the target; for example, target 60.0 and lap 59.5 show
		// +00.5000 in green, and an equal lap shows 00.0000 in green with no plus.
		float gap = qualifyTime - lapTime;

		if(hasQualified == false)
		{
			targetTimeLabel.text = qualifyTime.ToString("0.000");
			string gapText = gap.ToString("00.0000");						
			if(gap > 0f) {
				gapText = "+" + gapText;
			}
			gapLabel.text = gapText;
			
			if(gap >= 0f)
				gapLabel.color = Color.green;
			else
				gapLabel.color = Color.red;
		}
		
		//Check if qualification is complete
		if(gap >= 0f && hasQualified == false)
        {
			OnPlayerQualified(lapTime);
		}
	}
	
	
	void OnPlayerQualified(float lapTime)
	{
		VehicleController playerController = GameManager.Instance.soloVehicle.GetComponent<VehicleController>();
		playerController.SwitchControlToAI();
		playerController.vehicleHUD.OnPlayerQualified(lapTime);
		GameManager.Instance.soloVehicle.GetComponent<VehicleAudio>().FadeOutAll();
		AudioController.Play("CHECKEREDOUT_GREATJOB");
		GameManager.Instance.HUD.FadeOutExceptWidgets();	
		
		qualifiedPanel.alpha = 1.0f;
		bannerLabel.text = GameManager.Instance.track.name.ToUpper();
		
		// Stops later laps from changing the labels or qualifying again.
		hasQualified = true;
        GameManager.Instance.track.purchased = true;
        GameManager.Instance.prefs.SaveGame();
	}
	
	
	public void OnContinueBtn()
	{			
		GameManager.Instance.LeaveSoloRace();
	}
}
