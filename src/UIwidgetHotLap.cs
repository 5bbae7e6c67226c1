/*
 * Hot lap HUD: Open reads the track's stored best lap, and while enabled, each completed player
 * lap can lower and save that best and set the gap label. A best of 0 means none is set, so both
 * best labels stay empty until the first lap.
 */
using UnityEngine;

public class UIwidgetHotLap : MonoBehaviour 
{
	public GameManager gm;
    public UILabel currentTimeLabel;
	public UILabel bestTimeTitleLabel;
	public UILabel bestTimeLabel;
	public UILabel gapLabel;	
	
	private float cachedBestTime;
	
	
	void OnEnable()
	{
		VehicleController.OnPlayerCompletedLap += OnPlayerCompletedLap;
	}	
	
	void OnDisable()
	{
		VehicleController.OnPlayerCompletedLap -= OnPlayerCompletedLap;
	}
	
	
	public void Open()
	{
		cachedBestTime = GameManager.Instance.tracks[GameManager.Instance.trackId].hotLapBestTime;
		
		bestTimeLabel.text = cachedBestTime.ToString("0.000");
		
		if(cachedBestTime == 0f)
		{
			bestTimeTitleLabel.text = string.Empty;
			bestTimeLabel.text = string.Empty;
		}
		else
		{
			bestTimeTitleLabel.text = "Best Lap";
			bestTimeLabel.text = cachedBestTime.ToString("0.000");			
		}
		
		gapLabel.text = string.Empty;
		
		NGUITools.SetActive(gameObject, true);
	}	
		
	
	void OnPlayerCompletedLap(RacerInfo racer)
	{
		//Track the latest lap time. If cachedBestTime is 0f, set it			
		float lapTime = racer.GetLastLaptime();				
		// The first lap, or any faster one, becomes the stored best and the game is saved.
		if(cachedBestTime == 0f || lapTime < cachedBestTime) {
			cachedBestTime = lapTime;
			GameManager.Instance.tracks[GameManager.Instance.trackId].hotLapBestTime = cachedBestTime;
			bestTimeLabel.text = cachedBestTime.ToString("0.000");
			bestTimeTitleLabel.text = "Best Lap";
			GameManager.Instance.prefs.SaveGame();
		}
		
		// After an improved lap, the best equals lapTime, so the gap is 0 and the label is
		// cleared; a slower lap shows the negative gap, for example best 61.2 and lap 62.0 give
		// -00.8000.
		float gap = cachedBestTime - lapTime;
		if(gap < 0f)
			gapLabel.text = gap.ToString("00.0000");	
		else
			gapLabel.text = string.Empty;
	}	
	
	
	public void OnContinueBtn()
	{		
		GameManager.Instance.LeaveSoloRace();
	}
}
