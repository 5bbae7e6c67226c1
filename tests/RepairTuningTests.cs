/*
 * Exercises the repair shop and the upgrade and advanced tuning screens through GameRun, checking
 * prices, popups and credits, and that repaired, bought or tuned state is still there after
 * Relaunch. DamagedGame sets up a damaged car by editing the saved prefs file as JSON between two
 * GameRuns. Credits are set on GameManager.credits before buying, so each expected balance follows
 * by subtraction.
 */
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class RepairTuningTests
{
    /// <summary>A game whose save, written by hand after a first run, gives the player's car (vehicle 0) these panel healths.</summary>
    static GameRun DamagedGame(params int[] health)
    {
        GameRun first = new GameRun();
        Engine.Run(new StringReader(""));
        JsonNode store = JsonNode.Parse(File.ReadAllText(first.prefsFile));
        for (int i = 0; i < health.Length; i++)
            store["float"]["vehicle_panel_health" + i + "0"] = health[i];
        File.WriteAllText(first.prefsFile, store.ToJsonString());
        // The second GameRun starts from the edited file, so it loads the given healths.
        return new GameRun(first.prefsFile);
    }

    [Fact]
    public void RepairShopPricesAndRepairsPanelsThenAll()
    {
        GameRun game = DamagedGame(25, 100, 60, 100);
        GameManager.credits = 1000;
        string screen = game.Do("tap UImainMenu.OnRepairsBtn", "screen");
        // Damaged panels show a speed loss and a clear tick; undamaged panel 1 has no speed label
        // and a white tick.
        Assert.Contains("item 0/speedLabel: -8 MPH", screen);
        Assert.Contains("item 2/speedLabel: -2 MPH", screen);
        Assert.DoesNotContain("item 1/speedLabel", screen);
        Assert.Equal(Color.white, GameManager.Instance.repairshop.items[1].tickSprite.color);
        Assert.Equal(Color.clear, GameManager.Instance.repairshop.items[0].tickSprite.color);
        UIDamageMeter meter = GameManager.Instance.repairshop.damageMeter;
        // Meter colour moves from wrecked to healthy by the health fraction: 25 of 100 gives Lerp
        // at 0.25.
        Assert.Equal(Color.Lerp(meter.wreckedColor, meter.healthyColor, 0.25f), meter.panels[0].color);
        Assert.Equal(meter.healthyColor, meter.panels[1].color);
        Assert.Contains("buttonTitleLabel: REPAIR ALL", screen);
        // REPAIR ALL adds up every damaged panel: 450 for panel 0 and 160 for panel 2 make $610.
        Assert.Contains("priceLabel: $610", screen);

        // one panel: the right side, 40 of 100 missing of a $400 panel
        screen = game.Do("tap UIRepairshopItem#3.OnTap", "screen");
        Assert.Contains("buttonTitleLabel: REPAIR PANEL", screen);
        Assert.Contains("repairButton/priceLabel: $160", screen);
        // A confirm popup comes first; credits move only on yes: 1,000 − 160 = 840.
        screen = game.Do("tap UIRepairShop.OnRepairsButton", "screen");
        Assert.Contains("popup/heading: CONFIRM", screen);
        Assert.Contains("popup/message: REPAIR PANEL?", screen);
        screen = game.Do("tap UIpopup.onYesButtonClicked", "screen");
        Assert.Contains("header/credits: $840", screen);
        Assert.DoesNotContain("item 2/speedLabel", screen);
        Assert.DoesNotContain("repairButton/", screen);

        // then the rest: nothing left to repair hides the button
        Assert.Contains("repairButton/priceLabel: $450", game.Do("tap UIRepairShop.OnHomeButton", "tap UImainMenu.OnRepairsBtn", "screen"));
        Assert.Contains("popup/message: REPAIR ALL?", game.Do("tap UIRepairShop.OnRepairsButton", "screen"));
        screen = game.Do("tap UIpopup.onYesButtonClicked", "screen");
        // 840 − 450 = 390, and with nothing damaged the repair button is hidden.
        Assert.Contains("header/credits: $390", screen);
        Assert.DoesNotContain("speedLabel", screen);
        Assert.False(GameManager.Instance.repairshop.repairButton.gameObject.activeSelf);

        game.Relaunch();
        // The repairs were saved, so every panel loads back at full health.
        foreach (VehicleData.DamageInfo panel in GameManager.Instance.playerSettings.vehicle.damageSettings)
            Assert.Equal(panel.maxHealth, panel.cachedHealth);
        Assert.Equal(390, (int)GameManager.credits);
    }

    [Fact]
    public void UnaffordableRepairOffersCashAndChargesNothing()
    {
        // Panel 0 at 25 alone costs $450, more than the 100 credits set next.
        GameRun game = DamagedGame(25);
        GameManager.credits = 100;
        string screen = game.Do("tap UImainMenu.OnRepairsBtn", "tap UIRepairShop.OnRepairsButton", "screen");
        Assert.Contains("popup/heading: NEED $450", screen);
        Assert.Contains("popup/message: BUY MORE CASH?", screen);
        // Yes is hidden, leaving only the buy-cash route; taking it opens the shop and changes
        // neither credits nor health.
        Assert.False(GameManager.Instance.popup.yesButton.activeSelf);
        game.Do("tap UIpopup.onGetCreditsButtonClicked");
        Assert.True(GameManager.Instance.buyCash.gameObject.activeSelf);
        Assert.Equal(100, (int)GameManager.credits);
        Assert.Equal(25f, GameManager.Instance.playerSettings.vehicle.damageSettings[0].cachedHealth);
    }

    [Fact]
    public void UpgradesBuyStagesAndAMaxedOneChargesNothing()
    {
        GameRun game = new GameRun();
        GameManager.credits = 2000;
        string screen = game.Do("tap UImainMenu.OnUpgradesMenu", "screen");
        Assert.Contains("upgradeButtons[0]/stageLabel: STAGE 0", screen);
        // The engine's first stage costs $1,000 and adds 20 HP; the next one is priced at $2,000.
        Assert.Contains("upgradeButtons[0]/priceLabel: $1,000", screen);
        Assert.Contains("upgradeButtons[0]/statLabel: 520 HP", screen);
        Assert.Contains("upgradeButtons[3]/subheadingLabel: LOCKED", screen);
        Assert.Contains("popup/message: BUY THIS UPGRADE?", game.Do("tap UItuning.OnEngineButton", "screen"));
        screen = game.Do("tap UIpopup.onYesButtonClicked", "screen");
        Assert.Contains("header/credits: $1,000", screen);
        Assert.Contains("upgradeButtons[0]/stageLabel: STAGE 1", screen);
        Assert.Contains("upgradeButtons[0]/priceLabel: $2,000", screen);
        Assert.Contains("upgradeButtons[0]/statLabel: 540 HP", screen);
        // At stage 1 the engine's slider moves to 0.2.
        Assert.Equal(0.2f, GameManager.Instance.tuning.upgradeButtons[0].slider.value, 3);

        // a maxed upgrade shows MAX and a tap on it opens no popup and charges nothing
        Upgrade weight = GameManager.Instance.playerSettings.vehicle.upgrades[2];
        // The stage is set straight to max, so the weight button is read in its maxed state.
        weight.stage = weight.maxStage;
        screen = game.Do("tap UItuning.OnHomeButton", "tap UImainMenu.OnUpgradesMenu", "tap UItuning.OnWeightButton", "screen");
        Assert.Contains("upgradeButtons[2]/priceLabel: MAX", screen);
        Assert.DoesNotContain("popup/", screen);
        // Credits still hold the 1,000 left after the engine buy.
        Assert.Equal(1000, (int)GameManager.credits);
        Assert.Equal(weight.maxStage, weight.stage);

        game.Relaunch();
        // The engine stage bought above loads back after the restart.
        Assert.Equal(1, GameManager.Instance.playerSettings.vehicle.upgrades[0].stage);
    }

    [Fact]
    public void AdvancedTuningUnlocksKeepsSlidersAndResets()
    {
        GameRun game = new GameRun();
        GameManager.credits = 30000;
        UItuning tuning = GameManager.Instance.tuning;
        game.Do("tap UImainMenu.OnUpgradesMenu");
        // The advanced sliders' colliders are off until the unlock and on after it.
        Assert.False(tuning.advancedButtons[0].upperSlider.GetComponent<Collider>().enabled);
        Assert.Contains("popup/message: UNLOCK ADVANCED?", game.Do("tap UItuning.OnAdvancedButton", "screen"));
        string screen = game.Do("tap UIpopup.onYesButtonClicked", "screen");
        // The unlock costs 25,000: 30,000 − 25,000 leaves $5,000.
        Assert.Contains("header/credits: $5,000", screen);
        Assert.Contains("upgradeButtons[3]/priceLabel: RESET", screen);
        Assert.True(tuning.advancedButtons[0].upperSlider.GetComponent<Collider>().enabled);

        // move tire pressure's front slider, leave, come back: it kept its place
        Assert.Contains("advanced item 0/upperLabel: FRONT 80%", game.Do("tap UISlider#1.set_value 0.8", "screen"));
        game.Do("tap UItuning.OnHomeButton");
        // x holds the front value for tire pressure, the first advanced item.
        Assert.Equal(0.8f, GameManager.Instance.playerSettings.vehicle.advTuningSlidersValues[0].x, 3);
        game.Relaunch();
        screen = game.Do("tap UImainMenu.OnUpgradesMenu", "screen");
        Assert.Contains("advanced item 0/upperLabel: FRONT 80%", screen);

        // RESET puts every slider back to the middle; the description button opens its text
        game.Do("tap UItuning.OnAdvancedButton");
        // Once unlocked, the advanced button offers a reset instead of an unlock.
        Assert.Contains("popup/message: RESET ADVANCED SETTINGS?", game.Screen());
        screen = game.Do("tap UIpopup.onYesButtonClicked", "tap UItuning.onItemDescBtn_advUpgrade00", "screen");
        Assert.Contains("advanced item 0/upperLabel: FRONT 50%", screen);
        Assert.Contains("description/heading: TIRE PRESSURE", screen);
        // Resetting charges nothing, so credits stay at 5,000.
        Assert.Equal(5000, (int)GameManager.credits);
    }
}
