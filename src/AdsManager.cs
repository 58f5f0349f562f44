/*
 * Keeps one persistent ad object that serves AdMob interstitials, an AdMob rewarded video and a
 * Unity Ads rewarded video. Game screens set pending-reward flags on their own singletons or in
 * PlayerPrefs, then ask for a video. When a video finishes, the reward handlers grant every
 * pending reward that is set and clear the item, revival, double-coin and world-trial flags. When
 * a video ends without its reward, a pending revival is refused and trials are cancelled. AdMob
 * ads are requested again after each close, so the next show call finds a loaded ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using System;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Replaced by each RequestBanner call, which destroys the previous banner first.
    /// </summary>
    private BannerView bannerView;
    /// <summary>
    /// Replaced on every RequestInterstitial call after the previous object is destroyed, so only
    /// one interstitial is held at a time.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// The shared AdMob rewarded video taken from the SDK's Instance in Start; it is loaded again
    /// on later requests rather than recreated.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Set by the AdMob rewarded handler and read and reset by the close handler, which uses it to
    /// tell an earned close from an early exit.
    /// </summary>
    public bool reward;
    /// <summary>
    /// The first AdsManager to run Start, which other scripts call.
    /// </summary>
    public static AdsManager instance;

    // Start is called before the first frame update
    public void Start()
    {
        // Only the first copy is kept across scene loads; every later copy destroys itself and
        // returns before initializing.
        if (instance == null)
        {

            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            // Returning here stops a duplicate from adding a second set of handlers to the shared
            // rewarded video, which would run each handler twice per event.
            Destroy(this.gameObject);
            return;
        }
        reward = false;

        string appId = "ca-app-pub-0000000000000000~0000000000";
        // Initialization comes before the rewarded video is fetched and the first ads are
        // requested below.
        MobileAds.Initialize(appId);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        // Both AdMob ads start loading at startup so they can be ready before the first show
        // request.
        this.RequestInterstitial();
        this.RequestRewardBasedVideo();
    }
    /// <summary>
    /// Checks only the Unity Ads placement "rewardedVideo", which is the one ShowRewardedAd plays.
    /// </summary>
    public bool IsVideoUnityAdsReady()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires Start to have run, since rewardBasedVideo is assigned there.
    /// </summary>
    public bool IsVideoAdmobReady()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports on the AdMob interstitial; like the other AdMob checks, it needs Start to have run.
    /// </summary>
    public bool IsFullBannerReady()
    {
        if (this.interstitial.IsLoaded())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Plays the Unity Ads rewarded video with HandleShowResult as its result callback. When the
    /// placement is not ready, nothing is shown and no callback runs, so any pending reward flags
    /// stay set.
    /// </summary>
    public void ShowRewardedAd()
    {

        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Each pending reward is checked on its own, so one finished video can grant several.
            // PlayerPrefs counts read as 0 when the key is missing, so a first grant stores 1 and
            // a stored 2 becomes 3, saved at once.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (PanelGetItem.instance != null && PanelGetItem.instance.GetMagnet)
                {
                    int magnetNum = PlayerPrefs.GetInt("MagnetNum");
                    PlayerPrefs.SetInt("MagnetNum", magnetNum + 1);
                    PlayerPrefs.Save();
                    PanelGetItem.instance.btnMagnet1.SetActive(false);
                    PanelGetItem.instance.txt1.SetActive(true);
                    PanelGetItem.instance.GetMagnet = false;
                    GamePlayControl.instance.hideMagnet.SetActive(false);
                }

                if (PanelGetItem.instance != null && PanelGetItem.instance.GetArmor)
                {
                    int armorNum = PlayerPrefs.GetInt("ArmorNum");
                    PlayerPrefs.SetInt("ArmorNum", armorNum + 1);
                    PlayerPrefs.Save();
                    PanelGetItem.instance.btnAmror1.SetActive(false);
                    PanelGetItem.instance.txt2.SetActive(true);
                    PanelGetItem.instance.GetArmor = false;
                    GamePlayControl.instance.hideArmor.SetActive(false);
                }

                if (PanelGetItem.instance != null && PanelGetItem.instance.GetHealth)
                {
                    int healthNum = PlayerPrefs.GetInt("HealthNum");
                    PlayerPrefs.SetInt("HealthNum", healthNum + 1);
                    PlayerPrefs.Save();
                    PanelGetItem.instance.btnHealth1.SetActive(false);
                    PanelGetItem.instance.txt3.SetActive(true);
                    PanelGetItem.instance.GetHealth = false;
                    GamePlayControl.instance.hideHealth.SetActive(false);
                }

                if (GamePlayControl.instance != null)
                {
                    // Unlike the AdMob path, the revival runs at once inside this callback, and
                    // its flag is cleared before Revival is called.
                    if (GamePlayControl.instance.setRevival)
                    {
                        GamePlayControl.instance.setRevival = false;
                        GamePlayControl.instance.Revival();
                    }
                }
                if (SelectWorldControl.instance != null)
                {
                    // Each world trial is loaded and then its flag cleared; the two are checked
                    // separately, so both load if both flags are set.
                    if (SelectWorldControl.instance.trialW2)
                    {
                        SelectWorldControl.instance.LoadTrialW2();
                        SelectWorldControl.instance.trialW2 = false;
                    }
                }
                if (SelectWorldControl.instance != null)
                {
                    if (SelectWorldControl.instance.trialW3)
                    {
                        SelectWorldControl.instance.LoadTrialW3();
                        SelectWorldControl.instance.trialW3 = false;
                    }
                }
                if (GamePlayControl.instance != null)
                {
                    if (GamePlayControl.instance.X2)
                    {
                        GamePlayControl.instance.X2Coin();
                        GamePlayControl.instance.X2 = false;
                        GamePlayControl.instance.btnX2Coin.SetActive(false);
                    }
                }
                if (SpinManager.instance != null)
                {
                    // The free spin runs at once here, while the AdMob path defers it by one
                    // frame.
                    if (SpinManager.instance.FreeSpin)
                    {
                        if (SpinWheel.instance != null)
                        {
                           SpinWheel.instance.FreeSpin();                            
                        }                        
                    }
                }
                if (ShopManager.instance != null)
                {
                    // A TrialHero value above 0 in PlayerPrefs marks a pending hero trial, which
                    // is loaded through the shop only when the shop exists.
                    if (PlayerPrefs.GetInt("TrialHero") > 0)
                    {
                        ShopManager.instance.LoadTryHero();
                    }
                }
                break;
            // A skipped or failed ad refuses a pending revival, grants no item or other reward and
            // leaves no trial pending.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                if (GamePlayControl.instance != null)
                {
                    GamePlayControl.instance.NoRevival();
                }
                NoTrial();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                if (GamePlayControl.instance != null)
                {
                    GamePlayControl.instance.NoRevival();
                }
                NoTrial();
                break;
        }
    }
    // Returns an empty ad request.
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";


        // Clean up banner ad before creating a new one.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }

        // Create a smart banner at the top of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        this.bannerView.LoadAd(this.CreateAdRequest());
    }
    /// <summary>
    /// Called at startup, when ShowInterstitial finds no loaded ad, and from the close handler, so
    /// a new interstitial starts loading after each one is shown.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";

        // Clean up interstitial ad before creating a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }
    /// <summary>
    /// Loads into the shared rewarded video object instead of making a new one, so the handlers
    /// attached once in Start keep working across reloads.
    /// </summary>
    public void RequestRewardBasedVideo()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";

        // Create an empty ad request.
        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }
    /// <summary>
    /// When no interstitial is loaded, nothing is shown and a fresh request starts. That request
    /// also destroys an ad that is still loading from an earlier request.
    /// </summary>
    public void ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet");
            this.RequestInterstitial();
        }
    }
    /// <summary>
    /// When the video is not loaded, nothing is shown, no close event follows and a new load
    /// starts; pending reward flags stay as they were.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            MonoBehaviour.print("Reward based video ad is not ready yet");
            this.RequestRewardBasedVideo();
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }


    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        // Starts loading the next interstitial as soon as this one closes.
        this.RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }


    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        // Any failed load refuses a pending revival while a gameplay controller exists, including
        // the loads started in Start and after each close.
        if (GamePlayControl.instance != null)
        {
            GamePlayControl.instance.NoRevival();
        }
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        // reward is true only if the rewarded handler ran since the last close, and resetting it
        // lets the next video start from false. A close without it counts as an early exit, so the
        // revival is refused and trials are cancelled.
        if (reward)
        {
            reward = false;
        }
        else
        {
            if (GamePlayControl.instance != null)
            {
                GamePlayControl.instance.NoRevival();
            }            
            NoTrial();
        }
        // The shared video is requested again after every close, rewarded or not.
        this.RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Set first, so the close handler treats this video as earned; the grants that follow
        // match HandleShowResult's.
        reward = true;
        if (PanelGetItem.instance != null && PanelGetItem.instance.GetMagnet)
        {
            int magnetNum = PlayerPrefs.GetInt("MagnetNum");
            PlayerPrefs.SetInt("MagnetNum", magnetNum + 1);
            PlayerPrefs.Save();
            PanelGetItem.instance.btnMagnet1.SetActive(false);
            PanelGetItem.instance.txt1.SetActive(true);
            PanelGetItem.instance.GetMagnet = false;
            GamePlayControl.instance.hideMagnet.SetActive(false);
        }

        if (PanelGetItem.instance != null && PanelGetItem.instance.GetArmor)
        {
            int armorNum = PlayerPrefs.GetInt("ArmorNum");
            PlayerPrefs.SetInt("ArmorNum", armorNum + 1);
            PlayerPrefs.Save();
            PanelGetItem.instance.btnAmror1.SetActive(false);
            PanelGetItem.instance.txt2.SetActive(true);
            PanelGetItem.instance.GetArmor = false;
            GamePlayControl.instance.hideArmor.SetActive(false);
        }

        if (PanelGetItem.instance != null && PanelGetItem.instance.GetHealth)
        {
            int healthNum = PlayerPrefs.GetInt("HealthNum");
            PlayerPrefs.SetInt("HealthNum", healthNum + 1);
            PlayerPrefs.Save();
            PanelGetItem.instance.btnHealth1.SetActive(false);
            PanelGetItem.instance.txt3.SetActive(true);
            PanelGetItem.instance.GetHealth = false;
            GamePlayControl.instance.hideHealth.SetActive(false);
        }
        
        if (GamePlayControl.instance != null)
        {
            if (GamePlayControl.instance.setRevival)
            {                
                // Started as a coroutine that waits one frame, so the revival runs from this
                // object's next frame instead of inside the ad event; setRevival stays true until
                // then.
                StartCoroutine(Revival());
            }
        }
        if (SelectWorldControl.instance != null)
        {
            if (SelectWorldControl.instance.trialW2)
            {
                SelectWorldControl.instance.LoadTrialW2();
                SelectWorldControl.instance.trialW2 = false;
            }
        }
        if (SelectWorldControl.instance != null)
        {
            if (SelectWorldControl.instance.trialW3)
            {
                SelectWorldControl.instance.LoadTrialW3();
                SelectWorldControl.instance.trialW3 = false;
            }
        }
        if (GamePlayControl.instance != null)
        {
            if (GamePlayControl.instance.X2)
            {
                GamePlayControl.instance.X2Coin();
                GamePlayControl.instance.X2 = false;
                GamePlayControl.instance.btnX2Coin.SetActive(false);
            }
        }
        if (SpinManager.instance != null)
        {
            if (SpinManager.instance.FreeSpin)
            {
                if (SpinWheel.instance != null)
                {
                    // Also deferred by one frame through the FreeSpin coroutine below.
                    StartCoroutine(FreeSpin());                   
                }
            }
        }
        if (ShopManager.instance != null)
        {
            if (PlayerPrefs.GetInt("TrialHero") > 0)
            {
                ShopManager.instance.LoadTryHero();
            }
        }
    }

    /// <summary>
    /// A video that ended without its reward leaves no trial pending: the shop's hero trial and
    /// the adventure screen's world trials. A trial already playing is ended by its level.
    /// </summary>
    void NoTrial()
    {
        // TrialHero is reset only while the shop exists, and the world-trial flags only while
        // SelectWorldControl exists.
        if (ShopManager.instance != null)
        {
            PlayerPrefs.SetInt("TrialHero", 0);
            PlayerPrefs.Save();
        }
        if (SelectWorldControl.instance != null)
        {
            SelectWorldControl.instance.trialW2 = false;
            SelectWorldControl.instance.trialW3 = false;
        }
    }

    private IEnumerator FreeSpin()
    {
        yield return null;
        // Needs SpinWheel.instance to still exist one frame after the rewarded handler checked it.
        SpinWheel.instance.FreeSpin();
    }

    private IEnumerator Revival()
    {
        yield return null;
        // Clears setRevival just before reviving, one frame after the reward arrived.
        GamePlayControl.instance.setRevival = false;
        GamePlayControl.instance.Revival();

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
