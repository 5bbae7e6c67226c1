/// <summary>
/// A racing class (Rookie Cup, Golden Era...): its class event's track, laps, damage and prizes.
/// Vehicles name it by index, so every vehicle of a class shares this one object and classes can be
/// compared by reference.
/// </summary>
[System.Serializable]
public class VehicleCategoryData
{
    public string name;
    public string description;
    public string iconSpriteName;
    public string lockedMessage;

    /// <summary>
    /// Index into GameManager.tracks of the track the class event is raced on.
    /// </summary>
    public int trackId;
    public int damageMeterSetting;
    public int laps;
    public float damageMultiplier;
    public float maxDamage;

    /// <summary>
    /// Class event prize by finishing place: prizes[0] is the winner's.
    /// </summary>
    public int[] prizes;

    /// <summary>
    /// Class events won, saved.
    /// </summary>
    [System.NonSerialized]
    public int cachedEventWins;

    /// <summary>
    /// Prize for a 1-based finishing place.
    /// </summary>
    public int GetPrize(int standing)
    {
        return prizes[standing - 1];
    }

    /// <summary>
    /// The class is open to the player once they own a car of it.
    /// </summary>
    public bool Unlocked()
    {
        foreach (VehicleData vehicle in VehicleDatabase.Instance.vehicles)
        {
            if (vehicle.purchased && vehicle.category == this)
            {
                return true;
            }
        }

        return false;
    }
}
