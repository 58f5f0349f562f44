/*
 * Drives the shop scene through scripted input and checks the stored counts and panels it leaves
 * behind. It covers tab switching and coin-list scrolling, coin purchases of items and heroes, the
 * hero trial, the spend-gift rewards and store packs. Each test first writes the coin total, and
 * sometimes owned heroes or the amount spent, to PlayerPrefs, then opens the shop. Results are
 * read back through Game.Pref, Game.Obj and Game.Get.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Writes the coin total and the amount spent before the menu's shop click, then runs two
    /// frames, so a test starts inside the shop with known balances.
    /// </summary>
    static Game Shop(int coins, float spent = 0)
    {
        Game g = new Game();
        PlayerPrefs.SetInt("TotalCoin", coins);
        PlayerPrefs.SetFloat("totalInApp", spent);
        g.Do("click ShopClick", "frames 2");
        return g;
    }

    [Fact]
    public void TabsSwitchAndTheCoinArrowsScrollWhileHeldAndHideAtTheEnds()
    {
        using Game g = Shop(100);
        g.Do("click btnHero");
        Assert.True(Game.Obj("PanelHero").activeSelf && !Game.Obj("PanelCoin").activeSelf);
        g.Do("click btnItem");
        Assert.True(Game.Obj("PanelItem").activeSelf && !Game.Obj("PanelHero").activeSelf);
        g.Do("click btnCoin");
        // On the coin tab the list starts at its left end, so the left arrow is hidden.
        Assert.False(Game.Obj("btnLeft").activeSelf);
        // Holding the right arrow for 40 frames reaches the right end (position 1 or more), where
        // the right arrow hides in turn.
        g.Do("press btnRight", "frames 40");
        Assert.True(Game.Get<ScrollRect>("ScrollCoin").horizontalNormalizedPosition >= 1);
        Assert.False(Game.Obj("btnRight").activeSelf);
        // Five held frames on the left arrow move the list back only to between 0.8 and 0.9,
        // showing it scrolls while held rather than jumping; away from both ends both arrows show.
        g.Do("release btnRight", "press btnLeft", "frames 5", "release btnLeft", "frames 5");
        float held = Game.Get<ScrollRect>("ScrollCoin").horizontalNormalizedPosition;
        Assert.InRange(held, 0.8f, 0.9f);
        Assert.True(Game.Obj("btnLeft").activeSelf && Game.Obj("btnRight").activeSelf);
    }

    [Fact]
    public void ItemsAreBoughtForCoinsAndTooFewOpensTheNotEnoughPanel()
    {
        using Game g = Shop(2000);
        g.Do("click btnItem", "click BuyMagnet");
        // The magnet costs 900: 2000 coins drop to 1100 and the magnet count reads 4.
        Assert.Equal(new[] { 4, 1100 }, new[] { Game.Pref("MagnetNum"), Game.Pref("TotalCoin") });
        Assert.True(Game.Obj("PanelConfirm").activeSelf);
        g.Do("click OKConfirm", "click BuyPacket");
        // The packet takes 840 coins (1100 to 260) and leaves magnets at 5, with armor and health
        // at 2.
        Assert.Equal(new[] { 5, 2, 2, 260 }, new[] { Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum"), Game.Pref("TotalCoin") });
        // With 260 coins the armor purchase is refused: its count stays 2 and the not-enough panel
        // opens instead.
        g.Do("click BuyArmor");
        Assert.Equal(2, Game.Pref("ArmorNum"));
        Assert.True(Game.Obj("PanelNotEnough").activeSelf);
        g.Clear();
        // The not-enough panel's button leads to the shop scene, number 4, and BackClick then
        // returns to scene 1.
        g.Do("click GoBuyMoreCoin", "frames 1");
        Assert.Contains("scene 4: Shop", g.Out);
        g.Do("click BackClick");
        Assert.Equal(1, g.Scene);
    }

    [Fact]
    public void HeroesAreBoughtUsedOneAtATimeAndShownAgainAtTheNextVisit()
    {
        using Game g = new Game();
        PlayerPrefs.SetInt("TotalCoin", 3500);
        // Hero2 starts owned, so Batman can be activated later without buying.
        PlayerPrefs.SetInt("Hero2", 1);
        g.Do("click ShopClick", "frames 1", "click btnHero", "click btnBuyDemon", "click btnBuySpider");
        // Demon costs 1000 (3500 to 2500) and sets Hero1; the remaining 2500 coins do not cover
        // Spider, so Hero3 stays 0.
        Assert.Equal(new[] { 1, 0, 2500 }, new[] { Game.Pref("Hero1"), Game.Pref("Hero3"), Game.Pref("TotalCoin") });
        Assert.True(Game.Obj("PanelNotEnough").activeSelf);
        // Activating Batman after Demon sets HeroType to 2 and restores Demon's activate button,
        // so only one hero is active at once.
        g.Do("click btnActiveDemon", "click btnActiveBatman");
        Assert.Equal(2, Game.Pref("HeroType"));
        Assert.True(Game.Obj("btnActiveDemon").activeSelf && !Game.Obj("imgActiveDemon").activeSelf);
        // Reloading scene 4 rebuilds the buttons from stored state: Batman shows as active and
        // Demon has no buy button; unactivating resets HeroType to 0.
        g.Do("load 4", "click btnHero");
        Assert.True(Game.Obj("btnUnActiveBatman").activeSelf && !Game.Obj("btnBuyDemon").activeSelf);
        g.Do("click btnUnActiveBatman");
        Assert.Equal(0, Game.Pref("HeroType"));
    }

    [Fact]
    public void HeroTrialPlaysWorldOneLevelOneWithThatHeroUntilTheLevelEnds()
    {
        using Game g = Shop(100);
        // Trying Demon opens scene 6 with trial, hero type and game mode all set to 1, showing the
        // Demon object with Skin hidden.
        g.Do("click btnHero", "click btnTryDemon", "frames 3");
        Assert.Equal(6, g.Scene);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Game.Pref("TrialHero"), Game.Pref("HeroType"), Game.Pref("GameMode") });
        Assert.True(Game.Obj("Demon").activeSelf && !Game.Obj("Skin").activeSelf);
        // Body2 entering Finish and 200 frames lead to the lose panel, after which the trial flag
        // and hero type are both back to 0.
        g.Do("click BtnCloseClick", "enter Body2 Finish", "frames 200");
        Assert.True(Game.Obj("PanelLose").activeSelf);
        Assert.Equal(new[] { 0, 0 }, new[] { Game.Pref("TrialHero"), Game.Pref("HeroType") });
    }

    [Fact]
    public void SpendGiftsOpenByTotalSpentAndEachPaysItsPrize()
    {
        using Game g = Shop(0, 25);
        // A spend of 25 fills the progress line completely, so all five gifts can be opened.
        Assert.Equal("Spend: 25$", Game.Get<Text>("txtSpend").text);
        Assert.Equal(1, Game.Get<Image>("Line").fillAmount);
        for (int n = 1; n <= 5; n++)
        {
            g.Do("click gift" + n);
            // Each gift plays the open animation; after 100 frames its collected mark shows and
            // its light hides.
            Assert.Equal("open", Game.Get<SkeletonAnimation>("GiftSpine").state.current);
            g.Do("frames 100");
            Assert.True(Game.Obj("Collected" + n).activeSelf && !Game.Obj("Light" + n).activeSelf);
        }
        // Together the five gifts pay 50 coins, these item counts and Hero2, and the gift
        // animation is hidden once done.
        Assert.Equal(new[] { 50, 6, 11, 16, 1 }, new[] { Game.Pref("TotalCoin"), Game.Pref("HealthNum"), Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("Hero2") });
        Assert.False(Game.Obj("GiftSpine").activeSelf);
    }

    [Fact]
    public void TheLastGiftGivesTheHeroesInTurnThenTheBigBundle()
    {
        using Game g = Shop(0, 25);
        // Repeated openings of gift 5 grant Hero2, Hero1 and Hero3 in that order, one per opening.
        foreach (string hero in new[] { "Hero2", "Hero1", "Hero3" })
        {
            g.Do("click gift5", "frames 100");
            Assert.Equal(1, Game.Pref(hero));
        }
        // With all three heroes owned, the fourth opening pays the bundle its text names, leaving
        // each item count at 6.
        g.Do("click gift5", "frames 100");
        Assert.Equal(new[] { 1000, 6, 6, 6 }, new[] { Game.Pref("TotalCoin"), Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum") });
        Assert.Equal("1000 Coins + 5 Magnets + 5 Bloods + 5 Armors", Game.Get<Text>("txtAmount").text);
    }

    [Fact]
    public void StorePacksAreAnsweredUnpaidAndOnlyAPurchaseThatGoesThroughPays()
    {
        using Game g = Shop(100);
        // With nothing spent the gift line is empty.
        Assert.Equal(0, Game.Get<Image>("Line").fillAmount);
        Assert.All(new[] { "id200coin", "id300coin", "id500coin", "id1000coin", "id5000coin", "idbatman" }, id => Assert.NotNull(UnityPurchasing.products.WithID(id)));
        // These clicks only reach the store: the coin pack is sent, the Batman pack is declined,
        // and no count changes.
        g.Do("click btnBuy200Coin", "frames 1", "click btnHero", "click btnBuyBatman", "frames 1", "click ShopManager BuyBatMan", "click ShopManager ClickCollect5");
        Assert.Contains("store: purchase of id200coin sent", g.Out);
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'idbatman', PurchaseFailureReason: PaymentDeclined", g.Out);
        Assert.Equal(new[] { 100, 0, 0 }, new[] { Game.Pref("TotalCoin"), Game.Pref("ReMoveAds"), Game.Pref("Hero2") });
        IAPManager iap = Game.Get<IAPManager>("ShopManager");
        // Only ProcessPurchase pays: the coin pack adds 200 (100 to 300), the Batman pack sets
        // ReMoveAds and Hero2, and the amount spent reaches 3.98, compared to three decimals.
        iap.ProcessPurchase(new PurchaseEventArgs(UnityPurchasing.products.WithID("id200coin")));
        iap.ProcessPurchase(new PurchaseEventArgs(UnityPurchasing.products.WithID("idbatman")));
        Assert.Equal(new[] { 300, 1, 1 }, new[] { Game.Pref("TotalCoin"), Game.Pref("ReMoveAds"), Game.Pref("Hero2") });
        Assert.Equal(3.98f, PlayerPrefs.GetFloat("totalInApp"), 3);
        Assert.True(Game.Obj("PanelConfirm").activeSelf);
        // Restoring purchases is reported as unsupported on this platform.
        g.Do("click btnCoin", "click RestorePurchases");
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", g.Out);
    }
}
