/*
 * Tests the cash store, video rewards and in-app products by tapping store buttons and reading
 * credits, popup state and banner-ad flags. GoogleIABTestPurchases.MarkPaid decides ahead of a tap
 * whether that product's purchase goes through, and an unmarked purchase ends cancelled. VideoAds
 * and Advertisement are driven and read the same way. Relaunch checks which grants are stored.
 */
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Reads GameManager.Instance on every access instead of keeping it, so uses after Relaunch see
    /// whichever instance is current.
    /// </summary>
    static GameManager gm { get { return GameManager.Instance; } }

    [Fact]
    public void StoreShowsPricesAndAnUnpaidPurchaseEndsCancelled()
    {
        GameRun game = new GameRun();
        game.Do("tap GameManager.OnBuyDollarsButton", "wait 1");
        string screen = game.Screen();
        Assert.Contains("buyCash/item 0/priceLabel: $0.99", screen);
        Assert.Contains("buyCash/item 4/priceLabel: $14.99", screen);

        // Nothing was marked paid for item 0, so the tap ends with the cancel message, unchanged
        // credits and an enabled close button on the popup.
        game.Do("tap UIBuyCash.OnItem00Btn", "wait 1");
        screen = game.Screen();
        Assert.Contains("processingPurchasePopup/messageLabel: YOUR PAYMENT WAS CANCELLED BEFORE IT WAS COMPLETED.", screen);
        Assert.Contains("header/credits: $0", screen);
        Assert.True(gm.processingPurchasePopup.closeBtn.isEnabled);

        game.Do("tap UIprocessingPurchasePopup.OnCloseBtn");
        Assert.False(gm.processingPurchasePopup.gameObject.activeSelf);
    }

    [Fact]
    public void WatchedVideoPays25AndTheButtonWaitsMeanwhile()
    {
        GameRun game = new GameRun();
        game.Do("tap GameManager.OnBuyDollarsButton");
        Assert.Contains("watchVideoItem/priceLabel: WATCH VIDEO", game.Screen());

        game.Do("tap UIBuyCash.OnWatchVideoBtn", "wait 1");
        // While the video plays, the button is disabled and its label shows the wait text.
        Assert.Contains("watchVideoItem/priceLabel: PLEASE WAIT...", game.Screen());
        Assert.False(gm.buyCash.watchVideoItem.btn.isEnabled);
        Assert.True(VideoAds.isPlaying);

        // a second tap while it plays starts nothing
        game.Do("tap UIBuyCash.OnWatchVideoBtn", "wait 4");
        // Credits of $25 rather than $50 after the second tap confirm one reward for one video.
        string screen = game.Screen();
        Assert.Contains("header/credits: $25", screen);
        Assert.Contains("watchVideoItem/priceLabel: WATCH VIDEO", screen);
        Assert.False(VideoAds.isPlaying);

        game.Relaunch();
        Assert.Contains("header/credits: $25", game.Screen());
    }

    [Fact]
    public void ResultsBannerVideoPays100AndHides()
    {
        GameRun game = new GameRun();
        // The player alone crosses the triggers for three laps of a ladder race on track 2, with
        // one-second pauses between them, so the results screen offers the video banner.
        game.Do("tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenuTrackItem#2.OnBtn", "tap UIModeMenu.OnLadderBtn",
            "tap UIModeMenu.OnRaceBtn", "wait 1", "tap UIspStartMenu.OnRaceButton", "wait 10");
        for (int lap = 0; lap < 3; lap++)
        {
            game.Do("trigger \"player vehicle\" onethridpoint", "wait 1", "trigger \"player vehicle\" Midpoint", "wait 1",
                "trigger \"player vehicle\" FinishPoint", "wait 1");
        }
        game.Do("wait 3", "tap UIspResults.OnCheckeredFlagButton", "wait 5");
        // Credits are read once the results are up, so the race prize is already counted and the
        // check below sees only the $100.
        int before = GameManager.credits;
        Assert.Contains("WATCH A VIDEO FOR $100", game.Screen());

        // while the ad service has no video ready the banner hides, and it shows again once one is
        UnityEngine.Advertisements.Advertisement.Show(null);
        Assert.DoesNotContain("WATCH A VIDEO FOR $100", game.Do("wait 1", "screen"));
        Assert.Contains("WATCH A VIDEO FOR $100", game.Do("wait 3", "screen"));

        game.Do("tap UIwatchVideoBanner.OnBtnClicked", "wait 4");
        Assert.Equal(before + 100, (int)GameManager.credits);
        Assert.DoesNotContain("WATCH A VIDEO FOR $100", game.Screen());
    }

    [Fact]
    public void PaidProductsAreGrantedAndKept()
    {
        GameRun game = new GameRun();
        game.Do("tap GameManager.OnBuyDollarsButton");

        // Marking the product paid before the tap makes the purchase succeed. cash_pack_01 grants
        // $20,000 and plays a coin sound, and the processing popup closes.
        GoogleIABTestPurchases.MarkPaid("cash_pack_01");
        string log = game.Do("tap UIBuyCash.OnItem00Btn", "wait 1");
        Assert.Contains("AudioController: play Coins27", log);
        Assert.Contains("header/credits: $20,000", game.Screen());
        Assert.False(gm.processingPurchasePopup.gameObject.activeSelf);

        GoogleIABTestPurchases.MarkPaid("remove_ads");
        game.Do("tap UIBuyCash.OnRemoveAdsBtn", "wait 1");
        Assert.False(gm.bannerAdsEnabled);

        GoogleIABTestPurchases.MarkPaid("unlock_everything");
        // Unlock everything must flag every vehicle and every track as bought and relabel item 4.
        game.Do("tap UIBuyCash.OnUnlockEverythingBtn", "wait 1");
        Assert.Contains("buyCash/item 4/priceLabel: PURCHASED", game.Screen());
        Assert.All(VehicleDatabase.Instance.vehicles, v => Assert.True(v.purchased));
        Assert.All(gm.tracks, t => Assert.True(t.purchased));

        // After a restart, the credits, the ads flag, the unlock flag and each vehicle's purchase
        // must all survive.
        game.Relaunch();
        Assert.Equal(20000, (int)GameManager.credits);
        Assert.False(gm.bannerAdsEnabled);
        Assert.True((bool)gm.unlockEverythingPurchased);
        Assert.All(VehicleDatabase.Instance.vehicles, v => Assert.True(v.purchased));
    }

    [Fact]
    public void RestoreGrantsOnlyWhatWasBoughtAndNotConsumed()
    {
        GameRun game = new GameRun();
        // Restoring with nothing paid leaves no popup open, banners on and credits at zero.
        game.Do("tap GameManager.OnBuyDollarsButton", "tap UIBuyCash.OnRestorePurchasesBtn", "wait 1");
        Assert.False(gm.processingPurchasePopup.gameObject.activeSelf);
        Assert.True(gm.bannerAdsEnabled);
        Assert.Equal(0, (int)GameManager.credits);

        GoogleIABTestPurchases.MarkPaid("remove_ads");
        // With both products marked paid, one restore grants the ad removal and 60,000 credits.
        GoogleIABTestPurchases.MarkPaid("cash_pack_02");
        game.Do("tap UIBuyCash.OnRestorePurchasesBtn", "wait 1");
        Assert.False(gm.bannerAdsEnabled);
        Assert.Equal(60000, (int)GameManager.credits);

        // the cash pack was consumed: a second restore pays it no more
        game.Do("tap UIBuyCash.OnRestorePurchasesBtn", "wait 1");
        Assert.Equal(60000, (int)GameManager.credits);
    }

    [Fact]
    public void LowEndDeviceShowsABannerInTheMenusUntilAdsAreRemoved()
    {
        // 512 MB of device memory is set before GameRun is built, so the banner starts as the
        // standard type. The finally block clears the variable.
        System.Environment.SetEnvironmentVariable("DEVICE_MEMORY_MB", "512");
        try
        {
            GameRun game = new GameRun();
            Assert.Equal(BannerAds.Type.standard, BannerAds.heightType);

            // a ladder race removes the banner; the menus after it show it again
            game.Do("tap UImainMenu.OnRaceBtn", "wait 1", "tap UIModeMenu.OnRaceBtn", "wait 1", "tap UIspStartMenu.OnRaceButton", "wait 8");
            Assert.Equal(BannerAds.Type.none, BannerAds.heightType);
            game.Do(SinglePlayerTests.Race("p b1 b2 b3 b4 b5 b6 b7", 3));
            string log = game.Do("tap UIspResults.OnCheckeredFlagButton", "wait 1", "tap UIspResults.OnRaceResultsButton", "wait 3");
            // The log of leaving the results must report the banner showing again in the menus.
            Assert.Contains("BannerAds: showing banner", log);

            // Once ads are removed, the banner type stays none both before and after a restart.
            GoogleIABTestPurchases.MarkPaid("remove_ads");
            game.Do("tap GameManager.OnBuyDollarsButton", "tap UIBuyCash.OnRemoveAdsBtn", "wait 1");
            Assert.Equal(BannerAds.Type.none, BannerAds.heightType);
            game.Relaunch();
            Assert.Equal(BannerAds.Type.none, BannerAds.heightType);
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("DEVICE_MEMORY_MB", null);
        }
    }
}
