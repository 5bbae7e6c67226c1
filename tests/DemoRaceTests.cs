/*
 * Checks the demo race that plays behind the menus at launch, a bot race on track4 watched by
 * DemoCamera. The camera flips its distance after each secondsPerCar seconds while staying on a
 * bot. It is switched off under the paintshop and mode menus and back on at the main menu, with
 * only one DemoCamera and one AudioListener after repeated trips. After a practice session the
 * demo restarts with the car count that fits the lowest graphics level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DemoRaceTests
{
    static int Bots()
    {
        // Counts bots by GameObject name.
        return Object.FindObjectsOfType<VehicleController>().Count(v => v.name == "bot vehicle");
    }

    [Fact]
    public void DemoRaceRunsBehindTheMenusWithItsCameraOffUnderTheShowroomMenus()
    {
        GameRun game = new GameRun();
        Assert.Equal("track4", Application.loadedLevelName);
        Assert.Equal(4, Bots());
        DemoCamera cam = Object.FindObjectsOfType<DemoCamera>().Single();
        float dist = cam.dist;
        game.Do("wait " + (cam.secondsPerCar + 1));
        // After secondsPerCar plus one seconds, dist has changed sign.
        Assert.Equal(-dist, cam.dist);
        Assert.Equal("bot vehicle", cam.transform.parent.name);

        game.Do("tap UImainMenu.OnPaintshopBtn", "wait 1");
        Assert.False(cam.gameObject.activeSelf);
        game.Do("key Escape", "wait 1");
        Assert.True(cam.gameObject.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            game.Do("tap UImainMenu.OnRaceBtn", "wait 1");
            Assert.False(cam.gameObject.activeSelf);
            game.Do("tap UIModeMenu.OnHomeBtn", "wait 1");
        }
        // Three trips to the mode menu and back leave one camera and one listener, not a copy each
        // time.
        Assert.Single(Object.FindObjectsOfType<DemoCamera>());
        Assert.Single(Object.FindObjectsOfType<AudioListener>());

        // a practice session, then back to the menus: the demo runs again, with the graphics level's number of cars
        game.Do("tap UImainMenu.OnSettingsButton", "tap UISettingsMenu.OnQualitySliderChange 0", "key Escape",
            "tap UImainMenu.OnRaceBtn", "tap UIModeMenu.OnPracticeBtn", "tap UIModeMenu.OnRaceBtn", "wait 5");
        // The practice race runs with no bots.
        Assert.Equal(0, Bots());
        game.Do("tap UIHUD.onPauseButton", "tap UIPauseMenu.onExitButton", "wait 5");
        Assert.Equal("track4", Application.loadedLevelName);
        // At quality 0 the returning demo has one bot instead of four.
        Assert.Equal(1, Bots());
        game.Do("tap UIModeMenu.OnHomeBtn", "wait 1");
        Assert.True(Object.FindObjectsOfType<DemoCamera>().Single().transform.parent.name == "bot vehicle");
        Assert.Single(Object.FindObjectsOfType<AudioListener>());
    }
}
