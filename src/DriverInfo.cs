using UnityEngine;

/// <summary>
/// A driver in a race: the player, a bot or a remote player. Holds the car by id, the livery, the
/// grid slot and the driver's standings (points, multiplayer wins, arena level).
/// </summary>
[System.Serializable]
public class DriverInfo
{
    public string name;
    public VehicleMode mode;

    /// <summary>
    /// 1-based grid slot.
    /// </summary>
    public int gridId;

    /// <summary>
    /// Index into VehicleDatabase.vehicles; vehicle follows it.
    /// </summary>
    public int vehicleId;

    public CosmeticData cosmeticInfo = new CosmeticData();

    /// <summary>
    /// Championship points of the current year.
    /// </summary>
    public int points2015;

    public int mpWinsTrack1;
    public int mpWinsTrack2;
    public int mpWinsTrack3;
    public int mpWinsTrack4;
    public int mpWinsTrack5;
    public int mpWinsTrack6;

    public int arenaLevel;

    /// <summary>
    /// Seconds survived in the last arena round.
    /// </summary>
    [System.NonSerialized]
    public float ET;

    public VehicleData vehicle
    {
        get { return VehicleDatabase.Instance.vehicles[vehicleId]; }
    }

    /// <summary>
    /// Championship points; they count in the current year's standings.
    /// </summary>
    public int points
    {
        get { return points2015; }
        set { points2015 = value; }
    }

    public virtual int allTimeCareerPoints
    {
        get { return points2015; }
    }

    int GetMultiplayerWinsForTrack(int trackId)
    {
        switch (trackId)
        {
            case 0: return mpWinsTrack1;
            case 1: return mpWinsTrack2;
            case 2: return mpWinsTrack3;
            case 3: return mpWinsTrack4;
            case 4: return mpWinsTrack5;
            case 5: return mpWinsTrack6;
        }

        return 0;
    }

    /// <summary>
    /// Multiplayer wins on a track (0-based id), e.g. "3 WINS".
    /// </summary>
    public string GetMultiplayerWinsTextForTrack(int trackId)
    {
        int wins = GetMultiplayerWinsForTrack(trackId);
        return wins + (wins == 1 ? " WIN" : " WINS");
    }
}
