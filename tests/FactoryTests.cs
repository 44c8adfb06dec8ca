/*
 * Drives the juice factory through the Game harness. Each test builds a fresh game, acts through
 * text commands such as click, call, set, swipe and online, lets simulated seconds pass with Wait,
 * and then checks UI text, active flags and stored values. Start reloads the Splash scene, and a
 * callback passed to it edits the save, so a test can set up a state and then check what the game
 * shows after reloading. Funds are read and written through DBManager, and saved lists and values
 * through ES2 and the Game helpers, so the asserts check stored state as well as the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 15 to 36: the juice factory in "Splash".</summary>
public class FactoryTests
{
    /// <summary>
    /// A fresh save holds 15 machine levels with only the first at 1, 6 fruit stocks at 0, and 20
    /// customer levels and values with the first two at 1. Values written before a restart must not
    /// be reset by the first-run defaults.
    /// </summary>
    [Fact]
    public void FirstRunSave_SizesTheListsToTheGame_AndKeepsAnExistingSave()
    {
        using var g = new Game();
        Assert.Equal(new[] { 1 }.Concat(Enumerable.Repeat(0, 14)), g.List(Keysave.KeyMachineLv));
        Assert.Equal(Enumerable.Repeat(0, 6), g.List(Keysave.KeyListFruit));
        Assert.Equal(new[] { 1, 1 }.Concat(Enumerable.Repeat(0, 18)), g.List(Keysave.KeyCustomerLv));
        Assert.Equal(new[] { 1, 1 }.Concat(Enumerable.Repeat(0, 18)), g.List(Keysave.KeyCustomerValue));
        Assert.Equal(0, g.Int(Keysave.KeyFarmer));

        g.Start("Splash", () => { ES2.Save<int>(3, Keysave.KeyShopLevel); Game.SetIn(Keysave.KeyMachineLv, 1, 2); });
        Assert.Equal(3, g.Int(Keysave.KeyShopLevel));
        Assert.Equal(2, g.List(Keysave.KeyMachineLv)[1]);
    }

    /// <summary>
    /// Machine 1 is owned (upgrade price shown), machine 2 can be bought for 100, and machine 3
    /// stays locked behind a bar level. Setting machine 0 to level 3 makes its price read Max, and
    /// a saved auto flag brings the toggle back after a restart.
    /// </summary>
    [Fact]
    public void MachineLooks_OwnedBuyableLockedOrMax_AndAutoModeRestored()
    {
        using var g = new Game();
        Assert.Equal("Upgrade", g.Text("Machine 1.UnlockText"));
        Assert.Equal("332", g.Text("Machine 1.CoinTxt"));
        Assert.False(g.Active("Machine 1.LockObj"));
        Assert.True(g.Active("Machine 1.Body"));
        Assert.Equal("Buy Machine", g.Text("Machine 2.UnlockText"));
        Assert.Equal("100", g.Text("Machine 2.CoinTxt"));
        Assert.False(g.Active("Machine 2.Body"));
        Assert.True(g.Active("Machine 3.LockObj"));
        Assert.True(g.Active("Machine 3.LockStatus"));
        Assert.Equal("Bar Lv: 2", g.Text("Machine 3.LockText"));
        Assert.False(g.Active("AutoToggle"));

        g.Start("Splash", () => { Game.SetIn(Keysave.KeyMachineLv, 0, 3); ES2.Save<bool>(true, Keysave.KeyAuto); });
        Assert.Equal("Max", g.Text("Machine 1.CoinTxt"));
        Assert.True(g.Active("AutoToggle"));
    }

    /// <summary>
    /// Each click feeds one fruit from stock. With 5 in stock, one click leaves 4 in the shop and
    /// "x2" still needed on the machine, and both counts survive a restart. Two more clicks
    /// complete the set of 3, stock falls to 2 and the batch timer is set to 30. A fourth click
    /// during the batch takes nothing.
    /// </summary>
    [Fact]
    public void FeedFruit_SpendsStockAClick_ReplaysAfterRestart_AndAFullSetMakesJuice()
    {
        using var g = new Game();
        g.Do("click Machine 1.StartButton");
        Assert.Equal("x3", g.Text("Machine 1.FruitTxt 1"));

        g.Start("Splash", () => Game.SetIn(Keysave.KeyListFruit, 0, 5));
        g.Do("click Machine 1.StartButton");
        Assert.Equal("x2", g.Text("Machine 1.FruitTxt 1"));
        Assert.Equal(4, g.List(Keysave.KeyListFruit)[0]);
        Assert.Equal("4", g.Text("FruitShop.Fruit 1"));
        g.Start("Splash");
        Assert.Equal("x2", g.Text("Machine 1.FruitTxt 1"));
        Assert.Equal(4, g.List(Keysave.KeyListFruit)[0]);

        g.Do("click Machine 1.StartButton");
        g.Do("click Machine 1.StartButton");
        Assert.Equal(2, g.List(Keysave.KeyListFruit)[0]);
        Assert.Equal(30f, ES2.LoadList<float>(Keysave.KeyLastMachineTime)[0]);
        Assert.Equal(0, g.List(Keysave.KeyAddedFruit)[0]);
        g.Do("click Machine 1.StartButton");
        Assert.Equal(2, g.List(Keysave.KeyListFruit)[0]);
        // After 3.2 s the first juice has paid out and hangs under Machine 1, and the timer reads
        // about 30 - 3.2 = 26.8, inside the 25 to 28 range.
        g.Wait(3.2f);
        Assert.Equal(7, g.Int(Keysave.KeyAvariableCash));
        Assert.Equal(1, g.Int(Keysave.KeyAvariableJcoin));
        Assert.Equal(1, g.Int(Keysave.KeyAvariableExp));
        Assert.Equal("Machine 1", g.Obj("Juice 1(Clone)").transform.parent.name);
        Assert.InRange(ES2.LoadList<float>(Keysave.KeyLastMachineTime)[0], 25f, 28f);

        // After 29 more seconds the 30 s batch is over: the timer is back to 0 and the machine
        // again needs "x3".
        g.Wait(29f);
        Assert.Equal(70, g.Int(Keysave.KeyAvariableCash));
        Assert.Equal("x3", g.Text("Machine 1.FruitTxt 1"));
        Assert.Equal(0f, ES2.LoadList<float>(Keysave.KeyLastMachineTime)[0]);
    }

    /// <summary>Machine 0 had `left` seconds of its batch to go when the game went away `away` seconds ago.</summary>
    internal static Action Away(float left, double away, int level = 1) => () =>
    {
        // Sets machine 0's level so the offline payout is made at that level.
        Game.SetIn(Keysave.KeyMachineLv, 0, level);
        // The timer list is loaded, only slot 0 is changed, and the whole list is saved again, so
        // the other machines keep their values.
        List<float> times = ES2.LoadList<float>(Keysave.KeyLastMachineTime);
        times[0] = left;
        ES2.Save<float>(times, Keysave.KeyLastMachineTime);
        // The last play time is set `away` seconds in the past, and the game measures the time
        // away from it.
        ES2.Save<DateTime>(DateTime.Now.AddSeconds(-away), Keysave.KeyLastPlay);
    };

    /// <summary>
    /// Machine 0 at level 2 has 15 s of its batch left and was away 7 s, which gives 18 cash on
    /// start. Pausing and then resuming with the last play 40 s in the past pays again, to 45, and
    /// finishes the batch, so the timer is 0 and the machine needs "x3" again.
    /// </summary>
    [Fact]
    public void OfflineProduction_PaysJuicesMadeAway_AtTheMachinesLevel_OnStartAndResume()
    {
        using var g = new Game();
        g.Start("Splash", Away(15, 7, 2));
        Assert.Equal(18, g.Int(Keysave.KeyAvariableCash));
        Assert.Equal("18", g.Text("FruitShop.CashTxt"));
        Assert.Equal("3", g.Text("Machine 1.SpawnNum"));
        Assert.True(g.Active("Machine 1.Checked 1"));

        g.Do("pause");
        ES2.Save<DateTime>(DateTime.Now.AddSeconds(-40), Keysave.KeyLastPlay);
        g.Do("resume");
        Assert.Equal(45, g.Int(Keysave.KeyAvariableCash));
        Assert.Equal("45", g.Text("FruitShop.CashTxt"));
        Assert.Equal("x3", g.Text("Machine 1.FruitTxt 1"));
        Assert.Equal(0f, ES2.LoadList<float>(Keysave.KeyLastMachineTime)[0]);
    }

    /// <summary>
    /// The popup shows machine 0's details, and its upgrade price 332 matches the machine's price.
    /// With no cash the first click leaves the level at 1 and the popup open. With 1000 cash the
    /// level becomes 2 and 1000 - 332 = 668 remains. The popup closes and the camera moves to floor
    /// 2, at y = -17.
    /// </summary>
    [Fact]
    public void MachinePopup_ShowsTheMachine_AndUpgradeSpendsCashAndMovesTheCamera()
    {
        using var g = new Game();
        g.Do("click Machine 1.UpgradeBtn");
        Assert.Equal("JuiceMachine 1", g.Text("MachineUpUi.NameTxt"));
        Assert.Equal("Lv 1", g.Text("MachineUpUi.LvTxt"));
        Assert.Equal("x3", g.Text("MachineUpUi.NumRes1"));
        Assert.Equal("Time: 30 s", g.Text("MachineUpUi.TimeTxt"));
        Assert.Equal("Value: 10", g.Text("MachineUpUi.ValueTxt"));
        Assert.Equal("Price: 7 -> 9", g.Text("MachineUpUi.OnePricetxt"));
        Assert.Equal("All Price: 70", g.Text("MachineUpUi.AllPriceTxt"));
        Assert.Equal("332", g.Text("MachineUpUi.UpTxt"));
        g.Wait(0.04f);
        g.Do("click MachineUpUi.UpBtn");
        Assert.Equal(1, g.List(Keysave.KeyMachineLv)[0]);
        Assert.True(g.Active("MachineUpUi"));

        DBManager.SetFunds("cashs", 1000);
        g.Do("click MachineUpUi.UpBtn");
        Assert.Equal(2, g.List(Keysave.KeyMachineLv)[0]);
        Assert.Equal(668, DBManager.GetFunds("cashs"));
        Assert.False(g.Active("MachineUpUi"));
        Assert.Equal("584", g.Text("Machine 1.CoinTxt"));
        Assert.Equal(2, MoveCamera._instance.CurrentFloor);
        g.Wait(1.6f);
        Assert.Equal(-17f, Camera.main.transform.position.y, 2);
        Assert.True(g.Logged("sound: Managers.machineLevelUp"));

        g.Do("call LevelControler ShowPopupInfo 4");
        Assert.Equal("Time: 1.5 m", g.Text("MachineUpUi.TimeTxt"));
        // This takes machine 0 from level 2 to level 3. The popup then shows Max with a disabled
        // button, and a further UpLv leaves the level at 3.
        g.Do("call LevelControler UpLv 0");
        g.Do("call LevelControler ShowPopupInfo 0");
        Assert.Equal("Max", g.Text("MachineUpUi.UpTxt"));
        Assert.False(g.Get<Button>("MachineUpUi.UpBtn").interactable);
        g.Do("call LevelControler UpLv 0");
        Assert.Equal(3, g.List(Keysave.KeyMachineLv)[0]);
    }

    /// <summary>
    /// Exactly 100 cash buys machine 2 and leaves 0. The gift panel is still hidden at 1.9 s and
    /// shown by 2.1 s, and it grants 10 coins and 3 single breakers.
    /// </summary>
    [Fact]
    public void MachineGift_BuyingMachineTwoGrantsTheGiftTwoSecondsLater()
    {
        using var g = new Game();
        DBManager.SetFunds("cashs", 100);
        g.Do("click Machine 2.UpgradeBtn");
        g.Wait(0.04f);
        g.Do("click MachineUpUi.UpBtn");
        Assert.Equal(0, DBManager.GetFunds("cashs"));
        g.Wait(1.9f);
        Assert.False(g.Active("Gift.GiftPanel"));
        Assert.Equal("Upgrade", g.Text("Machine 2.UnlockText"));
        Assert.True(g.Active("Machine 2.Body"));
        g.Wait(0.2f);
        Assert.True(g.Active("Gift.GiftPanel"));
        Assert.Equal(10, g.Coins);
        Assert.Equal(3, GameData.instance.GetSingleBreaker());
        Assert.Equal("Booster 1", g.Get<Image>("Gift.BoosterImage").sprite.name);
    }

    /// <summary>
    /// Turning auto on is saved, and it feeds owned machines right away: 7 fruit minus a set of 3
    /// leaves 4. Within 50 s the first batch ends and another set of 3 is fed, leaving 1. Turning
    /// it off again saves false.
    /// </summary>
    [Fact]
    public void AutoMode_TogglesAndSaves_FeedsOwnedMachines_AndRefeedsAfterEachBatch()
    {
        using var g = new Game();
        g.Start("Splash", () => Game.SetIn(Keysave.KeyListFruit, 0, 7));
        g.Do("click Auto");
        Assert.True(ES2.Load<bool>(Keysave.KeyAuto));
        Assert.True(g.Active("AutoToggle"));
        Assert.Equal(4, g.List(Keysave.KeyListFruit)[0]);
        Assert.True(g.Active("Machine 1.Checked 1"));
        g.Wait(50f);
        Assert.Equal(1, g.List(Keysave.KeyListFruit)[0]);
        g.Do("click Auto");
        Assert.False(ES2.Load<bool>(Keysave.KeyAuto));
        Assert.False(g.Active("AutoToggle"));
    }

    /// <summary>
    /// With shop level 3, the unlock check blanks machine 4's label at first and then shows "Buy
    /// Machine" about a second later, removes its lock and moves the camera to floor 5.
    /// </summary>
    [Fact]
    public void MachineUnlock_AtTheShopLevelMakesItsMachineBuyableAndShowsIt()
    {
        using var g = new Game();
        ES2.Save<int>(3, Keysave.KeyShopLevel);
        g.Do("call LevelUnlock LvCheckUnlock");
        g.Wait(0.9f);
        Assert.Equal("  ", g.Text("Machine 4.UnlockText"));
        g.Wait(0.2f);
        Assert.Equal("Buy Machine", g.Text("Machine 4.UnlockText"));
        Assert.False(g.Active("Machine 4.LockObj"));
        Assert.Equal(5, MoveCamera._instance.CurrentFloor);
    }

    /// <summary>
    /// Decor items up to the shop level are shown: at level 3, Decor 3 shows and Decor 4 stays
    /// hidden.
    /// </summary>
    [Fact]
    public void Decor_ShowsWhatTheShopLevelReached()
    {
        using var g = new Game();
        Assert.True(g.Active("Decor 1"));
        Assert.False(g.Active("Decor 2"));
        ES2.Save<int>(3, Keysave.KeyShopLevel);
        g.Do("call LvDecorControl UnlockDecor");
        Assert.True(g.Active("Decor 3"));
        Assert.False(g.Active("Decor 4"));
    }

    /// <summary>
    /// Swiping up moves one floor down, to y = -7, and plays the factory UI tween. Swiping down
    /// returns to floor 0 and plays the shop tween. The menu jumps straight to floor 5 at y =
    /// -45.5, and CameraMoveTop goes back to 0.
    /// </summary>
    [Fact]
    public void CameraFloors_SwipesAndMenuMoves()
    {
        using var g = new Game();
        g.Do("swipe up");
        Assert.Equal(1, MoveCamera._instance.CurrentFloor);
        Assert.True(g.Get<DOTweenAnimation>("FactoryUi").isPlaying);
        Assert.False(g.Get<DOTweenAnimation>("ShopUi").isPlaying);
        g.Wait(1f);
        Assert.Equal(-7f, Camera.main.transform.position.y, 2);
        g.Do("swipe down");
        Assert.Equal(0, MoveCamera._instance.CurrentFloor);
        Assert.True(g.Get<DOTweenAnimation>("ShopUi").isPlaying);
        g.Wait(1f);
        Assert.Equal(0f, Camera.main.transform.position.y, 2);

        g.Do("call Main Camera CameraMoveMenuClick 5");
        g.Wait(1f);
        Assert.Equal(-45.5f, Camera.main.transform.position.y, 2);
        g.Do("call Main Camera CameraMoveTop");
        g.Wait(1f);
        Assert.Equal(0f, Camera.main.transform.position.y, 2);
        Assert.Equal(0, MoveCamera._instance.CurrentFloor);
    }

    /// <summary>
    /// With the connection on, the check reads "Checking..." and then "Ready !" after 0.6 s. Two
    /// clicks in a row count as one spin, so the saved spin number grows by one per loop (1, 2, 0
    /// when taken mod 3). Each spin hides the candy, pays 0 to 3 coins within 4 s and shows the
    /// candy again. The third spin resets the count to 0 and logs "Spin Ready.". Offline, a click
    /// changes nothing.
    /// </summary>
    [Fact]
    public void CoinSpin_OnlineSpinsPayCoins_ThirdShowsAnAd_OfflineAndMidSpinClicksDoNothing()
    {
        using var g = new Game();
        g.Do("online on");
        Assert.Equal("Checking...", g.Text("CoinSpin.CheckInternet"));
        g.Wait(0.6f);
        Assert.Equal("Ready !", g.Text("CoinSpin.CheckInternet"));
        g.Do("call CoinSpin LoadRewardAds");
        for (int spin = 1; spin <= 3; spin++)
        {
            int before = g.Coins;
            g.Do("click SpinButton");
            g.Do("click SpinButton");
            Assert.Equal(spin % 3, g.Int(Keysave.KeySpinNum) % 3);
            Assert.False(g.Active("CoinSpin.Candy"));
            g.Wait(4f);
            Assert.InRange(g.Coins - before, 0, 3);
            Assert.True(g.Active("CoinSpin.Candy"));
        }
        Assert.Equal(0, g.Int(Keysave.KeySpinNum));
        Assert.Equal("Spin Ready.", g.Text("AdLog.LogText"));

        g.Do("online off");
        g.Wait(1f);
        Assert.Equal("No Internet connection !", g.Text("CoinSpin.CheckInternet"));
        g.Do("click SpinButton");
        Assert.Equal(0, g.Int(Keysave.KeySpinNum));
        Assert.True(g.Active("CoinSpin.Candy"));
    }

    /// <summary>
    /// The timer starts at number 10 and shows 3 for its time after 2.5 s. Resume changes the
    /// status and shows 8 and 2. With the number set to 1 and the total time to 0.5, a restart
    /// reaches "Done!" within 1.5 s.
    /// </summary>
    [Fact]
    public void MachineTimer_CountsDownResumesAndFinishes()
    {
        using var g = new Game();
        Assert.Equal("Counting!", g.Text("MachineTimer.StartusTxt"));
        Assert.Equal("10", g.Text("MachineTimer.TxtNumber"));
        g.Wait(2.5f);
        Assert.Equal("3", g.Text("MachineTimer.TxtTime"));
        g.Do("call MachineTimer TimeLeftResume");
        Assert.Equal("Resume!", g.Text("MachineTimer.StartusTxt"));
        Assert.Equal("8", g.Text("MachineTimer.TxtNumber"));
        Assert.Equal("2", g.Text("MachineTimer.TxtTime"));

        g.Do("set MachineTimer MachineTimer._Number 1");
        g.Do("set MachineTimer MachineTimer._AllTime 0.5");
        g.Do("call MachineTimer RestartCount");
        Assert.Equal("Counting!", g.Text("MachineTimer.StartusTxt"));
        g.Wait(1.5f);
        Assert.Equal("Done!", g.Text("MachineTimer.StartusTxt"));
    }

    /// <summary>
    /// Two test value bumps make row 1 buyable for 120. Without cash, the buy plays the
    /// out-of-money animation and keeps level 1. With 1000 cash, the level goes to 2, the value
    /// resets to 0/4 and 880 remains. Buying row 3 costs 880 - 580 = 300, makes that customer ready
    /// and fills the new-customer popup.
    /// </summary>
    [Fact]
    public void CustomerList_ShowsRows_AndLevelUpSpendsCashOrShowsOutOfMoney()
    {
        using var g = new Game();
        Assert.Equal("Customer 1 (Common)", g.Text("Customer Row 1.TxtName"));
        Assert.Equal("Lv: 1", g.Text("Customer Row 1.TxtLv"));
        Assert.Equal("7", g.Text("Customer Row 1.TxtTip"));
        Assert.Equal("1/3", g.Text("Customer Row 1.TxtValue"));
        Assert.Equal("Not Yet!", g.Text("Customer Row 3.TxtLv"));
        Assert.False(g.Active("Customer Row 1.BuyBtn"));
        g.Do("call CustomerList UpValueTest");
        g.Do("call CustomerList UpValueTest");
        Assert.Equal("120", g.Text("Customer Row 1.TxtBtnTxt"));

        g.Do("click Customer Row 1.BuyBtn");
        Assert.Equal("outmoney", g.Get<Animator>("CustomerList.OutMoney").state);
        Assert.Equal(1, g.List(Keysave.KeyCustomerLv)[0]);

        DBManager.SetFunds("cashs", 1000);
        g.Do("click Customer Row 1.BuyBtn");
        Assert.Equal("Lv: 2", g.Text("Customer Row 1.TxtLv"));
        Assert.Equal("0/4", g.Text("Customer Row 1.TxtValue"));
        Assert.Equal(880, DBManager.GetFunds("cashs"));
        Assert.Equal(2, g.List(Keysave.KeyCustomerLv)[0]);

        Assert.False(g.Active("NewCustomerPopup.DetailPopup"));
        g.Do("click Customer Row 3.BuyBtn");
        Assert.Equal(580, DBManager.GetFunds("cashs"));
        Assert.Contains(g.Get<CharacterControler>("Customer 3"), FruitShopControl._instance.ListCharReady);
        Assert.Equal("Customer 3\n(Millionaire)", g.Text("NewCustomerPopup.NameTxt"));
    }

    /// <summary>
    /// Index 2 is the third customer, so Image 3 shows and Image 1 stays hidden.
    /// </summary>
    [Fact]
    public void NewCustomerPopup_ShowsThatCustomer()
    {
        using var g = new Game();
        g.Do("call NewCustomerPopup CallNewCharPopup 2");
        Assert.True(g.Active("NewCustomerPopup.Image 3"));
        Assert.False(g.Active("NewCustomerPopup.Image 1"));
        Assert.True(g.Active("NewCustomerPopup.bgPopup"));
        Assert.Equal("Customer 3\n(Millionaire)", g.Text("NewCustomerPopup.NameTxt"));
        Assert.Equal("Cash Tip: 5 (+2 each level Up)\nJcoin Tip: 1", g.Text("NewCustomerPopup.DetailTxt"));
    }

    /// <summary>
    /// Deactivates and then reactivates the object, and lets half a second pass before the caller
    /// checks it.
    /// </summary>
    static void Reenable(Game g, string name)
    {
        g.Obj(name).SetActive(false);
        g.Obj(name).SetActive(true);
        g.Wait(0.5f);
    }

    /// <summary>
    /// The red badge is hidden on a fresh save and shows a count of 19 after two value bumps.
    /// Saving all 20 values as 0 hides it again.
    /// </summary>
    [Fact]
    public void CustomerBadge_CountsReadyCustomers_AndHidesAtZero()
    {
        using var g = new Game();
        Assert.False(g.Active("CustomerBadge.Red"));
        g.Do("call CustomerList UpValueTest");
        g.Do("call CustomerList UpValueTest");
        Reenable(g, "CustomerBadge");
        Assert.True(g.Active("CustomerBadge.Red"));
        Assert.Equal("19", g.Text("CustomerBadge.NotiTxt"));

        ES2.Save<int>(Enumerable.Repeat(0, 20).ToList(), Keysave.KeyCustomerValue);
        Reenable(g, "CustomerBadge");
        Assert.False(g.Active("CustomerBadge.Red"));
    }

    /// <summary>
    /// Three clicks go through Guide 1, which saves tutorial step 1 and opens the level popup.
    /// Guide 2 waits until level play 2 is saved; it moves the camera to floor 1 and saves step 2.
    /// Guide 3 opens once the first juice is made, 3 clicks and about 5 s after a restart with 3
    /// fruit, and saves step 3.
    /// </summary>
    [Fact]
    public void Tutorial_FirstGuideStartsTheLevel_SecondWaitsForLevelTwo_ThirdOpensOnTheFirstJuice()
    {
        using var g = new Game();
        Assert.True(g.Active("Guide 1.Page 1"));
        Assert.True(g.Active("Tutorial.bgall"));
        g.Do("click Tutorial.BtnAll");
        g.Do("click Tutorial.BtnAll");
        Assert.True(g.Active("Guide 1.Page 3"));
        g.Do("click Tutorial.BtnAll");
        Assert.False(g.Active("Guide 1"));
        Assert.False(g.Active("Tutorial.bgall"));
        Assert.Equal(1, g.Int(Keysave.TutorialStep));
        Assert.True(g.Active("Level Popup"));

        g.Start("Splash");
        Assert.False(g.Active("Guide 2"));
        Assert.False(g.Active("Tutorial.bgall") || g.Active("Tutorial.BtnAll"));
        g.Start("Splash", () => ES2.Save<int>(2, Keysave.KeyLevelPlay));
        Assert.True(g.Active("Guide 2.Page 1"));
        g.Do("click Tutorial.BtnAll");
        Assert.Equal(1, MoveCamera._instance.CurrentFloor);
        g.Do("click Tutorial.BtnAll");
        Assert.Equal(2, g.Int(Keysave.TutorialStep));

        g.Start("Splash", () => Game.SetIn(Keysave.KeyListFruit, 0, 3));
        Assert.False(g.Active("Guide 3"));
        for (int i = 0; i < 3; i++) g.Do("click Machine 1.StartButton");
        g.Wait(5.2f);
        Assert.True(g.Active("Guide 3"));
        Assert.Equal(3, g.Int(Keysave.TutorialStep));
        g.Do("click Tutorial.BtnAll");
        Assert.True(g.Active("Guide 3.Page 1"));
    }

    /// <summary>
    /// Index 1 picks the "Cash 2" image, and 25 shows as "+25" with a sound and a tween. The click
    /// places the element at (192, 384) on the canvas, and Despawn deactivates the popup.
    /// </summary>
    [Fact]
    public void CashPopup_ShowsTheAmount_SitsOverItsCube_AndReturnsToThePool()
    {
        using var g = new Game();
        g.Do("call CashPopup CallTextOverLay 1 25");
        Assert.Equal("+25", g.Text("CashPopup.TextUi"));
        Assert.Equal("Cash 2", g.Get<Image>("CashPopup.CashImages").sprite.name);
        Assert.True(g.Logged("sound: Managers.cashPop"));
        Assert.True(g.Get<DOTweenAnimation>("CashPopup").isPlaying);
        g.Do("call CashPopup BtnClick");
        Assert.Equal(new Vector2(192, 384), (Vector2)g.Obj("CashPopup.element").transform.localPosition);
        g.Do("call CashPopup Despawn");
        Assert.False(g.Active("CashPopup"));
    }

    /// <summary>
    /// The stub camera maps 1920 px of height onto 2 x 5 units, which is 192 px per unit. After the
    /// swipe the camera is 7 units lower, so the label rises by 7 x 192 = 1344 px, from 576 to
    /// 1920, at its next half-second update.
    /// </summary>
    [Fact]
    public void PinnedLabel_FollowsItsObjectEveryHalfSecond()
    {
        using var g = new Game();
        g.Wait(0.1f);
        Assert.Equal(new Vector2(-192, 576), (Vector2)g.Obj("PinnedLabel.element").transform.localPosition);
        g.Do("swipe up");
        g.Wait(1.5f);
        Assert.Equal(new Vector2(-192, 1920), (Vector2)g.Obj("PinnedLabel.element").transform.localPosition);
    }

    /// <summary>
    /// Reactivating starts with the animator off, and it is on within 2 s. Each Flip negates the y
    /// scale, here 1 and then -1, which the show command prints as "scale (1, -1, 1)".
    /// </summary>
    [Fact]
    public void Robots_AnimatorStartsWithinTwoSeconds_AndFlipToggles()
    {
        using var g = new Game();
        g.Obj("Robot").SetActive(false);
        g.Obj("Robot").SetActive(true);
        Assert.False(g.Get<Animator>("Robot").enabled);
        g.Wait(2f);
        Assert.True(g.Get<Animator>("Robot").enabled);
        g.Do("call Robot Flip");
        Assert.Equal(1f, g.Obj("Robot").transform.localScale.y);
        g.Do("call Robot Flip");
        Assert.Equal(-1f, g.Obj("Robot").transform.localScale.y);
        Assert.Contains("scale (1, -1, 1)", g.Do("show Robot"));
    }

    /// <summary>
    /// The colours are checked as Color32, so each channel is float times 255, rounded, for example
    /// 1 gives 255.
    /// </summary>
    [Fact]
    public void TextBubble_SetsItsColour()
    {
        using var g = new Game();
        g.Do("call TextBubble SetRed");
        Assert.Equal("RGBA(238, 54, 54, 255)", ((Color32)g.Get<SpriteRenderer>("TextBubble._text").color).ToString());
        g.Do("call TextBubble SetBlue");
        Assert.Equal("RGBA(12, 117, 238, 255)", ((Color32)g.Get<SpriteRenderer>("TextBubble._text").color).ToString());
    }

    /// <summary>
    /// Opening the box shows "+" followed by the coins plus boosters granted, starts its particles
    /// and leaves the button not interactable. A later BtnClick 0 does not change the text or the
    /// totals.
    /// </summary>
    [Fact]
    public void RewardBox_OpensOnceAndGrantsItsPrize()
    {
        using var g = new Game();
        int Total() => g.Coins + g.Boosters;
        g.Do("click Box 1.BoxReward");
        string shown = g.Text("Box 1.TextItem");
        Assert.Equal("+" + Total(), shown);
        Assert.StartsWith("Reward ", g.Get<Image>("Box 1.ItemImages").sprite.name);
        Assert.True(g.Get<ParticleSystem>("Box 1.BoxParticle").isPlaying);
        Assert.Equal("Box 1.BoxReward is not interactable", g.Do("click Box 1.BoxReward"));
        g.Do("call RewardBoxes BtnClick 0");
        Assert.Equal("+" + Total(), shown);
    }

    /// <summary>
    /// Only the reached row can be claimed. It pays 50 coins once and then shows its check mark.
    /// Further ClickReward calls on row 0 or on the unreached row 1 pay nothing, and the claim
    /// stays after a restart.
    /// </summary>
    [Fact]
    public void Achievements_PayAReachedRowOnce_AndKeepItClaimed()
    {
        using var g = new Game();
        Assert.Equal("Lv 1", g.Text("Achievement 1.LvTxt"));
        Assert.True(g.Active("Achievement 1.RewardBtn"));
        Assert.False(g.Active("Achievement 2.RewardBtn"));
        g.Do("click Achievement 1.RewardBtn");
        Assert.Equal(50, g.Coins);
        Assert.True(g.Active("Achievement 1.CheckItem"));
        Assert.False(g.Active("Achievement 1.RewardBtn"));
        g.Do("call Achievements ClickReward 0");
        g.Do("call Achievements ClickReward 1");
        Assert.Equal(50, g.Coins);
        g.Start("Splash");
        Assert.True(g.Active("Achievement 1.CheckItem"));
        Assert.False(g.Active("Achievement 1.RewardBtn"));
    }
}
