/*
 * Checks the game rules that the map and factory jobs depend on, mostly through table-driven
 * cases: upgrade prices by level band, juices earned offline, two-fruit machines, customer
 * upgrades, spin payouts, farmer juice kinds, offer tiers, rate prompt steps and camera floors.
 * Most tests set up a save in a prepare action, restart Splash, and then read saved keys or UI
 * text. Tests that depend on random draws set a fixed seed, or repeat the draw and check the set
 * of results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SIS;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Level 2 costs 584, level 11 costs 6740 and level 22 costs 66400, one case for each band.
    /// </summary>
    [Theory]
    [InlineData(2, 584)]
    [InlineData(11, 6740)]
    [InlineData(22, 66400)]
    public void UpgradePrice_StepsByLevelBand(int level, int price)
    {
        using var g = new Game();
        JuiceMachine machine = g.Get<JuiceMachine>("Machine 1");
        machine.LvOfMachine = level;
        Assert.Equal(price, machine.CheckLvPrice());
    }

    [Theory]
    [InlineData(14, 20, 5)]
    [InlineData(13, 20, 5)]
    [InlineData(2, 5, 1)]
    [InlineData(30, 7, 2)]
    [InlineData(30, 8.5, 2)]
    [InlineData(30, 2, 0)]
    public void OfflineJuices_RoundUpForAFinishedBatch_DownForAnUnfinishedOne(float left, double away, int juices)
    {
        using var g = new Game();
        g.Start("Splash", FactoryTests.Away(left, away));
        // Each juice is worth 7 in saved cash, so the expected juice count is multiplied by 7; for
        // example, 30 left and 2 away earn no juice.
        Assert.Equal(7 * juices, g.Int(Keysave.KeyAvariableCash));
    }

    [Theory]
    [InlineData(44, "8", "2")]
    [InlineData(46, "8", "4")]
    [InlineData(42, "7", "6")]
    public void OfflineTime_SplitsIntoJuicesAndTheCurrentJuicesTime(float left, string number, string time)
    {
        using var g = new Game();
        // The three cases fit a six-second juice: 44 is 7 whole juices plus 2 seconds, shown as 8
        // with 2 left, while 42 divides evenly and shows 7 with a full 6.
        g.Do("set MachineTimer MachineTimer.ResumeTime " + left);
        g.Do("call MachineTimer TimeLeftResume");
        Assert.Equal(number, g.Text("MachineTimer.TxtNumber"));
        Assert.Equal(time, g.Text("MachineTimer.TxtTime"));
    }

    [Fact]
    public void TwoFruitMachine_FillsTheFirstFruitFirst_AndNeedsStockOfIt()
    {
        using var g = new Game();
        // Opens machine 2 and stocks only its second fruit, so the first click cannot start: the
        // counter shows x2 and no fruit is used.
        g.Start("Splash", () => { Game.SetIn(Keysave.KeyMachineLv, 1, 1); Game.SetIn(Keysave.KeyListFruit, 2, 5); });
        g.Do("click Machine 2.StartButton");
        Assert.Equal("x2", g.Text("Machine 2.FruitTxt 2"));
        Assert.Equal(5, g.List(Keysave.KeyListFruit)[2]);
        Assert.Equal(0, g.List(Keysave.KeyAddedFruit)[1]);

        Game.SetIn(Keysave.KeyListFruit, 1, 5);
        // FruitShopControl keeps its own stock list, so it is reloaded after the save is edited.
        FruitShopControl._instance.FruitRscNum = g.List(Keysave.KeyListFruit);
        g.Do("click Machine 2.StartButton");
        g.Do("click Machine 2.StartButton");
        // Two clicks fill the first fruit before the second; the first fruit counter reaches x0
        // and its check mark shows.
        Assert.Equal("x0", g.Text("Machine 2.FruitTxt 1"));
        Assert.Equal("x2", g.Text("Machine 2.FruitTxt 2"));
        Assert.True(g.Active("Machine 2.Checked 1"));
        g.Do("click Machine 2.StartButton");
        g.Do("click Machine 2.StartButton");
        // Two more clicks fill the second fruit, leaving 3 of each of the two fruits and saving 45
        // as the machine's last time.
        Assert.Equal(new[] { 3, 3 }, g.List(Keysave.KeyListFruit).Skip(1).Take(2));
        Assert.Equal(45f, ES2.LoadList<float>(Keysave.KeyLastMachineTime)[1]);
    }

    [Fact]
    public void CustomerLevelUp_NeedAndPriceByKind_ValueCarriesOver_LevelThirtyIsTheCap()
    {
        using var g = new Game();
        g.Start("Splash", () =>
        {
            ES2.Save<int>(new[] { 30, 1 }.Concat(Enumerable.Repeat(0, 18)).ToList(), Keysave.KeyCustomerLv);
            ES2.Save<int>(new[] { 99, 6 }.Concat(Enumerable.Repeat(0, 18)).ToList(), Keysave.KeyCustomerValue);
            DBManager.SetFunds("cashs", 100000);
        });
        // Row 2 has 6 of the 4 it needs, and the upgrade costs 240.
        Assert.Equal("6/4", g.Text("Customer Row 2.TxtValue"));
        Assert.Equal("240", g.Text("Customer Row 2.TxtBtnTxt"));
        g.Do("click Customer Row 2.BuyBtn");
        // The upgrade uses 4 and carries the remaining 2 over, while the need rises to 6.
        Assert.Equal("2/6", g.Text("Customer Row 2.TxtValue"));
        Assert.Equal(100000 - 240, DBManager.GetFunds("cashs"));
        // Row 1 is already at level 30, so the click changes neither the level nor the cash.
        g.Do("click Customer Row 1.BuyBtn");
        Assert.Equal(30, g.List(Keysave.KeyCustomerLv)[0]);
        Assert.Equal(100000 - 240, DBManager.GetFunds("cashs"));
    }

    [Fact]
    public void CoinSpin_EachBandPaysWhatItsSpriteShows()
    {
        using var g = new Game();
        g.Do("online on");
        g.Wait(0.6f);
        var paid = new HashSet<int>();
        for (int seed = 0; seed < 12; seed++)
        {
            // Each seed gives one spin; the payout is one less than the number on the sprite where
            // the candy stops.
            UnityEngine.Random.InitState(seed);
            int before = g.Coins;
            g.Do("click SpinButton");
            g.Wait(4f);
            int coins = g.Coins - before;
            Assert.Equal("Spin " + (coins + 1), g.Get<UnityEngine.UI.Image>("CoinSpin.Candy").sprite.name);
            paid.Add(coins);
        }
        // At least two different payouts across 12 seeds show that the band really varies.
        Assert.True(paid.Count >= 2);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(3, 2)]
    [InlineData(15, 6)]
    public void FarmerJuice_RarerJuicesOpenWithMoreMachines(int machines, int kinds)
    {
        using var g = new Game();
        g.Start("Splash", () =>
        {
            ES2.Save<int>(1, Keysave.KeyFarmer);
            ES2.Save<bool>(false, Keysave.KeyPopUpBooster);
            // Only the machine at index machines minus one is opened, so the highest open machine
            // picks how many juice kinds can be drawn.
            ES2.Save<int>(Enumerable.Range(0, 15).Select(i => i == machines - 1 ? 1 : 0).ToList(), Keysave.KeyMachineLv);
        });
        UnityEngine.Random.InitState(7);
        // 400 seeded draws all land somewhere, and the count of stocked kinds is 1, 2 or 6.
        for (int i = 0; i < 400; i++) g.Do("call Farmer AddListFruit 1");
        List<int> stock = g.List(Keysave.KeyListFruit);
        Assert.Equal(400, stock.Sum());
        Assert.Equal(kinds, stock.Count(n => n > 0));
    }

    [Fact]
    public void OfferTier_FollowsThePurchaseCount()
    {
        using var g = new Game();
        PopupIapControl offer = g.Get<PopupIapControl>("IapPopup");
        var tiers = new Dictionary<int, int[]> { [0] = new[] { 0 }, [1] = new[] { 1, 2 }, [3] = new[] { 2, 3 }, [5] = new[] { 3, 4 }, [9] = new[] { 3, 4 } };
        foreach (var pair in tiers)
        {
            ES2.Save<int>(pair.Key, Keysave.KeyPurchaseTime);
            // Forty draws collect every tier reachable for one purchase count, for example tiers 1
            // and 2 after one purchase.
            var drawn = Enumerable.Range(0, 40).Select(_ => offer.checkPurchaseTime()).Distinct().OrderBy(t => t);
            Assert.Equal(pair.Value, drawn);
        }
    }

    /// <summary>
    /// All the stars go on a single level, so the total is exactly the argument.
    /// </summary>
    static Action Stars(int total) => () =>
    {
        PlayerPrefs.SetInt("opened_level", 1);
        PlayerPrefs.SetInt("level_star_1", total);
    };

    /// <summary>
    /// 17 stars stay below the first step; 30, 70 and 181 stars save steps 1, 3 and 5.
    /// </summary>
    [Theory]
    [InlineData(17, false, 0)]
    [InlineData(30, true, 1)]
    [InlineData(70, true, 3)]
    [InlineData(181, true, 5)]
    public void RatePrompt_OpensAtEachStarStep(int stars, bool shown, int step)
    {
        using var g = new Game();
        g.Start("Splash", Stars(stars));
        Assert.Equal(shown, g.Active("RatePanel"));
        Assert.Equal(step, g.Int(Keysave.KeyRateStep));
    }

    [Fact]
    public void RatePrompt_ALaterStepSkipsTheEarlierOnes_AndTheLastStopsPrompts()
    {
        using var g = new Game();
        g.Start("Splash", Stars(40));
        // After the prompt for 40 stars, a lower total of 20 does not bring back the earlier step.
        g.Start("Splash", Stars(20));
        Assert.False(g.Active("RatePanel"));
        g.Start("Splash", Stars(200));
        Assert.True(g.Active("RatePanel"));
        // The prompt at 200 stars is the last one; a further run shows nothing.
        g.Start("Splash");
        Assert.False(g.Active("RatePanel"));
    }

    [Fact]
    public void CameraFloors_StepOneOrTwo_AndStopAtTheEnds()
    {
        using var g = new Game();
        var down = new List<int>();
        for (int i = 0; i < 10; i++) { g.Do("swipe up"); down.Add(MoveCamera._instance.CurrentFloor); }
        // The first swipe moves from floor 0 to 1, and each later swipe moves two floors until the
        // camera stops at 16; swiping down returns in steps of two to 0.
        Assert.Equal(new[] { 1, 3, 5, 7, 9, 11, 13, 15, 16, 16 }, down);
        var up = new List<int>();
        for (int i = 0; i < 10; i++) { g.Do("swipe down"); up.Add(MoveCamera._instance.CurrentFloor); }
        Assert.Equal(new[] { 14, 12, 10, 8, 6, 4, 2, 0, 0, 0 }, up);
    }
}
