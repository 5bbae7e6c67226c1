using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One car's race state: VehicleController fills it, RaceManager ranks it and the results screens
/// read it. driver may be null for a disqualified racer.
/// </summary>
public class RacerInfo {

    public DriverInfo driver;
    public GameObject vehicle;

    /// <summary>
    /// 1-based place, kept up to date by RaceManager.
    /// </summary>
    public int standing;
    /// <summary>
    /// The standing at the end of each lap; the last entry is the finishing place.
    /// </summary>
    public List<int> lapStandings = new List<int>();
    public List<float> RacerLapTimes = new List<float>();
    /// <summary>
    /// Below zero until the first lap is timed.
    /// </summary>
    public float RacerBestTime = -1f;
    /// <summary>
    /// Distance left to the end of the race; less is ahead.
    /// </summary>
    public float RacerDistance;
    /// <summary>
    /// Distance left to the end of the current lap.
    /// </summary>
    public float lapDistance;
    public bool DQ;
    public bool DNF;

    float raceTime;
    bool racerFinished;

    /// <summary>
    /// Race time at the end of the last completed lap. It is set as a lap completes, which tells
    /// RaceManager to count that lap in the standings at once.
    /// </summary>
    public float totalRaceTime {
        get { return raceTime; }
        set {
            raceTime = value;
            RaceManager.Instance.OnRacerCompletedLap(this);
        }
    }

    /// <summary>
    /// Setting it tells RaceManager at once, so the finishing place is fixed before the lap that
    /// ended the race records its standing.
    /// </summary>
    public bool RacerFinished {
        get { return racerFinished; }
        set {
            bool justFinished = value && !racerFinished;
            racerFinished = value;
            if (justFinished) {
                RaceManager.Instance.OnRacerFinished(this);
            }
        }
    }

    /// <summary>
    /// The time of the last completed lap, 0 before the first.
    /// </summary>
    public float GetLastLaptime() {
        if (RacerLapTimes.Count == 0) {
            return 0f;
        }
        return RacerLapTimes[RacerLapTimes.Count - 1];
    }
}
