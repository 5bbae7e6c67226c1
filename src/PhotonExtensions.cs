using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// What the game keeps in Photon's custom properties: each player's grid slot, Google Play id and
/// driver card (name, car, livery, wins, points), and each room's tier and track.
/// </summary>
public static class PhotonExtensions
{
    public const string GRID_ID = "gridId";
    public const string GOOGLE_PLAY_ID = "googlePlayId";
    public const string VEHICLE_ID = "vehicleId";
    public const string BODY_COLOR = "bodyColor";
    public const string HOOD_STICKER = "hoodSticker";
    public const string NUMBER = "number";
    public const string NUMBER_COLORS = "numberColors";
    public const string MP_WINS = "mpWins";
    public const string POINTS = "points";
    public const string ARENA_LEVEL = "arenaLevel";

    public const string TIER = "tier";
    public const string TRACK = "track";

    public static void SetGooglePlayID(this PhotonPlayer player, string googlePlayId)
    {
        Hashtable properties = new Hashtable();
        properties[GOOGLE_PLAY_ID] = googlePlayId;
        player.SetCustomProperties(properties);
    }

    public static void SaveGridId(this PhotonPlayer player, int gridId)
    {
        Hashtable properties = new Hashtable();
        properties[GRID_ID] = gridId;
        player.SetCustomProperties(properties);
    }

    /// <summary>
    /// The player's 1-based grid slot; 0 before one is given.
    /// </summary>
    public static int LoadGridId(this PhotonPlayer player)
    {
        return GetInt(player.customProperties, GRID_ID);
    }

    /// <summary>
    /// Publishes the driver card the other players show in their lobby and race.
    /// </summary>
    public static void SaveDriverData(this PhotonPlayer player, DriverInfo driver)
    {
        player.name = driver.name;

        RaceNumber number = driver.cosmeticInfo.number;
        Hashtable properties = new Hashtable();
        properties[VEHICLE_ID] = driver.vehicleId;
        properties[BODY_COLOR] = driver.cosmeticInfo.bodyColorId;
        properties[HOOD_STICKER] = driver.cosmeticInfo.hoodStickerId;
        properties[NUMBER] = new int[] { number.aNum, number.bNum, number.cNum };
        properties[NUMBER_COLORS] = new int[] { number.fillId, number.innerId, number.outerId };
        properties[MP_WINS] = new int[] { driver.mpWinsTrack1, driver.mpWinsTrack2, driver.mpWinsTrack3,
                                          driver.mpWinsTrack4, driver.mpWinsTrack5, driver.mpWinsTrack6 };
        properties[POINTS] = driver.points;
        properties[ARENA_LEVEL] = driver.arenaLevel;
        player.SetCustomProperties(properties);
    }

    /// <summary>
    /// The driver card of a player in the room, as a remote driver on its grid slot.
    /// </summary>
    public static DriverInfo LoadDriverData(this PhotonPlayer player)
    {
        Hashtable properties = player.customProperties;

        DriverInfo driver = new DriverInfo();
        driver.name = player.name;
        driver.mode = VehicleMode.remotePlayer;
        driver.gridId = GetInt(properties, GRID_ID);
        driver.vehicleId = GetInt(properties, VEHICLE_ID);
        driver.cosmeticInfo.bodyColorId = GetInt(properties, BODY_COLOR);
        driver.cosmeticInfo.hoodStickerId = GetInt(properties, HOOD_STICKER);

        int[] number = (int[])properties[NUMBER];
        driver.cosmeticInfo.number.aNum = number[0];
        driver.cosmeticInfo.number.bNum = number[1];
        driver.cosmeticInfo.number.cNum = number[2];

        int[] numberColors = (int[])properties[NUMBER_COLORS];
        driver.cosmeticInfo.number.fillId = numberColors[0];
        driver.cosmeticInfo.number.innerId = numberColors[1];
        driver.cosmeticInfo.number.outerId = numberColors[2];

        int[] wins = (int[])properties[MP_WINS];
        driver.mpWinsTrack1 = wins[0];
        driver.mpWinsTrack2 = wins[1];
        driver.mpWinsTrack3 = wins[2];
        driver.mpWinsTrack4 = wins[3];
        driver.mpWinsTrack5 = wins[4];
        driver.mpWinsTrack6 = wins[5];

        driver.points = GetInt(properties, POINTS);
        driver.arenaLevel = GetInt(properties, ARENA_LEVEL);
        return driver;
    }

    /// <summary>
    /// The tier of the cars raced in the room: the index of their class.
    /// </summary>
    public static int getTier(this Room room)
    {
        return GetInt(room.customProperties, TIER);
    }

    /// <summary>
    /// The id of the track the room races on.
    /// </summary>
    public static int getTrack(this Room room)
    {
        return GetInt(room.customProperties, TRACK);
    }

    static int GetInt(Hashtable properties, string key)
    {
        object value = properties[key];
        return (value is int) ? (int)value : 0;
    }
}
