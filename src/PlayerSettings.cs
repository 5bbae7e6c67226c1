using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The local player: a driver with a look per car, career totals and the championship season.
/// </summary>
[System.Serializable]
public class PlayerSettings : DriverInfo
{
    public int championshipSeason = 1;
    public int races;
    public int points2013;
    public int points2014;
    public float arenaET;

    public string gameCenterId;
    public string googlePlayId;
    public bool advancedTuningUnlocked;

    [System.NonSerialized]
    List<CosmeticData> _cachedCosmetics = new List<CosmeticData>();

    /// <summary>
    /// The player's look for each car, indexed like VehicleDatabase.vehicles. A car without an
    /// entry yet starts from its default look.
    /// </summary>
    public List<CosmeticData> cachedCosmetics
    {
        get
        {
            List<VehicleData> vehicles = VehicleDatabase.Instance.vehicles;
            for (int i = _cachedCosmetics.Count; i < vehicles.Count; i++)
            {
                _cachedCosmetics.Add(vehicles[i].defaults.Clone());
            }

            return _cachedCosmetics;
        }
    }

    public override int allTimeCareerPoints
    {
        get { return points2013 + points2014 + points2015; }
    }

    public int multiplayerWins
    {
        get { return mpWinsTrack1 + mpWinsTrack2 + mpWinsTrack3 + mpWinsTrack4 + mpWinsTrack5 + mpWinsTrack6; }
    }

    /// <summary>
    /// Every race won, counted from what is saved: multiplayer wins, championship seasons won,
    /// class events won and the ladder and endurance levels gained (each level is one win).
    /// </summary>
    public int totalWins
    {
        get
        {
            int wins = multiplayerWins + Mathf.Max(0, championshipSeason - 1);

            foreach (VehicleCategoryData category in VehicleDatabase.Instance.categories)
            {
                wins += category.cachedEventWins;
            }

            foreach (trackClass track in GameManager.Instance.tracks)
            {
                wins += Mathf.Max(0, track.ladderLevel - 1) + Mathf.Max(0, track.enduranceLevel - 1);
            }

            return wins;
        }
    }

    public string getTotalWinsText()
    {
        int wins = totalWins;
        return wins + (wins == 1 ? " WIN" : " WINS");
    }

    /// <summary>
    /// Selects the player's car; its cached look becomes the current one.
    /// </summary>
    public void SetVehicleById(int id)
    {
        vehicleId = id;
        cosmeticInfo = cachedCosmetics[id];
    }

    /// <summary>
    /// Keeps a new look (from the paint shop) for the current car.
    /// </summary>
    public void ApplyCosmetics(CosmeticData data)
    {
        cachedCosmetics[vehicleId] = data;
        cosmeticInfo = data;
    }
}
