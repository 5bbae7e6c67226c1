/*
 * Covers multiplayer from the mode menu into a matchmaking lobby that fills with bots, races whose
 * laps are sent as trigger commands, the sums of MultiplayerManager.GetTotalCashPrize, and how
 * lobby and race react when GameRun switches the network off. ToLobby and Laps build the command
 * sequences the tests share. The lobby's countdown advances only through waits, so each race test
 * waits about 28 seconds after ToLobby before driving. Leaving a race or the lobby returns to the
 * multiplayer mode with the debug label reading DISCONNECTED.
 */
using System.Collections.Generic;
using Xunit;

public class MultiplayerTests
{
    /// <summary>
    /// Opens the mode menu, selects multiplayer and presses Race, waiting a second after each step,
    /// which leaves the game in the lobby.
    /// </summary>
    static readonly string[] ToLobby = { "tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenu.OnMultiplayerBtn", "wait 1", "tap UIModeMenu.OnRaceBtn", "wait 1" };

    /// <summary>
    /// Repeats one lap per count as the three triggers in the order a lap counts, then a
    /// half-second wait, so Laps(car, 5) yields 20 commands; car must carry its own quotes and any
    /// #n suffix.
    /// </summary>
    static string[] Laps(string car, int count)
    {
        List<string> commands = new List<string>();
        for (int i = 0; i < count; i++)
        {
            commands.AddRange(new[] { "trigger " + car + " onethridpoint", "trigger " + car + " Midpoint", "trigger " + car + " FinishPoint", "wait 0.5" });
        }
        return commands.ToArray();
    }

    [Fact]
    public void LobbyFillsWithBotsAndAWinPaysLapBonusesAndPrize()
    {
        GameRun game = new GameRun();
        game.Do(ToLobby);
        string lobby = game.Do("wait 0.5", "screen");
        Assert.Contains("playerItems[1]/nameLabel: SEARCHING...", lobby);
        Assert.Contains("countdownHeadingLabel: RACE STARTS IN", lobby);
        Assert.Contains("OPEN TIER-0 TRACK-0 ROOM AS MASTER-CLIENT", lobby);

        // At 14.3 seconds after ToLobby every slot has a racer and the eighth shows grid number 8.
        string filled = game.Do("wait 13.8", "screen");
        Assert.DoesNotContain("SEARCHING...", filled);
        Assert.Contains("playerItems[7]/gridNum: 8", filled);

        // A further 14.7 seconds puts the time after ToLobby at 29 seconds, past the start, before
        // the five laps are sent.
        game.Do("wait 14.7");
        game.Do(Laps("\"player vehicle\"", 5));
        string results = game.Do("wait 4", "screen");
        // Leading every lap pays 250 each, and first place on track 0 pays 4,000: 5 × 250 + 4,000
        // = 5,250, which the header matches because a new game has no credits.
        Assert.Contains("lapPrizeWidget/items[4]/cashLabel: +$250", results);
        Assert.Contains("multiplayerResults/standingLabel: 1st", results);
        Assert.Contains("multiplayerResults/prizeLabel: $5,250", results);
        Assert.Contains("multiplayerResults/bannerLabel: 1 WIN!", results);
        Assert.Contains("header/credits: $5,250", results);

        string menu = game.Do("tap UIraceResults.OnExitButton", "wait 5", "screen");
        Assert.Contains("detailHeadingLabel: MULTIPLAYER", menu);
        Assert.Contains("debug/label: DISCONNECTED", menu);

        game.Relaunch();
        Assert.Contains("header/credits: $5,250", game.Screen());
        // The saved win shows on the multiplayer stat after a restart.
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenu.OnMultiplayerBtn", "wait 1");
        Assert.Contains("modeMenu/statLabel: 1 WIN", game.Screen());
    }

    [Fact]
    public void PrizeTotalsAddEveryLapBonusAndTheFinishingPlacesPrize()
    {
        GameRun game = new GameRun();
        MultiplayerManager multiplayer = GameManager.Instance.multiplayer;

        // lap bonuses 250, 150, 100, 75 and 150, then second place's 3,000 on track 0
        Assert.Equal(3725, multiplayer.GetTotalCashPrize(new List<int> { 1, 2, 3, 4, 2 }));
        // An empty list gives 0: with no laps there is no finishing place to pay either.
        Assert.Equal(0, multiplayer.GetTotalCashPrize(new List<int>()));

        // On track 5 first place pays 10,000 with a 250 lap bonus and sixth pays 3,000 with 25;
        // trackId goes back to 0 before the race below.
        GameManager.Instance.trackId = 5;
        Assert.Equal(250 + 10000, multiplayer.GetTotalCashPrize(new List<int> { 1 }));
        Assert.Equal(25 + 3000, multiplayer.GetTotalCashPrize(new List<int> { 6 }));
        GameManager.Instance.trackId = 0;

        // a bot wins: every lap and the finish pay second place's
        game.Do(ToLobby);
        game.Do("wait 28");
        // Bot #2 runs all five laps before the player starts, so the player is second on every lap
        // and at the finish: 5 × 150 + 3,000 = 3,750.
        game.Do(Laps("\"bot vehicle\"#2", 5));
        game.Do(Laps("\"player vehicle\"", 5));
        string results = game.Do("wait 4", "screen");
        Assert.Contains("lapPrizeWidget/items[0]/cashLabel: +$150", results);
        Assert.Contains("multiplayerResults/standingLabel: 2nd", results);
        Assert.Contains("multiplayerResults/prizeLabel: $3,750", results);
        Assert.Contains("header/credits: $3,750", results);
        game.Do("tap UIraceResults.OnExitButton", "wait 5");
    }

    [Fact]
    public void WithoutANetworkTheLobbyShowsTheErrorTryAgainRetriesAndHomeLeaves()
    {
        GameRun game = new GameRun();
        // With the network off, arriving in the lobby shows the error popup instead of the player
        // search.
        game.Do("network false");
        game.Do(ToLobby);
        string error = game.Screen();
        Assert.Contains("networkErrorPopup/label: NETWORK ERROR", error);
        Assert.DoesNotContain("SEARCHING...", error);

        // Try Again while still offline brings the error back.
        Assert.Contains("NETWORK ERROR", game.Do("tap UImatchmaking.OnTryAgainButton", "wait 1", "screen"));

        game.Do("network true");
        // Once the network is back, Try Again reaches the searching lobby and its countdown.
        string lobby = game.Do("tap UImatchmaking.OnTryAgainButton", "wait 1", "screen");
        Assert.DoesNotContain("NETWORK ERROR", lobby);
        Assert.Contains("playerItems[1]/nameLabel: SEARCHING...", lobby);
        Assert.Contains("RACE STARTS IN", lobby);

        string menu = game.Do("tap UImatchmaking.OnHomeButton", "wait 1", "screen");
        Assert.Contains("detailHeadingLabel: MULTIPLAYER", menu);
        Assert.DoesNotContain("matchmakingUI", menu);
        Assert.DoesNotContain("NETWORK ERROR", menu);
        Assert.Contains("debug/label: DISCONNECTED", menu);
    }

    [Fact]
    public void ALostConnectionInARaceOpensTheGameClosedPopupWhoseExitPaysNothing()
    {
        GameRun game = new GameRun();
        game.Do(ToLobby);
        game.Do("wait 28");
        game.Do(Laps("\"player vehicle\"", 1));
        // Dropping the network after one lap raises the game-closed popup; its exit pays neither
        // the lap bonus nor a place, so credits stay at $0.
        game.Do("network false", "wait 1");
        Assert.True(GameManager.Instance.gameClosedPopup.gameObject.activeInHierarchy);

        string menu = game.Do("tap UIGameClosed.onExitButton", "wait 5", "screen");
        Assert.Contains("detailHeadingLabel: MULTIPLAYER", menu);
        Assert.Contains("debug/label: DISCONNECTED", menu);
        Assert.Contains("header/credits: $0", menu);
    }
}
