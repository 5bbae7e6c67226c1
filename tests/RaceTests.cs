/*
 * Plays solo races through GameRun commands: entering a session by mode, sending laps as triggers,
 * pausing through taps, Escape and focus changes, and striking the car with collide commands. The
 * checks cover the HUD, Time.timeScale, damage panels, standings and lap counting. StartSolo and
 * Drive are the shared entry points, and several tests restart with Relaunch to read back best
 * times, purchases and HUD choices.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The race core: solo sessions, the HUD, pause and damage, then the rules they rest on.
/// </summary>
public class RaceTests
{
    /// <summary>
    /// A property, so after Relaunch it reads the new GameManager.Instance rather than one held
    /// from before the restart.
    /// </summary>
    static GameManager gm { get { return GameManager.Instance; } }

    /// <summary>
    /// One full player lap: the one-third, midpoint and finish triggers in the order a lap counts,
    /// joined by '|' for Drive to split.
    /// </summary>
    const string Lap = "trigger \"player vehicle\" onethridpoint|trigger \"player vehicle\" Midpoint|trigger \"player vehicle\" FinishPoint";

    /// <summary>
    /// Joins every argument with '|' and splits again, so Lap strings and single commands mix;
    /// Drive(game, "wait 1", Lap) sends four commands.
    /// </summary>
    static string Drive(GameRun game, params string[] commands)
    {
        return game.Do(string.Join("|", commands).Split('|'));
    }

    static void StartSolo(GameRun game, int trackItem, string mode)
    {
        game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenuTrackItem#" + trackItem + ".OnBtn", "tap UIModeMenu." + mode);
        // Qualify starts its session straight from the mode button; the other modes need Race
        // tapped after.
        if (mode != "OnQualifyBtn") game.Do("tap UIModeMenu.OnRaceBtn");
    }

    [Fact]
    public void QualifyingLapAtTheTargetUnlocksTheTrack()
    {
        GameRun game = new GameRun();
        StartSolo(game, 3, "OnQualifyBtn");
        string loading = game.Do("wait 1", "screen");
        Assert.Contains("content/headingLabel: COPPER CREEK    QUALIFY SESSION", loading);
        Assert.Contains("content/tipLabel: TIP: ", loading);

        // The lap after a 30 second wait misses the 26.000 second target the mode menu showed, so
        // the gap is negative and red and the track stays unbought.
        Drive(game, "wait 10", "trigger \"player vehicle\" FinishPoint", "wait 30", Lap);
        UILabel gap = gm.HUD.widgets.qualifying.gapLabel;
        Assert.StartsWith("-", gap.text);
        Assert.Equal(Color.red, gap.color);
        Assert.False(gm.tracks[1].purchased);

        // A lap after only 10 seconds beats the target, turning the gap positive and green.
        Drive(game, "wait 10", Lap);
        Assert.StartsWith("+", gap.text);
        Assert.Equal(Color.green, gap.color);

        game.Do("tap UIwidgetQualifying.OnContinueBtn", "wait 5");
        game.Relaunch();
        // Finishing through Continue is what leaves the unlock in place for the restart.
        Assert.True(gm.tracks[1].purchased);
    }

    [Fact]
    public void HotLapBestIsKeptOverARestart()
    {
        GameRun game = new GameRun();
        StartSolo(game, 2, "OnHotLapBtn");
        Drive(game, "wait 10", Lap, "wait 20", Lap);
        float best = gm.tracks[0].hotLapBestTime;
        Assert.InRange(best, 1f, 20f);
        Assert.StartsWith("-", gm.HUD.widgets.hotLap.gapLabel.text);

        game.Relaunch();
        Assert.Equal(best, gm.tracks[0].hotLapBestTime);
        game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenuTrackItem#2.OnBtn", "tap UIModeMenu.OnHotLapBtn");
        // The stat prints the saved best with format 00.000, so 12.3456 would read 12.346 SEC.
        Assert.Contains("statLabel: " + best.ToString("00.000") + " SEC", game.Screen());
    }

    [Fact]
    public void HudDrivesTheCarShowsTheLapAndKeepsItsChoices()
    {
        GameRun game = new GameRun();
        // With no track chosen, Race leads to the solo start menu, whose Race button starts the
        // session.
        game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenu.OnRaceBtn", "wait 1", "tap UIspStartMenu.OnRaceButton", "wait 12");
        PlayerVehicleInput input = GameObject.Find("player vehicle").GetComponent<PlayerVehicleInput>();
        game.Do("tap UIHUD.onAcellPress", "tap UIHUD.onBrakePress");
        Assert.Equal(1f, input.throttle);
        Assert.Equal(1f, input.brake);

        // Read before switching so the restart check can expect the next enum value.
        widgetType widget = gm.HUD.widgets.widget;
        game.Do("tap UIHUD.onMainCamButton", "tap UIHUDWidgets.OnSwitchButton");
        string racing = Drive(game, Lap, "wait 1", "screen");
        // After one lap of three the HUD shows lap 2, a previous time as m:ss.fff and the player
        // first of eight.
        Assert.Contains("racing/laps: LAP 2/3", racing);
        Assert.Matches("racing/laptime_previous: 0:\\d\\d\\.\\d{3}", racing);
        Assert.Contains("racing/standing: 1/8", racing);

        game.Do("tap UIHUD.onPauseButton", "tap UIPauseMenu.onExitButton", "wait 5");
        Assert.DoesNotContain("racing/", game.Screen());
        game.Relaunch();
        // The camera choice and the advanced widget both survive the restart.
        Assert.Equal(1, gm.HUD.camID);
        Assert.Equal((int)widget + 1, (int)gm.HUD.widgets.widget);
    }

    [Fact]
    public void PauseStopsTimeAndExitLeavesBySessionMode()
    {
        GameRun game = new GameRun();
        StartSolo(game, 2, "OnPracticeBtn");
        game.Do("wait 5", "tap UIHUD.onPauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(gm.pauseMenu.gameObject.activeSelf);
        game.Do("tap UIPauseMenu.onResumeButton");
        Assert.Equal(1f, Time.timeScale);
        // Escape pauses like the pause button.
        game.Do("key Escape");
        Assert.Equal(0f, Time.timeScale);
        // Losing focus pauses again right after a resume.
        game.Do("tap UIPauseMenu.onResumeButton", "focus false");
        Assert.Equal(0f, Time.timeScale);

        game.Do("tap UIPauseMenu.onExitButton", "wait 5");
        // Exit restores time to 1, and a practice session returns to the mode menu.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(gm.modeMenu.gameObject.activeSelf);
    }

    [Fact]
    public void CollisionDamageIsScaledByTheTrackAndReachesTheRepairShop()
    {
        GameRun game = new GameRun();
        StartSolo(game, 2, "OnPracticeBtn");
        game.Do("wait 5", "collide \"player vehicle\" RaceManager 40");
        // Practice takes no damage: after a hit of 40 every panel is still at full health.
        Assert.All(gm.playerSettings.vehicle.damageSettings, d => Assert.Equal(d.maxHealth, d.cachedHealth));
        game.Do("tap UIHUD.onPauseButton", "tap UIPauseMenu.onExitButton", "wait 5", "tap UIModeMenu.OnHomeBtn");

        // hot lap on track 0: multiplier 0.5, at most a quarter of the panel's health a hit
        StartSolo(game, 2, "OnHotLapBtn");
        game.Do("wait 10", "collide \"player vehicle\" RaceManager 12");
        // Damage is summed over all panels as max minus current health: 10 after the hit of 12, 35
        // after the next hit of 40.
        Assert.Equal(10f, gm.playerSettings.vehicle.damageSettings.Sum(d => d.maxHealth - d.cachedHealth));
        game.Do("collide \"player vehicle\" RaceManager 40");
        Assert.Equal(35f, gm.playerSettings.vehicle.damageSettings.Sum(d => d.maxHealth - d.cachedHealth));
        UIDamageMeter meter = gm.HUD.damageMeter;
        // With 35 damage taken, three of the meter's panels still show the healthy colour.
        Assert.Equal(3, meter.panels.Count(p => p.color == meter.healthyColor));
        game.Do("tap UIHUD.onPauseButton", "tap UIPauseMenu.onExitButton", "wait 5", "tap UIModeMenu.OnHomeBtn", "tap UImainMenu.OnRepairsBtn");
        Assert.Contains("buttonTitleLabel: REPAIR ALL", game.Screen());
    }

    [Fact]
    public void StandingsFollowTheDistanceLeftAndFinishersKeepTheirOrder()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenu.OnRaceBtn", "wait 1", "tap UIspStartMenu.OnRaceButton", "wait 12");
        var racers = RaceManager.Instance.RegisteredRacers;
        // RegisteredRacers stays in standing order, 1 to n, and sorting by RacerDistance gives the
        // same order, so less distance means a better place.
        Assert.Equal(Enumerable.Range(1, racers.Count), racers.Select(r => r.standing));
        Assert.Equal(racers.OrderBy(r => r.RacerDistance).Select(r => r.standing), racers.Select(r => r.standing));

        RacerInfo player = RaceManager.Instance.cachedPlayerInfo;
        // The player starts behind someone; one lap puts it first in the list.
        Assert.NotEqual(1, player.standing);
        Drive(game, Lap, "wait 1");
        Assert.Same(player, racers[0]);

        RacerInfo last = racers[racers.Count - 1];
        // Three more laps finish the player's race; a bot lap after that does not move it from
        // first.
        Drive(game, Lap, Lap, Lap.Replace("player vehicle", "bot vehicle"), "wait 1");
        Assert.True(player.RacerFinished);
        Assert.Equal(1, player.standing);
        Drive(game, Lap.Replace("player vehicle", "bot vehicle"), Lap.Replace("player vehicle", "bot vehicle"), "wait 1");
        // A bot that finishes later takes second, below the finished player.
        RacerInfo bot = racers.First(r => r.driver.mode == VehicleMode.bot && r.RacerFinished);
        Assert.Equal(2, bot.standing);
        Assert.Equal(1, player.standing);
    }

    [Fact]
    public void StandingsRowsListOnlyTheRacersAheadOfThePlayer()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenu.OnRaceBtn", "wait 1", "tap UIspStartMenu.OnRaceButton", "wait 12");
        var racers = RaceManager.Instance.RegisteredRacers;
        // The '#' is left for each call to fill with a bot number, as in "bot vehicle"#1.
        string botLap = Lap.Replace("\"player vehicle\"", "\"bot vehicle\"#");
        // two bots lap and pass the player, now third: the rows above it show them
        Drive(game, Lap, botLap.Replace("#", "#1"), botLap.Replace("#", "#2"), "wait 1");
        Assert.Equal(3, RaceManager.Instance.cachedPlayerInfo.standing);
        // racers[1] is the racer in second place, and its car number fills standings row 2.
        string number = racers[1].driver.cosmeticInfo.number.GetText();
        Assert.Contains("racing/standings[2]/fillLabel: " + number, game.Screen());

        // the player leads by a lap: a bot's lap behind it fills no row
        string screen = Drive(game, Lap, botLap.Replace("#", "#3"), "wait 1", "screen");
        Assert.Equal(1, RaceManager.Instance.cachedPlayerInfo.standing);
        // Leading again, the player has no racers ahead, so neither row is shown.
        Assert.DoesNotContain("racing/standings[4]", screen);
        Assert.DoesNotContain("racing/standings[2]", screen);
    }

    [Fact]
    public void ALapCountsOnlyAfterTheOneThirdAndMidpointTriggers()
    {
        GameRun game = new GameRun();
        StartSolo(game, 2, "OnPracticeBtn");
        game.Do("wait 5");
        RacerInfo player = RaceManager.Instance.cachedPlayerInfo;
        game.Do("trigger \"player vehicle\" FinishPoint");
        // A lone finish counts nothing, and the one-third trigger here comes after the midpoint,
        // so this finish counts nothing either.
        game.Do("trigger \"player vehicle\" Midpoint", "trigger \"player vehicle\" onethridpoint", "trigger \"player vehicle\" FinishPoint");
        Assert.Empty(player.RacerLapTimes);
        // The one-third point is now passed, so a midpoint and a finish complete one lap.
        game.Do("trigger \"player vehicle\" Midpoint", "trigger \"player vehicle\" FinishPoint");
        Assert.Single(player.RacerLapTimes);
        // The active lap counts from 1, so one lap done makes it 2.
        Assert.Equal(2, RaceManager.Instance.RaceActiveLap);
    }

    [Fact]
    public void PauseFreezesTimeOutsideMultiplayerOnlyAndNeverInTheMenus()
    {
        GameRun game = new GameRun();
        // In the menus a focus change neither freezes time nor opens the pause menu.
        game.Do("focus false", "focus true");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(gm.pauseMenu.gameObject.activeSelf);

        StartSolo(game, 2, "OnPracticeBtn");
        game.Do("wait 5");
        // Setting the mode mid-session makes it count as multiplayer: focus loss opens nothing,
        // and the pause button opens the menu with time still running.
        gm.raceMode = RaceMode.multiplayer;
        game.Do("focus false");
        Assert.False(gm.pauseMenu.gameObject.activeSelf);
        game.Do("tap UIHUD.onPauseButton");
        Assert.True(gm.pauseMenu.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }
}
