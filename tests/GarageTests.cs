/*
 * Exercises the car garage and the paintshop through UI taps and checks credits, ownership and
 * selection both on screen and after a Relaunch on the same save file. Each test starts from a
 * fresh GameRun with its own save file, and credits are set directly on GameManager where a
 * purchase needs cash. Car items #2, #3 and #9 map to vehicles 1, 2 and 8, and sticker items #1,
 * #3 and #22 map to hood stickers 0, 2 and 21, so those item numbers run one above the database
 * indexes. In-app cars are granted only after GoogleIABTestPurchases marks the product as paid.
 */
using TABS.Databases.Stickers;
using Xunit;

public class GarageTests
{
    static GameManager gm { get { return GameManager.Instance; } }

    [Fact]
    public void MyCarsListsEveryCarBuysOneAndSelectsAnOwnedOne()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnMyCarsButton", "wait 1");
        string screen = game.Screen();
        foreach (VehicleData vehicle in VehicleDatabase.Instance.vehicles)
        {
            Assert.Contains("buttonLabel: " + vehicle.name, screen);
        }

        // The rookie sedan costs $5,000, so 6000 credits are enough and 1000 are left after the
        // purchase.
        GameManager.credits = 6000;
        game.Do("tap UICarMenuItem#2.OnBtn", "wait 1");
        screen = game.Screen();
        Assert.Contains("confirmPopup/headingLabel: BUY ROOKIE SEDAN", screen);
        Assert.Contains("confirmPopup/confirmBtnLabel: $5,000", screen);
        // The confirm button shows only when the price is affordable. In the next test, with no
        // credits set, it is hidden.
        Assert.True(gm.carsMenu.confirmPopup.confirmBtn.activeSelf);

        game.Do("tap UIMyCarsConfirmPopup.OnConfirm", "wait 1");
        Assert.Contains("header/credits: $1,000", game.Screen());
        Assert.True(VehicleDatabase.Instance.vehicles[1].purchased);
        // A purchase also selects the car just bought.
        Assert.Equal(1, gm.playerSettings.vehicleId);

        // an owned car is selected at once, with no popup
        game.Do("tap UICarMenuItem#1.OnBtn", "wait 1");
        // The confirm popup would be open here if car 0 were not owned.
        Assert.Equal(0, gm.playerSettings.vehicleId);
        Assert.False(gm.carsMenu.confirmPopup.gameObject.activeSelf);

        // Escape leaves the cars menu for the main menu without raising the quit popup.
        game.Do("key Escape", "wait 1");
        Assert.False(gm.carsMenu.gameObject.activeSelf);
        Assert.True(gm.mainmenu.gameObject.activeSelf);
        Assert.False(gm.quitPopup.gameObject.activeSelf);

        // The restart shows the purchase, the selection of car 0 and the remaining 1000 credits
        // all being saved.
        game.Relaunch();
        Assert.Equal(0, gm.playerSettings.vehicleId);
        Assert.True(VehicleDatabase.Instance.vehicles[1].purchased);
        Assert.Equal(1000, (int)GameManager.credits);
    }

    [Fact]
    public void UnaffordableCarNeedsMoreCashAndOffersTheStore()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnMyCarsButton", "wait 1", "tap UICarMenuItem#3.OnBtn", "wait 1");
        // A fresh save has 0 credits, so this car cannot be afforded and the popup offers the cash
        // store instead.
        Assert.Contains("confirmPopup/descriptionLabel: NEED MORE CASH!", game.Screen());
        Assert.False(gm.carsMenu.confirmPopup.confirmBtn.activeSelf);
        Assert.True(gm.carsMenu.confirmPopup.buyCashBtn.activeSelf);

        game.Do("tap UIMyCarsConfirmPopup.OnBuyCash", "wait 1");
        Assert.True(gm.buyCash.gameObject.activeSelf);
        Assert.False(VehicleDatabase.Instance.vehicles[2].purchased);
    }

    [Fact]
    public void InAppCarIsGrantedOnlyWhenPaid()
    {
        GameRun game = new GameRun();
        game.Do("tap UImainMenu.OnMyCarsButton", "wait 1", "tap UICarMenuItem#9.OnBtn", "wait 1");
        Assert.Contains("confirmPopup/confirmBtnLabel: $2.99", game.Screen());

        game.Do("tap UIMyCarsConfirmPopup.OnConfirm", "wait 1");
        // The product is not yet marked as paid, so the purchase is reported as cancelled, and
        // neither ownership nor the selected car changes.
        Assert.Contains("YOUR PAYMENT WAS CANCELLED BEFORE IT WAS COMPLETED.", game.Screen());
        Assert.False(VehicleDatabase.Instance.vehicles[8].purchased);
        Assert.Equal(0, gm.playerSettings.vehicleId);

        // Marked as paid now, so the same confirm grants and selects vehicle 8.
        GoogleIABTestPurchases.MarkPaid("prototype_car");
        game.Do("tap UIprocessingPurchasePopup.OnCloseBtn", "tap UICarMenuItem#9.OnBtn", "tap UIMyCarsConfirmPopup.OnConfirm", "wait 1");
        Assert.True(VehicleDatabase.Instance.vehicles[8].purchased);
        Assert.Equal(8, gm.playerSettings.vehicleId);

        game.Relaunch();
        Assert.True(VehicleDatabase.Instance.vehicles[8].purchased);
        Assert.Equal(8, gm.playerSettings.vehicleId);
    }

    [Fact]
    public void PaintAndNumberAreKeptAfterARestart()
    {
        GameRun game = new GameRun();
        // Taken before the paintshop taps so the number's old first digit can be compared after
        // the restart.
        CosmeticData old = gm.playerSettings.cosmeticInfo.Clone();

        // the swatch picked for the body colour, then stepped past, picks the number's fill colour too
        game.Do("tap UImainMenu.OnPaintshopBtn", "wait 1", "tap UIswatchButton#4.OnClick", "tap UIPaintshop.OnTeamColorBtn",
            "tap UIPaintshop.onNumAButton", "tap UIPaintshop.onNumFillButton", "tap UIswatchButton#4.OnClick",
            "tap UIPaintshop.OnHoodStickersBtn", "tap UIpaintshopStickerItem#3.OnClick", "wait 1", "tap UIPaintshop.onHomeButton", "wait 1");
        string number = gm.playerSettings.cosmeticInfo.number.GetText();
        Assert.Contains("header/carNumber: " + number, game.Screen());

        game.Relaunch();
        CosmeticData now = gm.playerSettings.cosmeticInfo;
        Assert.Equal(4, now.bodyColorId);
        // The "A" button steps the first digit once and wraps from 10 back to 0, for example 10
        // becomes 0.
        Assert.Equal((old.number.aNum + 1) % 11, now.number.aNum);
        Assert.Equal(3, now.number.fillId);
        // Sticker item #3 is hood sticker 2.
        Assert.Equal(2, now.hoodStickerId);
        Assert.Contains("header/carNumber: " + number, game.Screen());

        // the picker opens on the saved sticker, so the first one can be picked again
        game.Do("tap UImainMenu.OnPaintshopBtn", "wait 1", "tap UIPaintshop.OnHoodStickersBtn", "tap UIpaintshopStickerItem#1.OnClick");
        Assert.Equal(0, gm.paintshop.paintshopCosmetics.hoodStickerId);
    }

    [Fact]
    public void UnownedStickerIsRevertedUnlessBought()
    {
        GameRun game = new GameRun();
        int sticker = gm.playerSettings.cosmeticInfo.hoodStickerId;
        // Item #22 is hood sticker 21, which is unowned and priced at $250.
        string[] previewEagle = { "tap UImainMenu.OnPaintshopBtn", "wait 1", "tap UIPaintshop.OnHoodStickersBtn", "tap UIpaintshopStickerItem#22.OnClick", "wait 1" };

        game.Do(previewEagle);
        Assert.Contains("purchaseBtnLabel: $250", game.Screen());
        game.Do("tap UIPaintshop.onHomeButton", "wait 1");
        // Leaving the paintshop without buying restores the previously saved sticker and spends
        // nothing.
        Assert.Equal(sticker, gm.playerSettings.cosmeticInfo.hoodStickerId);
        Assert.Equal(0, (int)GameManager.credits);

        // stepping to it with the tab button selects it for buying too
        GameManager.credits = 1000;
        game.Do("tap UImainMenu.OnPaintshopBtn", "wait 1");
        // Taps 22 minus the saved sticker times, so a saved sticker of 2 needs 20 taps. The
        // assertion below shows that this ends on sticker 21.
        for (int i = 0; i <= 21 - sticker; i++) game.Do("tap UIPaintshop.OnHoodStickersBtn");
        game.Do("tap UIPaintshopStickers.OnBuyHoodStickerBtn", "wait 1", "tap UIpopup.onYesButtonClicked", "tap UIPaintshop.onHomeButton", "wait 1");
        // 1000 minus the $250 price leaves 750.
        Assert.Equal(750, (int)GameManager.credits);
        Assert.Equal(21, gm.playerSettings.cosmeticInfo.hoodStickerId);

        game.Relaunch();
        // Both the purchase and the new selection survive the restart.
        Assert.True(StickerDatabase.Instance.hoods[21].purchased);
        Assert.Equal(21, gm.playerSettings.cosmeticInfo.hoodStickerId);
        Assert.Equal(750, (int)GameManager.credits);
    }
}
