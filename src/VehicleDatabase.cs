using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every car and racing class of the game. A vehicle's id is its index in vehicles, a class's its
/// index in categories (Rookie Cup, Golden Era, Super Trucks, Modern Era).
/// </summary>
public class VehicleDatabase : MonoBehaviour
{
    static VehicleDatabase instance;

    public static VehicleDatabase Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<VehicleDatabase>();
            }

            return instance;
        }
    }

    public List<VehicleData> vehicles = new List<VehicleData>();
    public List<VehicleCategoryData> categories = new List<VehicleCategoryData>();

    /// <summary>
    /// Physical range of each advanced tuning slider (x at slider 0, y at slider 1), front axle
    /// and rear axle, in the order of UIupgradeDescription.OpenAsAdvUpgrade: tire pressure
    /// (sideways grip), suspension travel, spring rate, bump rate, rebound rate, fast bump, fast
    /// rebound, anti-roll bar, steering trim (front: fast max steering, rear: slow max steering)
    /// and brake torque.
    /// </summary>
    public Vector2[] advTuningFrontRanges;
    public Vector2[] advTuningRearRanges;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Drops every vehicle's loaded textures and model; the menu scene calls it on each load.
    /// </summary>
    public void ClearCaches()
    {
        foreach (VehicleData vehicle in vehicles)
        {
            vehicle.ClearCache();
        }
    }

    /// <summary>
    /// Ids of the vehicles of one class, in database order; empty for no class.
    /// </summary>
    public List<int> GetAllVehicleIdsInCategory(VehicleCategoryData category)
    {
        List<int> ids = new List<int>();

        for (int i = 0; i < vehicles.Count; i++)
        {
            if (vehicles[i].category == category)
            {
                ids.Add(i);
            }
        }

        return ids;
    }
}
