/*
 * Each test starts the example host in a fresh save folder, drives it with text commands such as
 * click, key, set, call, online and load, advances game time with Wait, and then checks UI text,
 * active objects, saved keys and log lines. Restarting with Start and a prepare action edits the
 * same save before Splash loads, so one test can compare a first run with a later run. Disposing
 * the Game also fails any test whose path logged an error, so every test checks for silent errors
 * too.
 */
using System;
using System.Collections.Generic;
using SIS;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Jobs 1 to 14: the start, the map and the popups around it.</summary>
public class MapTests
{
    [Fact]
    public void Loading_ShowsVersionAndProgressThenLoadsSplash()
    {
        // Only "Loading" skips the extra load command in the Game constructor, so the waits below
        // count from the program's own start.
        using var g = new Game("Loading");
        g.Wait(0.04f);
        Assert.Equal("v1.0", g.Text("Loading.verText"));
        // At 1.06 seconds in total the progress text reads half done; at 1.16 seconds the program
        // has switched to Splash by itself.
        g.Wait(1.02f);
        Assert.Equal("Loading 50%", g.Text("Loading.LoadingText"));
        g.Wait(0.1f);
        Assert.Equal("Splash", Engine.activeScene);
    }

    [Fact]
    public void SoundSettings_AreSetOnFirstRunAndKept_AndSoundPlaysOnlyWhenOn()
    {
        using var g = new Game();
        // The first run writes the sound settings, so music_on is already 1 without any prepare
        // step.
        Assert.Equal(1, PlayerPrefs.GetInt("music_on"));
        g.Do("click Tutorial.BtnAll");
        Assert.True(g.Logged("sound: Managers.buttonClick"));

        // The prepare action sets sound_on to 0 before Splash loads; the check below shows that
        // the first-run defaults do not overwrite a value that is already saved.
        g.Start("Splash", () => PlayerPrefs.SetInt("sound_on", 0));
        // Clearing the logs stops the click sound from the first run from satisfying the check
        // that no sound plays.
        g.Logs.Clear();
        g.Do("click Tutorial.BtnAll");
        Assert.Equal(0, PlayerPrefs.GetInt("sound_on"));
        Assert.False(g.Logged("sound:"));
    }

    [Fact]
    public void MapLevelPopup_ReopensTheAutoPopupLevelThenShowsHelp()
    {
        using var g = new Game();
        // The value is set before Splash reloads so that the map reads it on start; the popup is
        // still closed at 0.4 seconds and open by 0.6 seconds.
        g.Do("set Managers Configure.autoPopup 1");
        g.Do("load Splash");
        g.Wait(0.4f);
        Assert.False(g.Active("Level Popup"));
        g.Wait(0.2f);
        Assert.True(g.Active("Level Popup"));
        // Opening the popup resets autoPopup to 0, so the popup does not open again on a later map
        // load.
        Assert.Equal(0, Configure.instance.autoPopup);
        Assert.Equal(new List<int> { 20, 20, 20, 20 }, LevelLoader.instance.cookieWeight);
        Assert.False(g.Active("Help.helpObj"));
        // The help object appears 0.5 seconds after the popup opens, about 1.1 seconds after the
        // load.
        g.Wait(0.5f);
        Assert.True(g.Active("Help.helpObj"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void MapLevelPopup_AutoPopupOutsideTheLevelsDoesNothing(int level)
    {
        using var g = new Game();
        // With 0 or 2, nothing happens within 1.5 seconds and the value stays as it was set.
        g.Do("set Managers Configure.autoPopup " + level);
        g.Do("load Splash");
        g.Wait(1.5f);
        Assert.False(g.Active("Level Popup"));
        Assert.Equal(level, Configure.instance.autoPopup);
    }

    [Fact]
    public void GoShop_LoadsTheCoinShop()
    {
        using var g = new Game();
        g.Do("click GoShop");
        g.Wait(0.04f);
        Assert.Equal("Vertical", Engine.activeScene);
        Assert.NotNull(g.Obj("ShopManager"));
    }

    [Fact]
    public void Exit_EscapeTogglesTheExitCanvas_AndExitQuits()
    {
        using var g = new Game();
        Assert.False(g.Active("ExitCanvas"));
        g.Do("key escape");
        g.Wait(0.02f);
        Assert.True(g.Active("ExitCanvas"));
        g.Do("key escape");
        g.Wait(0.02f);
        Assert.False(g.Active("ExitCanvas"));
        // A third escape opens the canvas again so that its Exit button can be clicked.
        g.Do("key escape");
        g.Wait(0.02f);
        g.Do("click ExitCanvas.Exit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Analytics_SendsTheLevelScreenView()
    {
        using var g = new Game();
        Assert.True(g.Logged("analytics view: Level Screen"));
    }

    [Fact]
    public void RateButton_OnlinePays200OnceAndHidesForGood_OfflineDoesNothing()
    {
        using var g = new Game();
        Assert.True(g.Active("RateBtn"));
        // While offline, the click pays nothing and the button stays visible.
        g.Do("online off");
        g.Do("click RateBtn");
        Assert.Equal(0, g.Coins);
        Assert.True(g.Active("RateBtn"));

        g.Do("online on");
        g.Do("click RateBtn");
        Assert.Equal(200, g.Coins);
        Assert.Equal("200", g.Text("Coin Amount"));
        Assert.True(g.Logged("open url: "));
        Assert.False(g.Active("RateBtn"));
        // After a restart on the same save the button stays hidden, so the payment happens only
        // once.
        g.Start("Splash");
        Assert.False(g.Active("RateBtn"));
    }

    static void Stars(int levels, int starsEach)
    {
        // Each of the levels up to opened_level gets the same star count, so 10 levels at 2 stars
        // give 20 stars, enough for the first prompt.
        PlayerPrefs.SetInt("opened_level", levels);
        for (int i = 1; i <= levels; i++) PlayerPrefs.SetInt("level_star_" + i, starsEach);
    }

    [Fact]
    public void RatePrompt_OpensOnceAtEighteenStars_RateGameTurnsItOff_ResetTurnsItOn()
    {
        using var g = new Game();
        Assert.False(g.Active("RatePanel"));
        g.Start("Splash", () => Stars(10, 2));
        Assert.True(g.Active("RatePanel"));
        Assert.Equal(1, g.Int(Keysave.KeyRateStep));
        // The rate step saved as 1 stops the prompt on the next run, even though the star total is
        // unchanged.
        g.Start("Splash");
        Assert.False(g.Active("RatePanel"));

        // Raising the total to 40 stars opens the prompt again, so its Rate button can be clicked.
        g.Start("Splash", () => Stars(10, 4));
        g.Do("click RatePanel.Rate");
        Assert.False(g.Active("RatePanel"));
        Assert.True(g.Logged("open url: "));
        Assert.False(ES2.Load<bool>(Keysave.KeyRate));
        // RateReset undoes both saved effects of rating: the flag turns on again and the step goes
        // back to 0.
        g.Do("click RateReset");
        Assert.True(ES2.Load<bool>(Keysave.KeyRate));
        Assert.Equal(0, g.Int(Keysave.KeyRateStep));
    }

    [Fact]
    public void OfferPopup_ShowsFromLevelFiveAtMostTwice_AndItsBuyButtonAsksTheStore()
    {
        using var g = new Game();
        Assert.False(g.Active("IapPopup.Offer"));
        // Saving level 5 as the level played before Splash loads is enough to make the offer show
        // on this run.
        g.Start("Splash", () => ES2.Save<int>(5, Keysave.KeyLevelPlay));
        Assert.True(g.Active("IapPopup.Offer"));
        Assert.Equal("132", g.Text("IapPopup.Offer.CoinPrice"));
        g.Do("click IapPopup.Buy");
        Assert.True(g.Logged("purchase of supper_pack0 declined"));
        g.Do("click IapPopup.Close");
        Assert.False(g.Active("IapPopup.Offer"));

        // The second run shows the offer again and the third does not, leaving the show count at
        // 2.
        g.Start("Splash");
        Assert.True(g.Active("IapPopup.Offer"));
        g.Start("Splash");
        Assert.False(g.Active("IapPopup.Offer"));
        Assert.Equal(2, g.Int(Keysave.KeyPopupTime));
        // demoPopup shows the offer even after the show limit has been reached.
        g.Do("call IapPopup demoPopup");
        Assert.True(g.Active("IapPopup.Offer"));
    }

    [Fact]
    public void OfferPopup_IgnoresShowWhileOpen_AndStaysShutInGameOrWithAutoPopup()
    {
        using var g = new Game();
        // With a purchase count of 3 the offer tier is drawn from two tiers, so either price is
        // accepted.
        g.Start("Splash", () => { ES2.Save<int>(5, Keysave.KeyLevelPlay); ES2.Save<int>(3, Keysave.KeyPurchaseTime); });
        string price = g.Text("IapPopup.Offer.CoinPrice");
        Assert.Contains(price, new[] { "1680", "4500" });
        // A second show request while the offer is open leaves the drawn price unchanged.
        g.Do("call IapPopup ShowIapPopup 0");
        Assert.Equal(price, g.Text("IapPopup.Offer.CoinPrice"));

        // Restarting at Loading loads no scene, so autoPopup can be set before the map ever
        // starts.
        g.Start("Loading");
        g.Do("set Managers Configure.autoPopup 1");
        g.Do("load Splash");
        g.Wait(0.6f);
        Assert.False(g.Active("IapPopup.Offer"));
        Assert.Equal(0, Configure.instance.autoPopup);
        g.Do("load Play");
        g.Wait(0.1f);
        Assert.True(PopupIapControl._instance.Ingame);
        Assert.False(PopupIapControl._instance.PromoPopup.gameObject.activeSelf);
        // Neither the map with autoPopup nor the Play scene raised the show count above the single
        // showing from the earlier run.
        Assert.Equal(1, g.Int(Keysave.KeyPopupTime));
    }

    [Fact]
    public void Promo_ShowsTheSavedTier_BuysIt_AndHides()
    {
        using var g = new Game();
        // On a fresh save the promo shows the same tier price as the offer popup.
        Assert.Equal("132", g.Text("Promo.Offer.CoinPrice"));
        g.Do("click Promo.Buy");
        Assert.True(g.Logged("purchase of supper_pack0 declined"));
        g.Do("click Promo.Close");
        Assert.False(g.Active("Promo"));
    }

    [Fact]
    public void CoinPacks_DeclinedLeavesCoins_ApprovedAddsThePack_RestoreIsNotSupported()
    {
        using var g = new Game("Vertical");
        g.Do("set InAppManager InAppManager.SelectedPack 2");
        g.Do("call InAppManager BuyCoinPack");
        Assert.True(g.Logged("OnPurchaseFailed: FAIL. Product: 'product_2', PurchaseFailureReason: PaymentDeclined"));
        Assert.Equal(0, g.Coins);

        // From here on the store approves purchases, so the same pack now pays 300 coins.
        UnityPurchasing.ApprovePurchases(true);
        g.Do("call InAppManager BuyCoinPack");
        Assert.Equal(300, g.Coins);
        // The coin label is updated only after a frame, so the test waits before reading it.
        g.Wait(0.02f);
        Assert.Equal("300", g.Text("Coin Amount"));
        Assert.True(g.Logged("sound: Managers.coinAdd"));
        // A completed purchase resets the selected pack to 0.
        Assert.Equal(0, g.Get<InAppManager>("InAppManager").SelectedPack);

        g.Do("call InAppManager RestorePurchases");
        Assert.True(g.Logged("RestorePurchases FAIL. Not supported on this platform"));
    }

    [Fact]
    public void FarmerGifts_OneBoosterOnceAndJuice_TitleHidesAfterFourSeconds()
    {
        using var g = new Game();
        g.Wait(1f);
        Assert.Equal(0, g.Boosters);
        // Without a saved farmer, adding fruit gives nothing: the first fruit stock stays 0.
        g.Do("call Farmer AddListFruit 4");
        Assert.Equal(0, g.List(Keysave.KeyListFruit)[0]);

        // With KeyFarmer saved as 1, Splash grants one booster within 0.6 seconds, shows +1 and
        // clears KeyPopUpBooster.
        g.Start("Splash", () => ES2.Save<int>(1, Keysave.KeyFarmer));
        g.Wait(0.6f);
        Assert.Equal(1, g.Boosters);
        Assert.True(g.Active("Farmer.TitleFarmer"));
        Assert.Equal("+1", g.Text("Farmer.AddText"));
        Assert.False(ES2.Load<bool>(Keysave.KeyPopUpBooster));
        // The farmer title hides four seconds after it appears.
        g.Wait(4f);
        Assert.False(g.Active("Farmer.TitleFarmer"));

        g.Do("call Farmer AddListFruit 4");
        Assert.Equal(4, g.List(Keysave.KeyListFruit)[0]);
        Assert.Equal("+4", g.Text("Farmer.AddText"));
        Assert.True(g.Active("Farmer.TitleFarmer"));
        // Because KeyPopUpBooster was cleared, the restart grants no second booster and the total
        // stays 1.
        g.Start("Splash");
        g.Wait(1f);
        Assert.Equal(1, g.Boosters);
    }

    [Fact]
    public void FarmerLook_FollowsKeyFarmer()
    {
        using var g = new Game();
        // The farmer sprite is "Farmer 1" without a saved farmer and "Farmer 2" once KeyFarmer is
        // 1.
        Assert.Equal("Farmer 1", g.Get<SpriteRenderer>("FarmerLook.SpriteChar").sprite.name);
        g.Start("Splash", () => ES2.Save<int>(1, Keysave.KeyFarmer));
        Assert.Equal("Farmer 2", g.Get<SpriteRenderer>("FarmerLook.SpriteChar").sprite.name);
        Assert.Contains("sprite = Farmer 2", g.Do("show FarmerLook.SpriteChar"));
    }

    [Fact]
    public void AdLog_ShowsTheInterstitialLifecycle()
    {
        using var g = new Game();
        g.Do("online on");
        // Online, loading an ad reports it ready and showing it reports the spin as ready;
        // offline, loading reports the connection failure.
        g.Do("call AdLog LoadAdsAds");
        Assert.Equal("ads Ready!", g.Text("AdLog.LogText"));
        g.Do("call AdLog ShowAds");
        Assert.Equal("Spin Ready.", g.Text("AdLog.LogText"));
        g.Do("online off");
        g.Do("call AdLog LoadAdsAds");
        Assert.Equal("Failed to connect to the internet", g.Text("AdLog.LogText"));
    }
}
