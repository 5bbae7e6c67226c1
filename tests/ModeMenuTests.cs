/*
 * Drives the mode menu through GameRun, which takes text commands (taps, waits, key presses) and
 * returns screen text that the asserts search. The first test walks track, mode and difficulty
 * choices and the Escape route home. The second checks a class event that opens only to an owned
 * car class. The third covers buying a track, with the purchase and the charged credits read back
 * after Relaunch.
 */
using Xunit;

public class ModeMenuTests
{
    [Fact]
    public void ModeMenuShowsTracksModesAndHomeReturns()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1");
        string screen = game.Screen();
        Assert.Contains("tracksMenu/0 - CLASS EVENTS", screen);
        Assert.Contains("tracksMenu/1 - SPEEDWAY PARK", screen);
        Assert.Contains("tracksMenu/7 - CHAMPIONSHIP", screen);
        // The heading names track item 1, so the menu opens on SPEEDWAY PARK rather than on the
        // CLASS EVENTS entry at index 0.
        Assert.Contains("modeMenu/headingLabel: SPEEDWAY PARK", screen);
        Assert.Contains("statLabel: LEVEL 1", screen);
        Assert.Contains("detailHeadingLabel: LADDER", screen);
        // Ladder at the default difficulty pays $2,000 with medium damage; the taps below change
        // both labels together.
        Assert.Contains("prizeLabel: $2,000", screen);
        Assert.Contains("damageMeterLabel: Damage Med", screen);
        // track 0 offers no endurance: its button (modeBtns[0]) is off, the others on
        UIModeMenu menu = GameManager.Instance.modeMenu;
        Assert.False(menu.modeBtns[0].btn.isEnabled);
        Assert.True(menu.modeBtns[2].btn.isEnabled);

        // The asserts after this read the effect of Regulation and then Hard together: $3,000 and
        // high damage, while Easy on its own drops the prize to $1,500.
        screen = game.Do("tap UIModeMenu.OnRegulationBtn", "tap UIModeMenu.OnHardBtn", "screen");
        Assert.Contains("detailHeadingLabel: REGULATION", screen);
        Assert.Contains("prizeLabel: $3,000", screen);
        Assert.Contains("damageMeterLabel: Damage High", screen);
        Assert.Contains("prizeLabel: $1,500", game.Do("tap UIModeMenu.OnEasyBtn", "screen"));

        screen = game.Do("tap UIModeMenu.OnHotLapBtn", "screen");
        // Hot lap has no level or damage, so the stat is dashes and the meter reads No Damage.
        Assert.Contains("statLabel: - - - -", screen);
        Assert.Contains("damageMeterLabel: No Damage", screen);
        screen = game.Do("tap UIModeMenu.OnMultiplayerBtn", "screen");
        // Multiplayer shows a win count, 0 on a new game, and a prize with a trailing + for what
        // laps add on top.
        Assert.Contains("statLabel: 0 WINS", screen);
        Assert.Contains("prizeLabel: $4,000+", screen);
        // Item #8 is the championship entry; a new game is in season 1.
        Assert.Contains("headingLabel: CHAMPIONSHIP SEASON 1", game.Do("tap UIModeMenuTrackItem#8.OnBtn", "screen"));

        // Escape goes back to the main menu, not on to the quit prompt
        screen = game.Do("key Escape", "wait 1", "screen");
        // The menu reference was taken before Escape, so this checks that the same object was
        // deactivated.
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(GameManager.Instance.mainmenu.gameObject.activeSelf);
        Assert.DoesNotContain("QUIT", screen);
    }

    [Fact]
    public void ClassEventRacesOnlyWhenTheClassIsOpen()
    {
        GameRun game = new GameRun();
        UIModeMenu menu = GameManager.Instance.modeMenu;
        // Item #1 is CLASS EVENTS, which opens on the rookie class; an owned car lets it race, so
        // the Race button is shown and no lock message exists.
        string screen = game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenuTrackItem#1.OnBtn", "screen");
        Assert.Contains("modeMenu/headingLabel: CLASS EVENTS", screen);
        Assert.Contains("ROOKIE DRIVERS", screen);
        Assert.True(menu.RaceBtn.gameObject.activeSelf);
        Assert.DoesNotContain("lockedMessageLabel", screen);

        // Switching to the Golden Era class with no such car owned hides Race and adds the locked
        // message, though the prize still shows.
        screen = game.Do("tap UIModeMenuClassEvents.OnGoldenEraBtn", "screen");
        Assert.Contains("prizeLabel: $3,000", screen);
        Assert.Contains("lockedMessageLabel: OWN A GOLDEN ERA CAR TO ENTER", screen);
        Assert.False(menu.RaceBtn.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingATrackNeedsCashChargesItAndKeepsIt()
    {
        GameRun game = new GameRun();
        UIModeMenu menu = GameManager.Instance.modeMenu;
        // UIModeMenuTrackItem#3 is the item named 2 - COPPER CREEK, whose data is
        // GameManager.Instance.tracks[1]: the #number runs one ahead of the name's index and two
        // ahead of the tracks array.
        string screen = game.Do("tap UImainMenu.OnRaceBtn", "tap UIModeMenuTrackItem#3.OnBtn", "screen");
        Assert.Contains("BuyBtn/buyBtnLabel: $10,000", screen);
        Assert.Contains("QualifyBtn/qualifyBtnLabel: QUALIFY 26.000 SEC", screen);
        Assert.False(menu.RaceBtn.gameObject.activeSelf);

        // A new game has too few credits for $10,000, so the popup asks for more cash and hides
        // its confirm button; Cancel closes it before the next try.
        screen = game.Do("tap UIModeMenu.OnBuyBtn", "screen");
        Assert.Contains("confirmPopup/headingLabel: UNLOCK COPPER CREEK", screen);
        Assert.Contains("confirmPopup/descriptionLabel: NEED MORE CASH!", screen);
        Assert.False(menu.confirmPopup.confirmBtn.activeSelf);
        game.Do("tap UITracksConfirmPopup.OnCancel");

        // Credits are set straight on the static field; 15,000 minus the 10,000 price leaves the
        // $5,000 the header shows.
        GameManager.credits = 15000;
        screen = game.Do("tap UIModeMenu.OnBuyBtn", "screen");
        Assert.Contains("confirmPopup/confirmBtnLabel: $10,000", screen);
        Assert.DoesNotContain("NEED MORE CASH!", screen);
        screen = game.Do("tap UITracksConfirmPopup.OnConfirm", "screen");
        Assert.Contains("header/credits: $5,000", screen);
        Assert.DoesNotContain("buyBtnLabel", screen);
        Assert.True(menu.RaceBtn.gameObject.activeSelf);
        Assert.True(UnityEngine.GameObject.Find("2 - COPPER CREEK").GetComponent<UIModeMenuTrackItem>().purchasedTick.activeSelf);

        // After the restart the purchase and the reduced balance both load again.
        game.Relaunch();
        Assert.True(GameManager.Instance.tracks[1].purchased);
        Assert.Equal(5000, (int)GameManager.credits);
    }
}
