using UnityEngine;

/// <summary>
/// On the local player's car: shows its speed and gear on the race HUD and its lap, lap times and
/// standing in the header's racing rows.
/// </summary>
public class PlayerVehicleHUD : MonoBehaviour {

    VehicleController vc;
    Drivetrain drivetrain;
    bool isInitialised;
    bool hasQualified;
    float qualifyingLapTime;

    /// <summary>
    /// Called by the factory for the local player's car only.
    /// </summary>
    public void Init() {
        vc = GetComponent<VehicleController>();
        drivetrain = GetComponent<Drivetrain>();
        hasQualified = false;
        isInitialised = true;
        Refresh();
    }

    /// <summary>
    /// Qualifying is done: the current lap time stays on the lap that qualified.
    /// </summary>
    public void OnPlayerQualified(float lapTime) {
        hasQualified = true;
        qualifyingLapTime = lapTime;
        Refresh();
    }

    void Update() {
        if (isInitialised) {
            Refresh();
        }
    }

    void Refresh() {
        GameManager gm = GameManager.Instance;
        RaceManager raceManager = RaceManager.Instance;

        gm.HUD.speed.text = Mathf.RoundToInt(vc.MPH).ToString();
        gm.HUD.gear.text = GearText();

        UIheader header = gm.header;
        RacerInfo racer = vc.racer;

        if (raceModeHasLimitedLaps) {
            header.laps.text = "LAP " + Mathf.Min(raceManager.RaceActiveLap, raceManager.laps) + "/" + raceManager.laps;
        } else {
            header.laps.text = "LAP " + raceManager.RaceActiveLap;
        }

        float currentLapTime = hasQualified ? qualifyingLapTime : Time.time - raceManager.raceStartTime - racer.totalRaceTime;
        header.laptime_current.text = FormatTime(racer.RacerFinished ? racer.GetLastLaptime() : currentLapTime);
        header.laptime_previous.text = FormatTime(raceManager.TimePlayerLast);
        header.laptime_best.text = FormatTime(raceManager.TimePlayerBest);
        header.standing.text = racer.standing + "/" + raceManager.RegisteredRacers.Count;
    }

    static bool raceModeHasLimitedLaps {
        get {
            RaceMode mode = GameManager.Instance.raceMode;
            return mode == RaceMode.multiplayer || mode == RaceMode.champ || mode == RaceMode.singleplayer;
        }
    }

    /// <summary>
    /// Gear 0 is reverse and 1 neutral, so gear 2 shows as 1.
    /// </summary>
    string GearText() {
        if (drivetrain.gear == 0) {
            return "R";
        }
        if (drivetrain.gear == 1) {
            return "N";
        }
        return (drivetrain.gear - 1).ToString();
    }

    /// <summary>
    /// 83.456 gives "1:23.456"; zero or less shows "- - - -".
    /// </summary>
    static string FormatTime(float seconds) {
        if (seconds <= 0f) {
            return "- - - -";
        }
        int minutes = (int)(seconds / 60f);
        return minutes + ":" + (seconds - minutes * 60).ToString("00.000");
    }
}
