/*
 * Checks the loading scene and main menu through the Game driver: the lasting managers and loading
 * bar, first-launch grants and saved progress, settings switches and interstitials, navigation
 * buttons, Continue, endless mode, and push and Firebase start-up. Tests read the menu's Text
 * components, PlayerPrefs, the active scene index and the printed log.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LoadingMakesTheLastingManagersAndLoadsTheMenuWithTheBar()
    {
        using Game g = new Game(false);
        // Booting without the host, scene 0 is loaded by hand and frames are stepped for up to 20
        // frames until scene 1 is active, sampling the bar each frame; some sample must lie
        // strictly between 0 and 1.
        SceneManager.LoadScene(0);
        Engine.Frame();
        Slider bar = Game.Get<Slider>("loadingBar");
        List<float> seen = new List<float>();
        for (int n = 0; n < 20 && g.Scene != 1; n++)
        {
            Engine.Frame();
            seen.Add(bar.value);
        }
        Engine.Frame();
        Assert.Equal(1, g.Scene);
        Assert.Contains(seen, v => v > 0 && v < 1);
        Assert.True(SoundManager.instance != null && BGMusic.instance != null && EffectManager.instance != null);
        Assert.True(AdsManager.instance != null && Manager.Instance != null && FBManagerEvent.Instance != null);
        // After loading, every manager singleton is in place and the menu shows the 100
        // first-launch coins.
        Assert.Equal("100", Game.Get<Text>("txtTotalCoin").text);
    }

    [Fact]
    public void FirstLaunchGrantsOnceAndTheMenuShowsTheLastLevelAndStars()
    {
        using Game g = new Game();
        Assert.Equal(new[] { 100, 1, 1, 1 }, new[] { Game.Pref("TotalCoin"), Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum") });
        // With no saved level, txtLV stays empty.
        Assert.Equal("", Game.Get<Text>("txtLV").text);
        PlayerPrefs.SetInt("TotalCoin", 5);
        PlayerPrefs.SetInt("LevelPlaying", 3);
        PlayerPrefs.SetInt("WorldPlaying", 2);
        PlayerPrefs.SetInt("StarW1L1", 2);
        PlayerPrefs.SetInt("StarW3L30", 1);
        g.Do("load 1");
        Assert.Equal("5", Game.Get<Text>("txtTotalCoin").text);
        Assert.Equal("Level 3 - World 2", Game.Get<Text>("txtLV").text);
        // Reloading the menu reads the saved coins and position and sums stars across worlds: 2 +
        // 1 = 3.
        Assert.Equal(3, Game.Pref("TotalStar"));
    }

    [Fact]
    public void SettingsAskForAnInterstitialAndTheSwitchesActAndAreRestored()
    {
        using Game g = new Game();
        g.Do("click ShowPanelSetting", "frames 2", "click CloseSetting", "frames 2");
        Assert.Contains("AdMob: showing InterstitialAd", g.Out);
        Assert.False(Game.Obj("PanelSetting").activeSelf);
        // With ReMoveAds at 1, closing settings shows no interstitial.
        PlayerPrefs.SetInt("ReMoveAds", 1);
        g.Clear();
        g.Do("click ShowPanelSetting", "frames 2", "click CloseSetting");
        Assert.DoesNotContain("showing", g.Out);
        g.Do("click ShowPanelSetting", "click SoundClick", "click MusicClick", "click ParticleClick");
        Assert.True(SoundManager.instance.mute);
        Assert.Equal(0, BGMusic.instance.audioSrc.volume);
        Assert.Equal(0, Game.Get<MainMenuControl>("MainMenuControl").Blood.startColor.a);
        // Reloading the menu checks that mute, music volume and particles stay as switched.
        g.Do("load 1");
        Assert.True(SoundManager.instance.mute && Game.Obj("SoundHide").activeSelf);
        Assert.Equal(0, BGMusic.instance.audioSrc.volume);
        Assert.Equal(0, Game.Get<MainMenuControl>("MainMenuControl").Blood.startColor.a);
        g.Do("click ShowPanelSetting", "click SoundClick");
        Assert.False(SoundManager.instance.mute);
    }

    [Fact]
    public void MenuButtonsReachTheirScreensAndPanels()
    {
        using Game g = new Game();
        foreach (var (button, scene) in new[] { ("LoadAdventure", 2), ("ShopClick", 4), ("ShowSpin", 5) })
        {
            g.Do("load 1", "click " + button);
            Assert.Equal(scene, g.Scene);
        }
        g.Do("load 1", "click btnExitClick");
        Assert.True(Game.Obj("PanelExit").activeSelf);
        g.Do("click NotExit");
        Assert.False(Game.Obj("PanelExit").activeSelf);
        g.Do("click ComingSoon", "click CloseComingSoon", "click RateStar", "click btnExitClick", "click ExitGame");
        Assert.False(Game.Obj("PanelComingSoon").activeSelf);
        // Rating opens the store page and confirming exit sets Application.quitting.
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.game", g.Out);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void ContinueLoadsTheLastLevelAtItsModeAndNothingWithoutOne()
    {
        using Game g = new Game();
        g.Do("click ContinueClick");
        // Without a saved level, Continue stays on the menu.
        Assert.Equal(1, g.Scene);
        PlayerPrefs.SetInt("LevelPlaying", 3);
        PlayerPrefs.SetInt("WorldPlaying", 2);
        PlayerPrefs.SetInt("GameModePlaying", 2);
        g.Do("click ContinueClick", "frames 1");
        // Level 3 of world 2 in mode 2 loads scene 39 and sets GameMode to 2.
        Assert.Equal(39, g.Scene);
        Assert.Equal(2, Game.Pref("GameMode"));
        Assert.Equal(3, Game.Pref("LevelPlaying"));
    }

    [Fact]
    public void EndlessLogsItsEventAndLoadsThroughThePreloadWithTheEndlessMusic()
    {
        using Game g = new Game();
        g.Do("click EndLessClick");
        Assert.Equal(69, g.Scene);
        Assert.Contains("analytics: play_endless", g.Out);
        Assert.Equal(new[] { 1, 1 }, new[] { Game.Pref("EndlessMode"), Game.Pref("GameMode") });
        g.Do("frames 6");
        // Endless passes through scene 69 to 68 within six frames, then plays clip5 with
        // ScoreEndless at 0.
        Assert.Equal(68, g.Scene);
        g.Do("click BtnCloseClick");
        Assert.Equal("clip5", BGMusic.instance.audioSrc.clip.name);
        Assert.Equal(0, Game.Pref("ScoreEndless"));
    }

    [Fact]
    public void PushIsRegisteredAndFirebaseLogsAnErrorOnlyWhenUnavailable()
    {
        using Game g = new Game();
        Assert.Contains("push notifications registered", g.Out);
        // The Firebase check finishes asynchronously, so the test sleeps before checking for no
        // error and later polls up to 50 times for the message.
        Thread.Sleep(200);
        Assert.DoesNotContain("Could not resolve", g.Out);
        Firebase.FirebaseApp.dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
        g.Do("load 1");
        for (int n = 0; n < 50 && !g.Out.Contains("Could not resolve"); n++)
        {
            Thread.Sleep(20);
        }
        Assert.Contains("error: Could not resolve all Firebase dependencies: UnavailableOther", g.Out);
    }
}
