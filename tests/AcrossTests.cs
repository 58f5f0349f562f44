/*
 * Drives whole-game scenarios that cross several managers: rewarded videos from either ad network
 * and what happens when one is refused, the interstitial's load, show and reload cycle, and the
 * sound pool, mute and music. Each test builds its own Game, sends host commands and checks the
 * printed log, PlayerPrefs and singleton state.
 */
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AcrossTests
{
    [Fact]
    public void VideosGrantFromEitherNetworkAndASkippedOneRefusesTheRevival()
    {
        using Game g = new Game();
        g.Do("ads admob");
        g.Play(6);
        g.Do("enter Body2 bound1", "frames 1", "click WatchRevival", "frames 5");
        Assert.Contains("AdMob: showing RewardBasedVideoAd", g.Out);
        Assert.Equal(80, GamePlayControl.instance.health);
        Assert.False(GamePlayControl.instance.PanelRevival.activeSelf);
        // A skipped or failed video must not revive: the run ends at once, and the lose panel is
        // up 70 frames later.
        foreach (string answer in new[] { "skipped", "failed" })
        {
            g.Do("ads " + answer, "load 6", "enter Body2 bound1", "frames 1", "click WatchRevival", "frames 5");
            Assert.False(GamePlayControl.instance.PanelRevival.activeSelf);
            Assert.True(GamePlayControl.instance.end);
            g.Do("frames 70");
            Assert.True(Game.Obj("PanelLose").activeSelf);
        }
        Advertisement.ready = false;
        // The free spin starts, writing SpinStartTime, only after a finished video; a skipped one
        // leaves the key empty.
        g.Do("ads skipped", "load 5", "click btnFreeSpin", "frames 5");
        Assert.Equal("", PlayerPrefs.GetString("SpinStartTime"));
        g.Do("ads finished", "click btnFreeSpin", "frames 5");
        Assert.NotEqual("", PlayerPrefs.GetString("SpinStartTime"));
        g.Do("ads admob", "load 0", "frames 200", "click ShopClick", "click btnHero", "click btnTryDemon", "frames 3");
        // An AdMob video for the demon trial sets HeroType to 1 while HeroTypeNow stays 0.
        Assert.Equal(new[] { 1, 0 }, new[] { Game.Pref("HeroType"), Game.Pref("HeroTypeNow") });
    }

    [Fact]
    public void AnInterstitialShowsWhenLoadedElseLoadsAndReloadsAfterClosing()
    {
        using Game g = new Game();
        g.Do("ads none");
        AdsManager.instance.RequestInterstitial();
        g.Do("frames 1");
        AdsManager.instance.ShowInterstitial();
        g.Do("frames 1");
        // With no ad available, the first show reports not ready and the load fails with No fill;
        // after ads finish, the next show loads one.
        Assert.Contains("Interstitial is not ready yet", g.Out);
        Assert.Contains("HandleInterstitialFailedToLoad event received with message: No fill", g.Out);
        g.Do("ads finished");
        AdsManager.instance.ShowInterstitial();
        g.Do("frames 1");
        Assert.True(AdsManager.instance.IsFullBannerReady());
        g.Clear();
        AdsManager.instance.ShowInterstitial();
        g.Do("frames 3");
        // A shown interstitial opens, closes and then loads again, so the manager is ready for the
        // next show.
        Assert.Matches("showing InterstitialAd[^$]*HandleInterstitialOpened[^$]*HandleInterstitialClosed[^$]*HandleInterstitialLoaded", g.Out);
        Assert.True(AdsManager.instance.IsFullBannerReady());
    }

    [Fact]
    public void SoundsPlayFromAPoolSilentWhenMutedAndMusicFollowsTheWorld()
    {
        using Game g = new Game();
        g.Clear();
        for (int n = 0; n < 12; n++)
        {
            SoundManager.instance.PlayClick();
        }
        // Only nine of twelve clicks in one frame are heard; 30 frames let them finish before the
        // mute check.
        Assert.Equal(9, Regex.Matches(g.Out, "sound: click").Count);
        g.Do("frames 30");
        g.Clear();
        SoundManager.instance.mute = true;
        SoundManager.instance.PlayClick();
        SoundManager.instance.PlayManHurt();
        Assert.Equal("", g.Out);
        SoundManager.instance.mute = false;
        // Levels 37 and 70 each switch to their own music clip.
        foreach (var (level, clip) in new[] { (37, "clip4"), (70, "clip6") })
        {
            g.Play(level);
            Assert.Equal(clip, BGMusic.instance.audioSrc.clip.name);
        }
        g.Do("frames 120");
        Assert.True(BGMusic.instance.audioSrc.isPlaying);
        GamePlayControl.instance.ShowPanelEndGame(false);
        Assert.False(BGMusic.instance.audioSrc.isPlaying);
    }
}
