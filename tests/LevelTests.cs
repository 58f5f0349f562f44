/*
 * Plays single levels through the Game driver and checks each mechanic by the state it leaves:
 * trials, the item panel, the rope, movement, hits, coins, hazards, finish scoring, revival and
 * pause. Most tests start with Play(6), which loads scene 6 in mode 1 with IsShowPanelGetItem at
 * 0. They then drive frames, keys, clicks and trigger entries by object name. Results are read
 * from PlayerPrefs, singletons such as GamePlayControl and Raycastttt, and the printed log.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Regex.Escape makes characters such as '.' or '(' match literally instead of acting as
    /// pattern syntax.
    /// </summary>
    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void AWorldTrialFollowsAVideoAndKeepsNoCoinsOrStars()
    {
        using Game g = new Game();
        // Trying world 2 from the adventure screen loads scene 37 in mode 1 and sets TrialW2.
        g.Do("click LoadAdventure", "click TryW2", "frames 3");
        Assert.Equal(37, g.Scene);
        Assert.Equal(new[] { 1, 1 }, new[] { Game.Pref("TrialW2"), Game.Pref("GameMode") });
        g.Do("click BtnCloseClick", "enter Body2 coin1", "enter Body2 star", "enter Body2 Finish", "frames 200");
        Assert.True(Game.Obj("PanelWin").activeSelf);
        // A finished trial still shows the win panel, but it keeps only the starting 100 coins,
        // records no star, clears TrialW2 and leaves LevelPlaying at 0.
        Assert.Equal(new[] { 100, 0, 0, 0 }, new[] { Game.Pref("TotalCoin"), Game.Pref("StarW2L1"), Game.Pref("TrialW2"), Game.Pref("LevelPlaying") });
        Assert.True(Game.Pref("Score") < 1000);
        g.Do("load 2", "click TryW3", "frames 3");
        Assert.Equal(70, g.Scene);
        Assert.Equal(1, Game.Pref("TrialW3"));
    }

    [Fact]
    public void TheItemPanelOffersOneItemForAVideoAndTwoForCoinsThenStartsTheMusic()
    {
        using Game g = new Game();
        PlayerPrefs.SetInt("TotalCoin", 700);
        PlayerPrefs.SetInt("GameMode", 1);
        g.Do("load 6");
        Assert.Equal(0, Time.timeScale);
        PanelGetItem p = PanelGetItem.instance;
        GameObject[] video = { p.btnMagnet1, p.btnAmror1, p.btnHealth1 };
        // The video offer is picked at load, so the test takes whichever video button is active
        // and its matching count key.
        int chosen = System.Array.FindIndex(video, b => b.activeSelf);
        string[] keys = { "MagnetNum", "ArmorNum", "HealthNum" };
        g.Do("click " + video[chosen].name, "frames 2");
        // The one item granted at first launch plus the video gives 2, and that button is hidden.
        Assert.Equal(2, Game.Pref(keys[chosen]));
        Assert.False(video[chosen].activeSelf);
        GameObject[] coins = { p.btnMagnet2, p.btnAmror2, p.btnHealth2 };
        // ToArray takes the active buttons before any click, since each purchase can change which
        // buttons are active.
        foreach (GameObject buy in coins.Where(b => b.activeSelf).ToArray())
        {
            g.Do("click " + buy.name);
        }
        // From 700 coins, two purchases at 300 each leave 100 and bring every item to 2.
        Assert.Equal(new[] { 2, 2, 2, 100 }, new[] { Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum"), Game.Pref("TotalCoin") });
        g.Do("click BtnCloseClick");
        // Closing the panel restarts time and one of clip1 to clip3, and destroys the panel, so
        // Obj finds nothing.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains(BGMusic.instance.audioSrc.clip.name, new[] { "clip1", "clip2", "clip3" });
        Assert.Null(Game.Obj("PanelGetItem"));
    }

    [Fact]
    public void ItemsForCoinsNeedThreeHundred()
    {
        using Game g = new Game();
        // 299 is one short of the 300 price, so all three buys change nothing.
        PlayerPrefs.SetInt("TotalCoin", 299);
        PlayerPrefs.SetInt("GameMode", 1);
        g.Do("load 6");
        PanelGetItem p = PanelGetItem.instance;
        p.BuyMagnet();
        p.BuyArmor();
        p.BuyHealth();
        Assert.Equal(new[] { 1, 1, 1, 299 }, new[] { Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum"), Game.Pref("TotalCoin") });
    }

    [Fact]
    public void TheSwingCastsARopeGrowingFromTheHandAndTheNextPressLetsGo()
    {
        using Game g = new Game();
        g.Play(6);
        Raycastttt r = Raycastttt.instance;
        LineRenderer line = LineRender.instance.line;
        Assert.True(r.walldis.enabled && r.walldis.connectedBody == r.connect1);
        // The first space press and release turns the joint off and moves it from connect1 to
        // connect2.
        g.Do("key space down", "key space up");
        Assert.False(r.walldis.enabled);
        Assert.True(r.walldis.connectedBody == r.connect2);
        // The next press casts the rope: the joint, ban and the line turn on, aimed at (0, 4.5).
        g.Do("key space down", "frames 1");
        Assert.True(r.walldis.enabled && r.ban && line.enabled);
        Assert.Equal(new Vector3(0, 4.5f), r.target);
        float full = Vector3.Distance(line.GetPosition(0), r.target);
        // One frame in, the line's far end has covered between 5% and 50% of the way to the
        // target, so the rope grows rather than jumping; ten more frames complete it.
        Assert.InRange(Vector3.Distance(line.GetPosition(0), line.GetPosition(1)), 0.05f * full, 0.5f * full);
        g.Do("frames 10");
        Assert.Equal(r.target, line.GetPosition(1));
        g.Do("key space up", "press btnSwing", "release btnSwing");
        Assert.False(r.walldis.enabled || r.ban);
        Assert.True(r.walldis.connectedBody == r.connect1);
        // Aiming right and pressing swing again leaves nothing attached, with i at 3.
        g.Do("press AimRight", "frames 10", "press btnSwing", "frames 1");
        Assert.False(r.walldis.enabled || r.ban || line.enabled);
        Assert.Equal(3, r.i);
    }

    [Fact]
    public void LeftAndRightPushTheStickmanWhileHeld()
    {
        using Game g = new Game();
        g.Play(6);
        Rigidbody2D body = Game.Get<Rigidbody2D>("Body2");
        // Nine frames on the left button give a leftward velocity that stays unchanged for five
        // frames after release; holding d pushes right.
        g.Do("press btnLeft", "frames 9");
        Assert.True(body.velocity.x < 0);
        float v = body.velocity.x;
        g.Do("release btnLeft", "frames 5");
        Assert.Equal(v, body.velocity.x);
        g.Do("key d down", "frames 30", "key d up");
        Assert.True(body.velocity.x > 0);
    }

    [Fact]
    public void RestartReloadsTheLevelAndOnlyTheNewRopeAnswers()
    {
        using Game g = new Game();
        PlayerPrefs.SetInt("GameMode", 1);
        g.Do("load 6", "click BtnCloseClick");
        Raycastttt old = Raycastttt.instance;
        g.Do("press btnRestart", "release btnRestart", "frames 1");
        // The level's log line appearing twice shows that the scene loaded again, and the closed
        // item panel does not return.
        Assert.Equal(2, Count(g.Out, "scene 6: W1L1"));
        Assert.Null(Game.Obj("PanelGetItem"));
        g.Do("key space down");
        // Only the rope built by the reload counts the press; the old instance's i stays 0.
        Assert.Equal(1, Raycastttt.instance.i);
        Assert.Equal(0, old.i);
    }

    [Fact]
    public void HitsCostHealthByModeAndSpeedWithTheirSoundsAndTheBar()
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl c = GamePlayControl.instance;
        g.Do("touch Body2 wall 9", "touch Body2 wall 10", "touch Body2 ground 12", "touch Body2 ground 13", "touch Body2 fan 14",
            "touch Body2 saw 1", "touch Body2 fish 12", "touch Body2 trap 8", "frames 1");
        // The eight touches, at the speeds given by the last number of each command, leave 29
        // health with i at 5 and the bar at 3/8.
        Assert.Equal(29, c.health);
        Assert.Equal(5, c.i);
        Assert.Equal(3 / 8f, Game.Get<Image>("bar").fillAmount);
        foreach (string sound in new[] { "sound: wall", "sound: ground", "sound: fan", "sound: saw", "sound: manHurt" })
        {
            Assert.Contains(sound, g.Out);
        }
    }

    [Fact]
    public void HarderModesCostHealthAtLowerSpeedsAndTwiceOnSaws()
    {
        using Game g = new Game();
        g.Play(6, 3);
        // In mode 3, lower speeds than in mode 1 still hurt and a saw costs double, leaving 58.
        g.Do("touch Body2 wall 8.5", "touch Body2 ground 11.5", "touch Body2 saw 0", "touch Body2 fan 13");
        Assert.Equal(58, GamePlayControl.instance.health);
    }

    [Fact]
    public void CoinsAndStarsScoreAndTheMagnetPullsUpToThreeCoins()
    {
        using Game g = new Game();
        g.Play(6);
        g.Do("click UseMagnet", "enter MagnetCoin coin1", "enter MagnetCoin coin2", "enter MagnetCoin coin3", "enter MagnetCoin coin4", "frames 30");
        // The magnet pulls coin1 to coin3 below x 0.5 within 30 frames, while coin4 stays at x 6.
        Assert.All(new[] { "coin1", "coin2", "coin3" }, n => Assert.True(Game.Obj(n).transform.position.x < 0.5f));
        Assert.Equal(6, Game.Obj("coin4").transform.position.x);
        g.Do("enter Body2 coin1", "enter Body2 star");
        GamePlayControl c = GamePlayControl.instance;
        Assert.Equal(new[] { 3, 1, 300 }, new[] { c.coinNum, c.starNum, Game.Pref("Score") });
        Assert.Null(Game.Obj("coin1"));
        Assert.True(Game.Get<ParticleSystem>("coinEffect").isPlaying && Game.Get<ParticleSystem>("StarEffect").isPlaying);
        Assert.Contains("sound: eatCoin", g.Out);
        PlayerPrefs.SetInt("EndlessMode", 1);
        g.Do("enter Body2 coin2");
        // In endless mode a coin raises ScoreEndless to 200 and leaves Score at 300.
        Assert.Equal(new[] { 200, 300 }, new[] { Game.Pref("ScoreEndless"), Game.Pref("Score") });
    }

    [Fact]
    public void TrapsFishLaserFlameAndSharkActOnTheStickman()
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl c = GamePlayControl.instance;
        g.Do("enter Body2 fish");
        Rigidbody2D fish = Game.Get<Rigidbody2D>("fish");
        Assert.Equal(-1.8f, fish.gravityScale);
        g.Do("frames 60");
        // The fish rises with gravity -1.8 and has gravity 1 again after 60 frames.
        Assert.Equal(1, fish.gravityScale);
        g.Do("enter Body2 trap", "touch Body2 trap 8");
        Assert.Equal(1.2f, Game.Get<Rigidbody2D>("trap").gravityScale);
        g.Do("frames 125", "touch Body2 trap 8");
        // The trap drops with gravity 1.2; after 125 frames it is Untagged, and after both touches
        // health is 70.
        Assert.Equal("Untagged", Game.Obj("trap").tag);
        Assert.Equal(70, c.health);
        g.Do("enter Body2 flame");
        Assert.Equal(0.2f, Flame.instance.Hit.transform.position.y, 3);
        g.Do("exit Body2 flame");
        // The flame's Hit object sits at y 0.2 while the body is inside and goes back to 6.67 when
        // it leaves.
        Assert.Equal(6.67f, Flame.instance.Hit.transform.position.y, 3);
        g.Do("move Body2 6 0", "frames 120");
        // 120 frames at (6, 0) must leave health between 19 and 29.
        Assert.InRange(c.health, 69 - 50, 69 - 40);
        g.Do("move Body2 0 0", "enter Body2 sharkBite", "frames 2");
        // A shark bite slows time to 0.3, stops the camera, snaps the body to the mouth and plays
        // Blood; time is back to 1 after 120 frames.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.False(Game.Get<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>("cam").enabled);
        Assert.Equal(Game.Obj("mouth").transform.position, Game.Obj("Body2").transform.position);
        Assert.True(Game.Get<ParticleSystem>("Blood").isPlaying);
        g.Do("frames 120");
        Assert.Equal(1, Time.timeScale);
        foreach (string sound in new[] { "sound: fishUp", "sound: trap", "sound: laze" })
        {
            Assert.Contains(sound, g.Out);
        }
    }

    [Fact]
    public void FansSawsBallBoxAndTheCameraEdgeDoTheirPart()
    {
        using Game g = new Game();
        g.Play(6);
        Vector3[] start = { Game.Obj("Saw1W3").transform.position, Game.Obj("Saw11W3").transform.position, Game.Obj("Saw21W3").transform.position };
        g.Do("frames 400", "touch Body2 ball 1", "touch box Body2 5");
        // Touching the ball sets its radius to 1 and the box sets cham on truc's animator; 30
        // frames after leaving, the radius is 0.61 again.
        Assert.Equal(1, Game.Get<CircleCollider2D>("ball").radius);
        Assert.True(Game.Get<Animator>("truc").bools["cham"]);
        g.Do("leave Body2 ball", "frames 30");
        Assert.Equal(0.61f, Game.Get<CircleCollider2D>("ball").radius, 3);
        // After 400 frames, Saw1W3 has moved right, Saw11W3 left and Saw21W3 down.
        Assert.Equal(new[] { 1f, -1f, -1f }, new[] { Game.Obj("Saw1W3").transform.position.x - start[0].x, Game.Obj("Saw11W3").transform.position.x - start[1].x, Game.Obj("Saw21W3").transform.position.y - start[2].y }.Select(d => (float)System.Math.Sign(d)));
        foreach (string sound in new[] { "sound: fanSound", "sound: sawSound", "sound: flame", "sound: ball", "sound: Box", "sound: box" })
        {
            Assert.Contains(sound, g.Out);
        }
        g.Do("key space down", "key space up", "key space down", "enter Body2 outCamera");
        // Leaving the camera view while the rope is cast lets go of it, with i at 1.
        Assert.False(Raycastttt.instance.walldis.enabled || Raycastttt.instance.ban);
        Assert.Equal(1, Raycastttt.instance.i);
    }

    [Fact]
    public void TheFinishScoresKeepsStarsAndCoinsAndShowsTheWinPanel()
    {
        using Game g = new Game();
        g.Play(6);
        g.Do("enter Body2 coin1", "enter Body2 star", "frames 600", "enter Body2 Finish");
        // With one coin and the star, finishing after 600 frames scores 2700, which also becomes
        // BestScore.
        Assert.Equal(new[] { 2700, 2700 }, new[] { Game.Pref("Score"), Game.Pref("BestScore") });
        g.Do("frames 200");
        Assert.True(Game.Obj("PanelWin").activeSelf);
        // The single coin adds 3 to the starting 100, and LevelPlaying, WorldPlaying and
        // GameModePlaying record W1L1 in mode 1.
        Assert.Equal(new[] { 103, 1, 1, 1, 1 }, new[] { Game.Pref("TotalCoin"), Game.Pref("StarW1L1"), Game.Pref("LevelPlaying"), Game.Pref("WorldPlaying"), Game.Pref("GameModePlaying") });
        Assert.Contains("sound: win", g.Out);
        Assert.False(BGMusic.instance.audioSrc.isPlaying);
    }

    [Theory]
    [InlineData(15, 40, 1000 + 200 + 400)]
    [InlineData(80, 58, 1000 + 800 + 200)]
    [InlineData(1, 61, 1000 + 100)]
    public void TheFinishBonusFallsWithHealthLostAndTime(float health, float seconds, int score)
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl.instance.health = health;
        g.Do("frames 1");
        // t is set after the frame so the finish reads exactly these seconds.
        GamePlayControl.instance.t = seconds;
        g.Do("enter Body2 Finish", "frames 200");
        // In every case the run ends on the lose panel and no coins are added to the starting 100.
        Assert.Equal(score, Game.Pref("Score"));
        Assert.True(Game.Obj("PanelLose").activeSelf);
        Assert.Equal(100, Game.Pref("TotalCoin"));
    }

    [Fact]
    public void AFallOffersOneRevivalByVideoAndTheNextFallEndsTheRun()
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl c = GamePlayControl.instance;
        g.Do("enter Body2 bound1", "frames 1");
        // A fall into bound1 offers revival, hides the swing button and moves LeftFoot from layer
        // 9 to 0 with its collider off.
        Assert.True(c.PanelRevival.activeSelf && c.revival && !c.btnSwing.activeSelf);
        Assert.Equal(0, Game.Obj("LeftFoot").layer);
        Assert.False(StickmanBehavior.instance.leftFoot.enabled);
        g.Do("click WatchRevival", "frames 3");
        Assert.False(c.PanelRevival.activeSelf);
        // The video restores 80 health, resets i and puts the foot back on layer 9; the next fall
        // ends the run with no new offer.
        Assert.Equal(new[] { 80f, 0, 9 }, new[] { c.health, c.i, Game.Obj("LeftFoot").layer });
        Assert.True(StickmanBehavior.instance.leftFoot.enabled && Game.Get<CollisionStickman>("LeftFoot").enabled && c.btnSwing.activeSelf);
        Assert.True(c.walldis.enabled && c.lineRevial);
        g.Do("enter Body2 bound1", "frames 70");
        Assert.True(Game.Obj("PanelLose").activeSelf && c.end);
        Assert.False(c.PanelRevival.activeSelf);
    }

    [Fact]
    public void NoHealthOffersTheRevivalOnceAndDecliningEndsTheRun()
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl c = GamePlayControl.instance;
        // Calling NoRevival before any offer does not stop the offer that comes when health runs
        // out.
        c.NoRevival();
        for (int n = 0; n < 8; n++)
        {
            g.Do("touch Body2 wall 10");
        }
        g.Do("frames 1");
        Assert.True(c.PanelRevival.activeSelf && !c.end);
        // Declining shows the lose panel within 70 frames and plays the lost sound.
        g.Do("click NoRevival", "frames 70");
        Assert.True(Game.Obj("PanelLose").activeSelf);
        Assert.Contains("sound: lost", g.Out);
    }

    [Fact]
    public void AFallWhileTheRevivalIsOfferedWaitsForTheAnswer()
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl c = GamePlayControl.instance;
        for (int n = 0; n < 8; n++)
        {
            g.Do("touch Body2 wall 10");
        }
        // A fall while the offer is open neither ends the run nor shows the lose panel; the video
        // still revives with 80 health.
        g.Do("frames 1", "enter Body2 bound1", "frames 70");
        Assert.True(c.PanelRevival.activeSelf && !Game.Obj("PanelLose").activeSelf);
        g.Do("click WatchRevival", "frames 5");
        Assert.True(c.health == 80 && !c.end && !c.revival && !Game.Obj("PanelLose").activeSelf);
    }

    [Fact]
    public void DoubleCoinsAddTheLevelsCoinsOnceMore()
    {
        using Game g = new Game();
        g.Play(6);
        g.Do("enter Body2 coin1", "enter Body2 coin2", "enter Body2 star", "enter Body2 Finish", "frames 200");
        // Two coins take the total from 100 to 106; doubling adds those 6 again for 112 and hides
        // the button.
        Assert.Equal(106, Game.Pref("TotalCoin"));
        g.Do("click btnX2Coin", "frames 3");
        Assert.Equal(112, Game.Pref("TotalCoin"));
        Assert.False(Game.Obj("btnX2Coin").activeSelf || GamePlayControl.instance.X2);
    }

    [Fact]
    public void ItemsWorkWhileTheirCountIsAboveZero()
    {
        using Game g = new Game();
        g.Play(6);
        GamePlayControl c = GamePlayControl.instance;
        // The second magnet click does nothing once the count is 0, and armor taken after health
        // absorbs the second hit, so health stays 80.
        g.Do("click UseMagnet", "click UseMagnet", "touch Body2 wall 20", "click UseHealth", "click UseArmor", "touch Body2 wall 20");
        Assert.True(Game.Obj("MagnetCoin").activeSelf);
        Assert.Equal(80, c.health);
        Assert.True(Game.Get<CollisionStickman>("Head").armor);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Game.Pref("MagnetNum"), Game.Pref("ArmorNum"), Game.Pref("HealthNum") });
        Assert.True(c.hideMagnet.activeSelf && c.hideArmor.activeSelf && c.hideHealth.activeSelf);
        Assert.Equal(1, Count(g.Out, "sound: MagnetUse"));
        Assert.True(Game.Get<ParticleSystem>("AddBloodEffect").isPlaying);
    }

    [Fact]
    public void PauseStopsTimeAndMusicAndThePanelGoesHomeOrReplays()
    {
        using Game g = new Game();
        g.Play(6);
        g.Do("frames 120", "click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.False(BGMusic.instance.audioSrc.isPlaying);
        g.Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(BGMusic.instance.audioSrc.isPlaying);
        g.Do("click Pause", "click Replay", "frames 1");
        // Replay reloads the level, logging it a second time; Home goes to scene 1.
        Assert.Equal(2, Count(g.Out, "scene 6: W1L1"));
        g.Do("click Pause", "click Home");
        Assert.Equal(1, g.Scene);
    }

    [Fact]
    public void AVideoEndedWithoutItsRewardLeavesNoTrialPending()
    {
        using Game g = new Game();
        PlayerPrefs.SetInt("HeroType", 3);
        PlayerPrefs.SetInt("LevelPlaying", 3);
        PlayerPrefs.SetInt("WorldPlaying", 1);
        PlayerPrefs.SetInt("GameModePlaying", 1);
        // Prefs for hero 3 and a saved W1L3 let Continue resume that level; the skipped demon
        // video keeps HeroType at 3.
        g.Do("click ShopClick", "click btnHero", "ads skipped", "click btnTryDemon", "frames 3", "ads finished", "click BackClick");
        g.Do("click ContinueClick", "click BtnCloseClick", "enter Body2 coin1", "enter Body2 star", "enter Body2 Finish", "frames 200");
        Assert.Equal(new[] { 103, 1, 3 }, new[] { Game.Pref("TotalCoin"), Game.Pref("StarW1L3"), Game.Pref("HeroType") });
        g.Do("ads skipped");
        UnityEngine.Advertisements.Advertisement.ready = false;
        // With the TryW3 video skipped, no W3 trial is set; a finished video for TryW2 then loads
        // scene 37 with TrialW2 set.
        g.Do("click Home", "click LoadAdventure", "click TryW3", "frames 5", "ads finished", "click TryW2", "frames 5");
        Assert.Equal(new[] { 37, 1, 0 }, new[] { g.Scene, Game.Pref("TrialW2"), Game.Pref("TrialW3") });
    }

    [Fact]
    public void TheTrialEndsOnTheWayHomeAndTheHeroComesBack()
    {
        using Game g = new Game();
        PlayerPrefs.SetInt("HeroType", 3);
        g.Do("click ShopClick", "frames 1", "click btnHero", "click btnTryBatman", "frames 3");
        // Trying Batman makes HeroType 2 for the run with 3 kept in HeroTypeNow; going home
        // restores 3 and clears TrialHero.
        Assert.Equal(new[] { 2, 3 }, new[] { Game.Pref("HeroType"), Game.Pref("HeroTypeNow") });
        g.Do("click Pause", "click Home");
        Assert.Equal(new[] { 3, 0 }, new[] { Game.Pref("HeroType"), Game.Pref("TrialHero") });
    }
}
