/*
 * Checks two match-3 behaviours in the Play scene: timed buffs to the first two cookie weights,
 * which fall back to the level file's values when they expire, and the in-game farmer, which adds
 * fruit but grants no booster.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 37 and 38: the match-3 level's parts in "Play".</summary>
public class Match3Tests
{
    [Fact]
    public void WeightBuffs_RaiseTheFirstTwoWeights_ThenTheLevelFileComesBack()
    {
        using var g = new Game("Play");
        // StartBuff 1 lifts the first two weights to 100 for one second; BeginBuff 0.5 lifts them
        // to 50 for half a second.
        g.Do("call WeightUp StartBuff 1");
        Assert.Equal(new List<int> { 100, 100, 20, 20 }, LevelLoader.instance.cookieWeight);
        g.Wait(1.02f);
        Assert.Equal(new List<int> { 20, 20, 20, 20 }, LevelLoader.instance.cookieWeight);
        g.Do("call WeightUp BeginBuff 0.5");
        Assert.Equal(new List<int> { 50, 50, 20, 20 }, LevelLoader.instance.cookieWeight);
        g.Do("call WeightUp Checkweight");
        Assert.True(g.Logged("WeightEnd: 50"));
        g.Wait(0.52f);
        Assert.Equal(new List<int> { 20, 20, 20, 20 }, LevelLoader.instance.cookieWeight);
    }

    [Fact]
    public void InGameFarmer_GivesNoBooster_ButAddsJuice()
    {
        using var g = new Game();
        // With KeyFarmer saved as 1, loading Play still leaves the booster count at 0 and
        // KeyPopUpBooster true, unlike the map.
        g.Start("Splash", () => ES2.Save<int>(1, Keysave.KeyFarmer));
        g.Do("load Play");
        g.Wait(1.5f);
        Assert.Equal(0, g.Boosters);
        Assert.True(ES2.Load<bool>(Keysave.KeyPopUpBooster));
        g.Do("call Farmer AddListFruit 3");
        Assert.Equal(3, g.List(Keysave.KeyListFruit)[0]);
        Assert.True(g.Active("Farmer.TitleFarmer"));
    }
}
