/*
 * Runs single-player events by feeding the game trigger commands instead of driving. Race turns a
 * finishing order into lap-by-lap checkpoint triggers, and RunRace wraps it with the taps that
 * open the grid, start the race and leave the checkered flag screen. The tests then read
 * standings, prizes, ladder level and credits from the returned screen text and from GameManager
 * and VehicleDatabase. Relaunch checks what is kept. Race is public and static so other test
 * classes can reuse it.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SinglePlayerTests
{
    /// <summary>Commands that drive the cars over the three lap triggers, lap by lap in the given
    /// order ("p" the player, "b3" the third bot), so they finish in that order.</summary>
    public static string[] Race(string order, int laps)
    {
        List<string> commands = new List<string>();
        // Cars are interleaved per lap: every car in the order clears all three triggers of one
        // lap before any car starts the next. For example, "p b3" with 2 laps gives 12 triggers
        // plus the final wait 3, making 13 commands.
        for (int lap = 0; lap < laps; lap++)
            foreach (string car in order.Split(' '))
                foreach (string trigger in new[] { "onethridpoint", "Midpoint", "FinishPoint" })
                    commands.Add("trigger " + (car == "p" ? "\"player vehicle\"" : "\"bot vehicle\"#" + car.Substring(1)) + " " + trigger);
        commands.Add("wait 3");
        return commands.ToArray();
    }

    /// <summary>
    /// Expects the mode menu to be open. Returns the screen after the checkered flag, where both
    /// the results and the header can be read.
    /// </summary>
    static string RunRace(GameRun game, string order, int laps)
    {
        game.Do("tap UIModeMenu.OnRaceBtn", "wait 1", "tap UIspStartMenu.OnRaceButton", "wait 8");
        game.Do(Race(order, laps));
        return game.Do("tap UIspResults.OnCheckeredFlagButton", "wait 1", "screen");
    }

    [Fact]
    public void LadderWinPaysThePrizeRaisesTheLevelAndIsKept()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenu.OnRaceBtn", "wait 1");
        string grid = game.Screen();
        Assert.Contains("spStartMenu/headingLabel: LADDER RACE", grid);
        Assert.Contains("playerItems[7]/nameLabel: ROOKIE", grid);
        // Distinct over the racers list checks that the eight grid slots hold eight different
        // drivers.
        Assert.Equal(8, GameManager.Instance.singlePlayer.racers.Distinct().Count());

        // Escape on the grid: back to the mode menu, no race, nothing paid
        game.Do("key Escape", "wait 2");
        string menu = game.Screen();
        Assert.Contains("modeMenu/statLabel: LEVEL 1", menu);
        Assert.DoesNotContain("spStartMenu", menu);

        // The player crosses every trigger first on each of three laps, giving a ladder win at
        // level 1.
        string results = RunRace(game, "p b1 b2 b3 b4 b5 b6 b7", 3);
        Assert.Contains("spResults/standingLabel: 1st", results);
        Assert.Contains("spResults/prizeLabel: $2,000", results);
        Assert.Contains("spResults/bannerLabel: WINNER LEVEL 1", results);
        Assert.Equal(1f, GameManager.Instance.spResults.winnerSprite.alpha);
        Assert.Equal(0f, GameManager.Instance.spResults.loserSprite.alpha);
        Assert.Contains("slots[7]/winsLabel: $200", results);

        game.Do("tap UIspResults.OnRaceResultsButton", "wait 3");
        Assert.Contains("modeMenu/statLabel: LEVEL 2", game.Screen());

        // After a restart the header totals and the level must match what the win set: the
        // credits, one win, the points and level 2.
        game.Relaunch();
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1");
        string after = game.Screen();
        Assert.Contains("header/credits: $2,000", after);
        Assert.Contains("header/winsLabel: 1 WIN", after);
        Assert.Contains("header/pointsLabel: 43 PTS", after);
        Assert.Contains("modeMenu/statLabel: LEVEL 2", after);
    }

    [Fact]
    public void PrizeFollowsThePlaceAndOnlyALadderWinRaisesTheLevel()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1");

        // The default ladder event is run from the mode menu. Third place pays $1,200 and leaves
        // the level at 1.
        string third = RunRace(game, "b1 b2 p b3 b4 b5 b6 b7", 3);
        Assert.Contains("spResults/standingLabel: 3rd", third);
        Assert.Contains("spResults/prizeLabel: $1,200", third);
        Assert.Contains("header/credits: $1,200", third);
        game.Do("tap UIspResults.OnRaceResultsButton", "wait 3");
        Assert.Contains("modeMenu/statLabel: LEVEL 1", game.Screen());

        // a regulation win pays its own prize and raises no level
        game.Do("tap UIModeMenu.OnRegulationBtn", "wait 1");
        string regulation = RunRace(game, "b1 b2 b3 p b4 b5 b6 b7", 3);
        Assert.Contains("spResults/standingLabel: 4th", regulation);
        // Fourth place in regulation adds $700 to the $1,200 already held (1,200 + 700 = 1,900).
        Assert.Contains("header/credits: $1,900", regulation);
        game.Do("tap UIspResults.OnRaceResultsButton", "wait 3");
        string won = RunRace(game, "p b1 b2 b3 b4 b5 b6 b7", 3);
        // A regulation win adds 1,500 (1,900 to 3,400), yet it counts no win and leaves track 0 at
        // ladder level 1.
        Assert.Contains("header/credits: $3,400", won);
        Assert.Contains("header/winsLabel: 0 WINS", won);
        Assert.Equal(1, GameManager.Instance.tracks[0].ladderLevel);
    }

    [Fact]
    public void ClassEventSwapsInACarOfTheClassAndGivesTheOwnCarBack()
    {
        GameRun game = new GameRun();
        // the player owns a Golden Era car too and drives it
        VehicleDatabase.Instance.vehicles[2].purchased = true;
        GameManager.Instance.playerSettings.SetVehicleById(2);
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenuTrackItem#1.OnBtn", "wait 1", "tap UIModeMenuClassEvents.OnRookieCupBtn");

        game.Do("tap UIModeMenu.OnRaceBtn", "wait 1");
        VehicleCategoryData rookieCup = VehicleDatabase.Instance.categories[0];
        // On the grid, the player's car and every bot's car must belong to category 0, the Rookie
        // Cup.
        Assert.Equal(rookieCup, GameManager.Instance.playerSettings.vehicle.category);
        foreach (DriverInfo racer in GameManager.Instance.singlePlayer.racers)
            Assert.Equal(rookieCup, VehicleDatabase.Instance.vehicles[racer.vehicleId].category);

        game.Do("tap UIspStartMenu.OnRaceButton", "wait 8");
        // The lap count comes from the category rather than the three laps used in the ladder
        // races.
        game.Do(Race("p b1 b2 b3 b4 b5 b6 b7", rookieCup.laps));
        Assert.Equal(1, rookieCup.cachedEventWins);
        Assert.Contains("header/credits: $2,000", game.Screen());

        game.Do("tap UIspResults.OnRaceResultsButton", "wait 3");
        // Leaving the results puts vehicle 2 back, and both the car choice and the event win
        // survive a relaunch.
        Assert.Equal(2, GameManager.Instance.playerSettings.vehicleId);
        game.Relaunch();
        Assert.Equal(2, GameManager.Instance.playerSettings.vehicleId);
        Assert.Equal(1, VehicleDatabase.Instance.categories[0].cachedEventWins);
    }
}
