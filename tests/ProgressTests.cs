/*
 * Checks what GameRun.Relaunch brings back. One test sets credits, the car with its cosmetics,
 * upgrades, tuning and damage, a sticker, track progress, the championship and bot points, then
 * reads each back after a restart. Another checks what a first run sets up and that the car number
 * it shows survives a restart. The third alters the stored credit value through ObscuredPrefs and
 * checks that the load puts credits at zero.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using TABS.Databases.Stickers;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressComesBackAfterARestart()
    {
        GameRun game = new GameRun();
        GameManager gm = GameManager.Instance;
        // The car is vehicles[2] and its cosmetics are cachedCosmetics[2]; SetVehicleById(2) makes
        // it the player's car, so after the restart cosmeticInfo holds those values.
        VehicleData car = VehicleDatabase.Instance.vehicles[2];
        GameManager.credits = 1234;
        car.purchased = true;
        gm.playerSettings.cachedCosmetics[2].bodyColorId = 3;
        gm.playerSettings.cachedCosmetics[2].number.bNum = 7;
        car.upgrades[(int)UpgradeType.tires].stage = 2;
        car.advTuningSlidersValues[0] = new Vector2(0.2f, 0.9f);
        car.damageSettings[0].cachedHealth = 40;
        gm.playerSettings.SetVehicleById(2);
        StickerDatabase.Instance.hoods[21].purchased = true;
        gm.tracks[1].purchased = true;
        gm.tracks[1].ladderLevel = 3;
        gm.tracks[1].enduranceLevel = 2;
        gm.tracks[1].hotLapBestTime = 31.5f;
        VehicleDatabase.Instance.categories[0].cachedEventWins = 1;
        gm.championship.round = 3;
        // A bot object in the player's slot lets Assert.Same check that the restored field refers
        // to bots[5] itself.
        gm.championship.racers[0] = gm.bots[5];
        gm.playerSettings.championshipSeason = 2;
        gm.playerSettings.points2015 = 50;
        gm.playerSettings.mpWinsTrack1 = 2;
        gm.bots[0].points2015 = 77;
        // Sound is turned off through the settings menu taps rather than a field, and the last
        // assert reads it back.
        game.Do("tap UImainMenu.OnSettingsButton", "tap UISettingsMenu.onSoundButton", "tap UISettingsMenu.onHomeButton");

        game.Relaunch();
        gm = GameManager.Instance;
        car = VehicleDatabase.Instance.vehicles[2];
        string screen = game.Screen();
        Assert.Contains("header/credits: $1,234", screen);
        Assert.Contains("header/pointsLabel: 50 PTS", screen);
        Assert.Contains("header/winsLabel: 7 WINS", screen);
        // gm and car were read again after Relaunch, so these asserts see the loaded objects.
        Assert.True(car.purchased);
        Assert.Equal(2, gm.playerSettings.vehicleId);
        Assert.Equal(3, gm.playerSettings.cosmeticInfo.bodyColorId);
        Assert.Equal(7, gm.playerSettings.cosmeticInfo.number.bNum);
        Assert.Equal(2, car.upgrades[(int)UpgradeType.tires].stage);
        Assert.Equal(new Vector2(0.2f, 0.9f), car.advTuningSlidersValues[0]);
        Assert.Equal(40, car.damageSettings[0].cachedHealth);
        Assert.True(StickerDatabase.Instance.hoods[21].purchased);
        Assert.True(gm.tracks[1].purchased);
        Assert.Equal(3, gm.tracks[1].ladderLevel);
        Assert.Equal(2, gm.tracks[1].enduranceLevel);
        Assert.Equal(31.5f, gm.tracks[1].hotLapBestTime);
        Assert.Equal(3, gm.championship.round);
        Assert.Same(gm.bots[5], gm.championship.racers[0]);
        Assert.Equal(77, gm.bots[0].points2015);
        Assert.False(gm.settingsMenu.sound);
    }

    [Fact]
    public void AFirstRunSetsUpAndSavesTheStartingGame()
    {
        GameRun game = new GameRun();
        // firstRun is true on a new game and false after the restart below.
        Assert.True(GameManager.Instance.prefs.firstRun);
        Assert.Equal(0, GameManager.Instance.playerSettings.vehicleId);
        Assert.True(VehicleDatabase.Instance.vehicles[0].purchased);
        Assert.False(VehicleDatabase.Instance.vehicles[1].purchased);
        Assert.Equal(1, GameManager.Instance.tracks[2].ladderLevel);
        // the championship field holds the player and seven different bots
        Assert.Equal(8, GameManager.Instance.championship.racers.Distinct().Count());
        Assert.Same(GameManager.Instance.playerSettings, GameManager.Instance.championship.racers[0]);
        string settings = game.Do("tap UImainMenu.OnSettingsButton", "screen");
        Assert.Contains("gasPedalLabel: ON", settings);
        Assert.Contains("soundLabel: ON", settings);
        Assert.Contains("controls: TILT ON", settings);
        Assert.Contains("gamecenterLabel: ON", settings);
        string number = game.Do("tap UISettingsMenu.onHomeButton", "screen");
        // Pulls the carNumber entry out of the home screen text so the same string can be looked
        // for after the restart; NotEmpty shows there was one.
        number = System.Text.RegularExpressions.Regex.Match(number, "carNumber: \\d+").Value;
        Assert.NotEmpty(number);

        game.Relaunch();
        Assert.False(GameManager.Instance.prefs.firstRun);
        Assert.Contains(number, game.Screen());
    }

    [Fact]
    public void SavedCreditsThatDecodeBelowZeroLoadAsZero()
    {
        GameRun game = new GameRun();
        // Two saves give the stored int for the same key at 0 credits and at 500.
        GameManager.Instance.prefs.SaveGame();
        int storedZero = ObscuredPrefs.GetInt("8D7B4");
        GameManager.credits = 500;
        GameManager.Instance.prefs.SaveGame();
        int stored500 = ObscuredPrefs.GetInt("8D7B4");
        // The store the save code writes for 500 credits, shifted the same step the other way.
        ObscuredPrefs.SetInt("8D7B4", storedZero - (stored500 - storedZero));

        game.Relaunch();
        // The load shows $0 rather than a negative amount.
        Assert.Contains("header/credits: $0", game.Screen());
        Assert.Equal(0, (int)GameManager.credits);
    }
}
