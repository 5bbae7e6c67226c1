/*
 * xUnit tests that drive a GameRun with scripted commands such as "tap Class.Method", "key",
 * "wait" and "screen", and check the text that Do and Screen return, along with live Unity objects
 * and static services. Each test builds its own GameRun and uses Relaunch to check that choices
 * outlive a restart. Environment variables are set before the GameRun is built and cleared in a
 * finally block.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsAreSavedWhenTheScreenCloses()
    {
        // The settings screen is opened first. Each later tap flips one setting from its default,
        // and the slider value 0.3 lands in the LOW band.
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnSettingsButton");
        Assert.Contains("AudioController: stop music", game.Do("tap UISettingsMenu.onMusicButton"));
        game.Do("tap UISettingsMenu.onSoundButton", "tap UISettingsMenu.OnGasPedalButton", "tap UISettingsMenu.onControlsButton",
            "tap UISettingsMenu.onReverseLookbackButton", "tap UISettingsMenu.OnQualitySliderChange 0.3");
        // The screen text is kept whole so that, after Relaunch, it can be compared string for
        // string with the reopened screen.
        string screen = game.Screen();
        Assert.Contains("graphicsSettingLabel: Setting: LOW", screen);
        Assert.Contains("musicLabel: OFF", screen);
        Assert.Contains("soundLabel: OFF", screen);
        Assert.Contains("gasPedalLabel: AUTO", screen);
        Assert.Contains("controls: TILT OFF", screen);
        Assert.Contains("reverseLookbackLabel: OFF", screen);
        // Escape must close the settings screen, whose entries start with "settingsMenu/", without
        // raising the quit popup that Escape brings up over the bare main menu.
        Assert.DoesNotContain("settingsMenu/", game.Do("key Escape", "wait 1", "screen"));
        Assert.DoesNotContain("QUIT", game.Screen());

        game.Relaunch();
        // An identical screen after a restart shows that all five choices were stored and not just
        // held in memory.
        Assert.Equal(screen, game.Do("tap UImainMenu.OnSettingsButton", "screen"));
    }

    [Fact]
    public void SoundOffSilencesTheGameUntilItIsSwitchedOn()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnSettingsButton");
        Assert.Contains("AudioController: global volume 0", game.Do("tap UISettingsMenu.onSoundButton"));
        game.Do("key Escape", "wait 1");

        // a restart with Sound OFF saved stays silent in a race
        game.Relaunch();
        // The whole trip is captured as one log, from picking the track through a wait 10 of
        // racing to leaving by the pause menu, so any play call in it fails the test.
        string race = game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenuTrackItem#2.OnBtn", "tap UIModeMenu.OnPracticeBtn",
            "tap UIModeMenu.OnRaceBtn", "wait 10", "tap UIHUD.onPauseButton", "tap UIPauseMenu.onExitButton", "wait 5");
        Assert.DoesNotContain("AudioController: play", race);

        // Switching sound back on from the mode menu's home button must both restore volume 1 and
        // restart the music playlist.
        string on = game.Do("tap UIModeMenu.OnHomeBtn", "tap UImainMenu.OnSettingsButton", "tap UISettingsMenu.onSoundButton");
        Assert.Contains("AudioController: global volume 1", on);
        Assert.Contains("AudioController: play music playlist", on);
    }

    [Fact]
    public void TheGraphicsSliderActsOnlyWhenItLeavesItsBand()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnSettingsButton");
        Assert.Contains("Setting: MEDIUM", game.Screen());
        // medium snaps the slider to 0.75, which stays medium
        string[] values = { "0.05", "0.3", "0.45", "0.75", "1" };
        string[] labels = { "BASIC", "LOW", "MEDIUM", "MEDIUM", "HIGH" };
        for (int i = 0; i < values.Length; i++)
        {
            string log = game.Do("tap UISettingsMenu.OnQualitySliderChange " + values[i]);
            // Only 0.75 stays inside the band already chosen (MEDIUM, set by 0.45), so it is the
            // one step whose log must lack the change message.
            Assert.Equal(values[i] != "0.75", log.Contains("qualitySettings has been changed"));
            Assert.Contains("graphicsSettingLabel: Setting: " + labels[i], game.Screen());
            Light[] lights = UnityEngine.Object.FindObjectsOfType<Light>();
            Assert.NotEmpty(lights);
            // The scene's lights are read after every step. Indices 0 and 1 (BASIC, LOW) expect
            // shadows off and the rest expect soft shadows. NotEmpty stops All from passing on an
            // empty array.
            Assert.All(lights, light => Assert.Equal(i < 2 ? LightShadows.None : LightShadows.Soft, light.shadows));
        }
    }

    [Fact]
    public void GameServicesSignInSubmitAndShowRankingsOnlyWhenOn()
    {
        // The player name is put in the environment before GameRun is built and removed in
        // finally, so later tests start without it.
        Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", "Ann Driver");
        try
        {
            GameRun game = new GameRun();
            Assert.True(PlayGameServices.isSignedIn());
            // Track 1 is marked bought directly on the singleton before any menu is visited.
            GameManager.Instance.tracks[1].purchased = true;
            string log = game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenu.OnHomeBtn", "screen");
            Assert.Contains("teamName: Ann Driver", log);
            Assert.Contains("unlock achievement ACHIEVEMENT_ID_08", log);
            // Splitting on the message yields one piece more than there are matches, so a log
            // holding the text twice splits into three pieces and counts 2. Here 21 submissions
            // are expected.
            Assert.Equal(21, log.Split("PlayGameServices: submit score").Length - 1);
            Assert.DoesNotContain("not signed in", log);
            Assert.Contains("show leaderboard", game.Do("tap UImainMenu.OnRankingsButton"));

            // The first tap on the game-services button turns the services off, after which
            // Rankings must log nothing from PlayGameServices. A second tap signs in again.
            game.Do("tap UImainMenu.OnSettingsButton", "tap UISettingsMenu.onGamecenterButton");
            Assert.DoesNotContain("PlayGameServices", game.Do("tap UImainMenu.OnRankingsButton"));
            Assert.Contains("signed in as Ann Driver", game.Do("tap UISettingsMenu.onGamecenterButton", "wait 0.1"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", null);
        }
    }
}
