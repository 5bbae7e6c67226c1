using UnityEngine;

/// <summary>
/// One track of the game (or the arena track): its scene, price, modes, multiplayer and
/// championship settings, and the player's progress on it (purchased, levels, best hot lap).
/// </summary>
[System.Serializable]
public class trackClass
{
    /// <summary>
    /// The modes the mode menu offers on this track; all on unless the data turns them off.
    /// </summary>
    [System.Serializable]
    public class modesAvailableClass
    {
        public bool endurance = true;
        public bool hotLap = true;
        public bool ladder = true;
        public bool multiplayer = true;
        public bool practice = true;
        public bool regulation = true;
    }

    public string name;
    public string iconName;
    public string sceneName;

    public int price;
    public bool purchased;

    /// <summary>
    /// The mode last picked for this track in the mode menu.
    /// </summary>
    public RaceMode selectedMode = RaceMode.singleplayer;
    public SinglePlayerManager.Mode spSelectedMode = SinglePlayerManager.Mode.ladder;
    [System.NonSerialized]
    public VehicleCategoryData spSelectedCategory;

    public modesAvailableClass modesAvailable = new modesAvailableClass();

    /// <summary>
    /// A lap at or under this time in a qualify session unlocks the track.
    /// </summary>
    public float qualifyTime;
    /// <summary>
    /// Best hot lap in seconds; 0 while none is set.
    /// </summary>
    public float hotLapBestTime;
    public int ladderLevel = 1;
    public int enduranceLevel = 1;

    // multiplayer
    public int laps;
    public int maxDrivers;
    public int minDrivers;
    public int maxBots;
    public float matchmakerTimer;

    /// <summary>
    /// Championship (and arena) points by finishing place: points[0] is the winner's.
    /// </summary>
    public int[] points;

    // damage outside single player
    public float damageMultiplier;
    public float maxDamage;

    // car set-up on this track
    public float engineFriction;
    public float scrubbingPower;
    public float rubberbandingTorqueBonus;
    public Surface playerTrackSurfaceSettings;
    public Surface botTrackSurfaceSettings;

    public Color HUDColor = Color.white;
    public Color headerColor = Color.white;
    public minimapWidget.trackInfo minimap = new minimapWidget.trackInfo();
}
