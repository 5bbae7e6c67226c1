/*
 * Checks start-up: the first main menu screen and its generated team name, and how Escape first
 * closes the store and then raises the quit popup. Engine.HasQuit records a confirmed quit. A
 * loader given an unusable expansion folder must stay on its error message.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMainMenuAndEscapeAsksToQuit()
    {
        GameRun game = new GameRun();
        string screen = game.Screen();
        Assert.Contains("header/credits: $0", screen);
        // The generated name is "ROOKIE" plus four digits. A failed match yields an empty group,
        // which NotEmpty rejects.
        string name = System.Text.RegularExpressions.Regex.Match(screen, "teamName: (ROOKIE\\d{4})").Groups[1].Value;
        Assert.NotEmpty(name);
        Assert.Contains("pointsLabel: 0 PTS", screen);
        Assert.DoesNotContain("QUIT", screen);

        // Back from the store over the main menu only closes the store
        game.Do("tap GameManager.OnBuyDollarsButton", "wait 1", "key Escape", "wait 1");
        Assert.DoesNotContain("QUIT", game.Screen());

        game.Do("key Escape", "wait 1");
        Assert.Contains("DO YOU WANT TO QUIT THE GAME?", game.Screen());
        game.Do("tap UIAndroidQuitPopup.OnCancel");
        Assert.DoesNotContain("QUIT", game.Screen());
        Assert.False(Engine.HasQuit);

        game.Do("key Escape", "wait 1", "tap UIAndroidQuitPopup.OnConfirm");
        Assert.True(Engine.HasQuit);

        game.Relaunch();
        Assert.Contains("teamName: " + name, game.Screen());
    }

    [Fact]
    public void AnUnusableExpansionFolderKeepsTheLoaderWaiting()
    {
        // GetTempFileName creates a real file, so OBB_DIR points at a file instead of a folder.
        // The finally block clears the variable and deletes the file.
        string file = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("OBB_DIR", file);
        try
        {
            GameRun game = new GameRun();
            string screen = game.Do("wait 3", "screen");
            Assert.Contains("loader/messageLabel: Unable to download", screen);
            Assert.DoesNotContain("header/", screen);
        }
        finally
        {
            Environment.SetEnvironmentVariable("OBB_DIR", null);
            File.Delete(file);
        }
    }
}
