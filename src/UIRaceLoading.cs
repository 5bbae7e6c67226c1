/*
 * Shows the loading screen before and after races, and fades its panel alpha over 0.3 seconds in
 * both directions. Open picks a plain blackout or a content card whose labels come from the race
 * mode. When the fade-in ends, Open saves the game, flushes PlayerPrefs, submits to GameServices
 * and then runs the caller's action. Close fades out, deactivates the object and then runs its
 * action. Singleplayer cards have their own builder, which chooses the text by the track's
 * selected singleplayer mode.
 */
using UnityEngine;

public class UIRaceLoading : MonoBehaviour
{
    public UILabel headingLabel;
    public UILabel subheadingLabel;
    public UISprite photoSprite;
    public UILabel statusLabel;
    public GameObject blackout;
    public GameObject content;
    
    UIPanel _panel;
	/// <summary>
	/// Looks up the UIPanel on first use and caches it for later calls.
	/// </summary>
	UIPanel panel
	{
		get 
		{
			if(_panel == null)
			{
				_panel = GetComponent<UIPanel>();
			}
			return _panel;
		}
	}

    public void Open(bool isBlackout, float delay, System.Action action)
    {
        trackSoundController.StopRunningTween();
        // Stops the track sound tween and clears the skidmarks before the screen covers the race.
        Skidmarks.Instance.Reset();

        if (isBlackout)
        {
            blackout.SetActive(true);
            content.SetActive(false);
        }
        else
        {
            blackout.SetActive(false);
            content.SetActive(true);
            // Labels are filled only for the content card, so a blackout open leaves them
            // unchanged.
            Init();
        }

        // Alpha is set to 0 before activation so the panel does not flash at full opacity before
        // the tween starts.
        panel.alpha = 0f;
        gameObject.SetActive(true);
        // The tween ignores time scale, so the fade still runs when the game's time scale is 0.
        Prime31.ZestKit.PropertyTweens.floatPropertyTo(panel, "alpha", 0f, 1f, 0.3f)
            .setIsTimeScaleIndependent()
                .setDelay(delay)
                .setCompletionHandler(x =>
                {
                    OnOpenCompleted(action);
                })
                .start();
    }

    void OnOpenCompleted(System.Action action)
    {
	    // Saving happens here, after the screen is fully opaque, and before the caller's action
	    // runs.
	    GameManager.Instance.prefs.SaveGame();

		// Save PlayerPrefs to the device disk
		PlayerPrefs.Save();
		GameServices.Instance.Submit();
        // The action is optional: null skips it.
        if (action != null)
            action();
    }

    public void Close(float delay, System.Action action = null)
    {
        // The fade always starts from full alpha, even if the panel was already faded or inactive.
        panel.alpha = 1f;
        gameObject.SetActive(true);
        Prime31.ZestKit.PropertyTweens.floatPropertyTo(panel, "alpha", 1f, 0f, 0.3f)
            .setIsTimeScaleIndependent()
                .setDelay(delay)
                .setCompletionHandler(x =>
                {
                    OnCloseCompleted(action);
                })
                .start();
    }

    void OnCloseCompleted(System.Action action)
    {
        // The screen is deactivated before the action runs, so the action sees it hidden.
        gameObject.SetActive(false);
        if (action != null)
            action();
    }

    
    void Init()
    {
        string heading = string.Empty;
        string subheading = string.Empty;
        string status = string.Empty;
        
        int trackId = GameManager.Instance.trackId;

        // Singleplayer returns early because SingleplayerInit sets every label itself, including
        // the photo and status that the code after this switch would set.
        switch (GameManager.Instance.raceMode)
        {
            case RaceMode.singleplayer:
                SingleplayerInit();
                return;

            case RaceMode.hotLap:
                heading = GameManager.Instance.tracks[trackId].name.ToUpper() + "    HOT LAP SESSION";
                subheading = "HOT LAP SESSION";
                // The best hot lap time is the status line; a time of zero or less shows as "- - -
                // -".
                status = FormatTimeWithDecimals(GameManager.Instance.tracks[trackId].hotLapBestTime);
                break;

            case RaceMode.practice:
                heading = GameManager.Instance.tracks[trackId].name.ToUpper() + "    PRACTICE SESSION";
                subheading = "PRACTICE SESSION";
                // Practice has no status line.
                status = string.Empty;
                break;
                
            case RaceMode.qualify:
                heading = GameManager.Instance.tracks[trackId].name.ToUpper() + "    QUALIFY SESSION";
                subheading = "QUALIFY SESSION";
                status = FormatTimeWithDecimals(GameManager.Instance.tracks[trackId].qualifyTime);
                break;

            case RaceMode.multiplayer:
                blackout.SetActive(false);
                heading = GameManager.Instance.tracks[trackId].name.ToUpper() + "    MULTIPLAYER    " + GameManager.Instance.tracks[trackId].laps.ToString() + " LAPS";
                subheading = GameManager.Instance.playerSettings.GetMultiplayerWinsTextForTrack(trackId);
                // The multiplayer status is the prize for first place on this track; a prize of
                // 25000 shows as "$25,000 1ST PRIZE" in a culture that groups digits with commas.
                status = "$" + GameManager.Instance.multiplayer.GetCashPrize(1,trackId).ToString("N0") + " 1ST PRIZE";
                break;

            case RaceMode.champ:
                heading = "CHAMPIONSHIP SEASON " + GameManager.Instance.playerSettings.championshipSeason.ToString() + "    " + GameManager.Instance.championship.laps.ToString() + " LAPS";
                subheading = "RACE " + GameManager.Instance.championship.round.ToString();
                status = "$" + GameManager.Instance.championship.prize.ToString("N0") + " SEASON PRIZE";
                break;
        }
        
        headingLabel.text = heading;
        subheadingLabel.text = subheading;

		photoSprite.spriteName = GameManager.Instance.track.iconName;        
		statusLabel.text = status;
    }
    
    void SingleplayerInit()
    {
        blackout.SetActive(false);
        
        string heading = string.Empty;
        string subheading = string.Empty;
        string status = string.Empty;
        
        int trackId = GameManager.Instance.trackId;
        // The level starts at 0 and is set only by the ladder and endurance cases.
        int level = 0;

        switch (GameManager.Instance.track.spSelectedMode)
        {
            case SinglePlayerManager.Mode.ladder:
                level = GameManager.Instance.track.ladderLevel;
                heading = GameManager.Instance.track.name.ToUpper() + "  LADDER  " + GameManager.Instance.singlePlayer.trackSettings[trackId].ladder.laps.ToString() + " LAPS";
                subheading = "LEVEL " + level.ToString();
                status = "$" + GameManager.Instance.singlePlayer.trackSettings[trackId].ladder.getPrize(1, level).ToString("N0") + " 1ST PRIZE";
                break;
                
            case SinglePlayerManager.Mode.endurance:
                level = GameManager.Instance.track.enduranceLevel;
                heading = GameManager.Instance.track.name.ToUpper() + "  ENDURANCE  " + GameManager.Instance.singlePlayer.trackSettings[trackId].endurance.laps.ToString() + " LAPS";
                subheading = "LEVEL " + level.ToString();
                status = "$" + GameManager.Instance.singlePlayer.trackSettings[trackId].endurance.getPrize(1, level).ToString("N0") + " 1ST PRIZE";
                break;
                
            case SinglePlayerManager.Mode.regulation:
                difficultyType trackDifficulty = GameManager.Instance.singlePlayer.trackSettings[trackId].regulation.Difficulty;
                // The difficulty is cast to int and used as the index into perDifficultySettings,
                // so the laps and prize both come from the entry for the current difficulty.
                int regulationLaps = GameManager.Instance.singlePlayer.trackSettings[trackId].regulation.perDifficultySettings[(int)trackDifficulty].laps;
                
                heading = GameManager.Instance.track.name.ToUpper() + "  REGULATION  " + regulationLaps + " LAPS";
                // The subheading is the difficulty's enum name in upper case.
                subheading = trackDifficulty.ToString().ToUpper();

                int prize = GameManager.Instance.singlePlayer.trackSettings[trackId].regulation.perDifficultySettings[(int)trackDifficulty].getPrizeForStanding(1);
                status = "$" + prize.ToString("N0") + " 1ST PRIZE";
                break;
                
            case SinglePlayerManager.Mode.classEvents:
                // Class events take their name, laps and prize from the player vehicle's category,
                // not from the track settings.
                VehicleCategoryData category = GameManager.Instance.playerSettings.vehicle.category;
                heading = category.name.ToUpper() + " CLASS EVENT";
                subheading = category.laps + " LAPS";
                status = "$" + category.GetPrize(1).ToString("N0") + " 1ST PRIZE";
                break;
        }
        
        headingLabel.text = heading;
        subheadingLabel.text = subheading;

        photoSprite.spriteName = GameManager.Instance.track.iconName;
        statusLabel.text = status;
    }
    
    string FormatTimeWithDecimals(float TimeValue)
    {
        // A time of zero or less keeps this placeholder, so an unset time shows dashes.
        string status = "- - - -";
        if (TimeValue > 0f)
        {
            // Takes minutes and seconds from a TimeSpan and milliseconds from the float; 75.25
            // gives 1, 15 and 250, so the text is "1:15.250".
            System.TimeSpan t = System.TimeSpan.FromSeconds(TimeValue);
            float min = t.Minutes;
            float sec = t.Seconds;
            float ms = ((TimeValue * 1000f) % 1000);

            if (min > 0f)
                status = string.Format("{0:0}:{1:00}.{2:000}", min, sec, ms);
            else
                status = string.Format("{1:00}.{2:000}", min, sec, ms) + " SEC";
        }

        return status;
    }
}
