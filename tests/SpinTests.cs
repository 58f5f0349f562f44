/*
 * Opens the spin panel with a set coin total and checks paid and free spins, the prize each wheel
 * value pays, the counters and the exit buttons. Paid sums the coin total and the three item
 * counts, so a test can see that a prize arrived without knowing which slot was drawn. Tests run
 * 500 frames after a spin before reading the result.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpinTests
{
    static Game Spin(int coins)
    {
        Game g = new Game();
        PlayerPrefs.SetInt("TotalCoin", coins);
        g.Do("click ShowSpin", "frames 1");
        return g;
    }

    static int Paid()
    {
        return Game.Pref("TotalCoin") + Game.Pref("MagnetNum") + Game.Pref("ArmorNum") + Game.Pref("HealthNum");
    }

    [Fact]
    public void APaidSpinTakes200TurnsToTheDrawnSlotAndPaysItsPrize()
    {
        using Game g = Spin(500);
        int before = Paid();
        g.Do("click Spin");
        // The 200-coin cost is taken at the click, before the wheel turns.
        Assert.Equal(300, Game.Pref("TotalCoin"));
        g.Do("frames 500");
        SpinWheel wheel = Game.Get<SpinWheel>("SpinWheel");
        // The wheel has ten 36-degree slots; the stopped angle must lie within 20 degrees below
        // itemNumber times 36, e.g. slot 3 allows z from 88 to 108.
        Assert.InRange((wheel.itemNumber * 36 - wheel.transform.eulerAngles.z + 360) % 360, 0, 20);
        // Slot 8 pays nothing; any other slot opens the effect panel and lifts Paid above its
        // after-cost value.
        Assert.True(wheel.itemNumber == 8 || (Game.Obj("PanelEffect").activeSelf && Paid() > before - 200));
        // 199 is one short of the cost, so the spin is refused and no panel opens; exactly 200 is
        // accepted, here by the space key.
        PlayerPrefs.SetInt("TotalCoin", 199);
        g.Do("click BackToSpin", "click Spin", "frames 500");
        Assert.Equal(199, Game.Pref("TotalCoin"));
        Assert.False(Game.Obj("PanelEffect").activeSelf);
        PlayerPrefs.SetInt("TotalCoin", 200);
        g.Do("key SPACE down", "frames 1");
        Assert.Equal(0, Game.Pref("TotalCoin"));
    }

    [Fact]
    public void EachPrizeValuePaysItsRewardAndEightPaysNothing()
    {
        using Game g = Spin(0);
        SpinWheel wheel = Game.Get<SpinWheel>("SpinWheel");
        // Rows are indexed by prize value and list gains as coins, magnets, armor, health; row 0
        // is unused.
        int[][] pays = { null, new[] { 0, 0, 10, 0 }, new[] { 0, 1, 0, 0 }, new[] { 60, 0, 0, 0 }, new[] { 0, 0, 1, 0 }, new[] { 0, 0, 0, 1 },
            new[] { 500, 0, 0, 0 }, new[] { 0, 0, 0, 2 }, new[] { 0, 0, 0, 0 }, new[] { 0, 0, 2, 0 }, new[] { 3000, 0, 0, 0 } };
        for (int value = 1; value <= 10; value++)
        {
            // Filling all 11 entries with one value makes the drawn slot irrelevant.
            wheel.prize = Enumerable.Repeat(value, 11).ToList();
            // Starting from exactly 200 leaves 0 after the cost, so the final coin total is the
            // coin prize itself, e.g. 500 for value 6.
            PlayerPrefs.SetInt("TotalCoin", 200);
            int[] before = { 0, Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum") };
            g.Do("click BackToSpin", "click Spin", "frames 500");
            int[] gained = { Game.Pref("TotalCoin"), Game.Pref("MagnetNum") - before[1], Game.Pref("ArmorNum") - before[2], Game.Pref("HealthNum") - before[3] };
            Assert.Equal(pays[value], gained);
            Assert.Equal(value != 8, Game.Obj("PanelEffect").activeSelf);
        }
    }

    [Fact]
    public void AFreeSpinFollowsAVideoAndTheButtonWaitsFiveMinutes()
    {
        using Game g = Spin(100);
        // A free spin shows a rewarded video and costs no coins; the button then disables and the
        // countdown reads between 04:00 and 05:00.
        g.Do("click btnFreeSpin", "frames 2");
        Assert.Contains("Unity Ads: showing rewardedVideo", g.Out);
        Assert.Equal(100, Game.Pref("TotalCoin"));
        Assert.False(Game.Get<Button>("btnFreeSpin").enabled);
        Assert.Matches("^0(4:[0-5][0-9]|5:00)$", Game.Get<Text>("txtTime").text);
        g.Do("frames 500");
        Assert.True(Game.Obj("PanelEffect").activeSelf || Game.Get<SpinWheel>("SpinWheel").itemNumber == 8);
        g.Clear();
        g.Do("click btnFreeSpin");
        Assert.Contains("btnFreeSpin does not answer", g.Out);
        // Moving the stored start time 301 seconds back, past the five-minute wait, re-enables the
        // button on the next frame with the timer at 00:00.
        PlayerPrefs.SetString("SpinStartTime", DateTime.Now.AddSeconds(-301).ToString());
        g.Do("frames 1");
        Assert.True(Game.Get<Button>("btnFreeSpin").enabled);
        Assert.Equal("00:00", Game.Get<Text>("txtTime").text);
    }

    [Fact]
    public void CountersShowCoinsAndItemsAndTheButtonsLeave()
    {
        using Game g = Spin(321);
        Assert.Equal(new[] { "321", "x1", "x1", "x1" }, new[] { "txtTotalCoin", "txtTotalMagnet", "txtTotalArmor", "txtTotalHealth" }.Select(t => Game.Get<Text>(t).text));
        // Back returns to scene 1, and GoShop from the spin panel opens scene 4.
        g.Do("click Back");
        Assert.Equal(1, g.Scene);
        g.Do("click ShowSpin", "click GoShop");
        Assert.Equal(4, g.Scene);
    }
}
