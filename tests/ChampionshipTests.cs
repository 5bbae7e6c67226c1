/*
 * Drives championship mode through GameRun's text commands and checks what the results screens,
 * the mode menu and the saved state show afterwards. OpenChampionship enters the mode, RunRound
 * races one round with the player placed as asked, and Leave returns to the mode menu. The cut-off
 * for each round comes from the qualifying and elimination runs, and the season and round counters
 * are read straight from GameManager. Relaunch restarts on the same save file to check that the
 * next round, the points and the new season are kept.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TABS.Databases.Stickers;
using UnityEngine;
using Xunit;

public class ChampionshipTests
{
    static void OpenChampionship(GameRun game)
    {
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenuTrackItem#8.OnBtn", "wait 1");
    }

    /// <summary>Races the round with the player finishing in that place; returns the results screen.</summary>
    static string RunRound(GameRun game, int place)
    {
        // Each bot token plus its space is three characters, so the insert index puts "p " just
        // before the place-th bot. For example, place 2 gives index 3 and "b1 p b2 b3 b4 b5 b6
        // b7". Places 1 to 7 give an index inside the 20-character string.
        string order = "b1 b2 b3 b4 b5 b6 b7".Insert(3 * (place - 1), "p ");
        game.Do("tap UIModeMenu.OnRaceBtn", "wait 10");
        game.Do(SinglePlayerTests.Race(order, ChampLaps()));
        return game.Do("tap UIChampResults.OnCheckeredFlagButton", "wait 3", "screen");
    }

    static int ChampLaps()
    {
        // Reads the season when called, so season 1 races 5 laps and season 2 races 6. This
        // matches the "LAP 1/5" header in the first round of season 1.
        return 4 + GameManager.Instance.playerSettings.championshipSeason;
    }

    static void Leave(GameRun game)
    {
        game.Do("tap UIChampResults.OnRaceResultsButton", "wait 3");
    }

    [Fact]
    public void RoundOneSecondPlaceQualifiesAndTheNextRoundIsKept()
    {
        GameRun game = new GameRun();
        OpenChampionship(game);
        game.Do("tap UIModeMenu.OnRaceBtn", "wait 10");
        string race = game.Screen();
        Assert.Contains("header/racing/laps: LAP 1/5", race);
        // Round 1 of season 1 loads track0. The later rounds of the cut-off test load track of
        // round minus one.
        Assert.Equal("track0", Application.loadedLevelName);
        // The grid holds 8 different racers, and the player starts round 1 from slot 0.
        Assert.Equal(8, GameManager.Instance.championship.racers.Distinct().Count());
        Assert.Same(GameManager.Instance.playerSettings, GameManager.Instance.championship.racers[0]);

        // This order puts the player second behind bot b1.
        game.Do(SinglePlayerTests.Race("b1 p b2 b3 b4 b5 b6 b7", 5));
        string results = game.Do("tap UIChampResults.OnCheckeredFlagButton", "wait 3", "screen");
        Assert.Contains("championshipResults/standingLabel: 2nd", results);
        Assert.Contains("bannerLabel: QUALIFIED FOR NEXT RACE", results);
        Assert.Contains("raceResultsHeading: CHAMPIONSHIP SEASON 1  RACE 1 OF 5", results);
        Assert.Contains("slots[7]/pointsLabel: +19", results);
        Leave(game);
        Assert.Contains("modeMenu/headingLabel: CHAMPIONSHIP SEASON 1", game.Screen());
        // the grid of the next round is the finishing order
        Assert.Same(GameManager.Instance.playerSettings, GameManager.Instance.championship.racers[1]);

        // After a restart from the same save, the player's second-place slot, round 2 and the
        // points total are all read back.
        game.Relaunch();
        Assert.Same(GameManager.Instance.playerSettings, GameManager.Instance.championship.racers[1]);
        string after = game.Screen();
        Assert.Contains("roundLabel: ROUND 2", after);
        Assert.Contains("header/pointsLabel: 38 PTS", after);
    }

    [Fact]
    public void EachRoundHasItsCutOff()
    {
        GameRun game = new GameRun();
        OpenChampionship(game);
        // the last place that passes in rounds 1 to 4 is 5th, 4th, 3rd, 2nd; one lower repeats it
        for (int round = 1; round <= 4; round++)
        {
            // Round 1 gives a cut-off of 5 and round 4 gives 2.
            int cutOff = 6 - round;
            Assert.Contains("QUALIFIED FOR NEXT RACE", RunRound(game, cutOff));
            // The level is checked after the qualifying run and before Leave. The race just run
            // was round `round`, which loads track round minus one.
            Assert.Equal("track" + (round - 1), Application.loadedLevelName);
            Leave(game);
            Assert.Equal(round + 1, GameManager.Instance.championship.round);

            // The same place now fails, because the round has moved on and its cut-off is one
            // place higher. For example, 5th qualifies in round 1, then 5th in round 2 misses the
            // 4th-place cut-off and the round stays at 2.
            string eliminated = RunRound(game, cutOff);
            Assert.DoesNotContain("QUALIFIED", eliminated);
            Leave(game);
            Assert.Equal(round + 1, GameManager.Instance.championship.round);
        }
        // round 5 asks for a win: 2nd repeats it, with no prize
        RunRound(game, 2);
        Leave(game);
        // A loss in round 5 keeps round 5 and season 1, and pays nothing, so the credits stay at
        // $0.
        Assert.Equal(5, GameManager.Instance.championship.round);
        Assert.Equal(1, GameManager.Instance.playerSettings.championshipSeason);
        Assert.Contains("header/credits: $0", game.Screen());
    }

    [Fact]
    public void WinningRoundFivePaysStartsTheNextSeasonAndGivesASticker()
    {
        // a store written by hand at round 5
        GameRun first = new GameRun();
        // Quits the first launch so that its store is written to the save file before the text is
        // edited.
        Engine.Run(new StringReader(""));
        string store = File.ReadAllText(first.prefsFile);
        // Rewrites the number stored under "EEE1D" as 5. The quoted key and ": " spacing must
        // match the file's JSON text exactly.
        File.WriteAllText(first.prefsFile, Regex.Replace(store, "\"EEE1D\": \\d+", "\"EEE1D\": 5"));

        // Launches on the edited file, so the game starts from the hand-written values.
        GameRun game = new GameRun(first.prefsFile);
        OpenChampionship(game);
        string results = RunRound(game, 1);
        Assert.Contains("bannerLabel: WINNER SEASON 1", results);
        Assert.Contains("championshipResults/prizeLabel: $5,000", results);
        Assert.Contains("slots[0]/pointsLabel: +143", results);

        // the first win is a milestone: a hood sticker is given
        Assert.True(GameManager.Instance.giftPopup.gameObject.activeSelf);
        // Finds the gifted sticker by matching the popup's sprite name against each hood sticker's
        // icon name.
        StickerData gift = StickerDatabase.Instance.hoods.Find(s => s.iconSpritename == GameManager.Instance.giftPopup.stickerSprite.spriteName);
        Assert.True(gift.purchased);

        Leave(game);
        string menu = game.Screen();
        Assert.Contains("modeMenu/headingLabel: CHAMPIONSHIP SEASON 2", menu);
        Assert.Contains("header/credits: $5,000", menu);
        Assert.Contains("header/pointsLabel: 143 PTS", menu);

        game.Relaunch();
        Assert.Contains("roundLabel: ROUND 1", game.Screen());
        Assert.Equal(2, GameManager.Instance.playerSettings.championshipSeason);
        game.Do("tap UImainMenu.OnPaintshopBtn", "wait 1", "tap UIPaintshop.OnHoodStickersBtn", "wait 1");
        int id = StickerDatabase.Instance.hoods.FindIndex(s => s.name == gift.name);
        // The index is zero-padded to three digits, so id 7 becomes "007". Removing "\r" lets the
        // "\n" in the expected text match on any platform's line endings.
        Assert.Contains("stickers/" + id.ToString("000") + "/label:  \n", game.Screen().Replace("\r", ""));
    }
}
