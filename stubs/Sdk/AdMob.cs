// Stand-in for AdMob (GoogleMobileAds.Api), used by AdsManager. No ad network is reached: a load
// succeeds on the next frame unless the host makes loads fail; a show raises opening, then for the
// video started and rewarded (unless the host chose an unrewarded end), then closed, on later frames.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type = "coins";
        public double Amount = 1;
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Top
    }

    public static class MobileAds
    {
        /// <summary>Set by the host: loads fail, or shown videos end without a reward.</summary>
        public static bool loadsFail;
        public static bool rewarded = true;

        public static void Initialize(string appId)
        {
        }

        internal static void Reset()
        {
            loadsFail = false;
            rewarded = true;
            RewardBasedVideoAd.shared = null;
        }
    }

    /// <summary>What every ad format shares: loading, showing once, and the events.</summary>
    public class Ad
    {
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            Engine.Schedule(() =>
            {
                loaded = !MobileAds.loadsFail;
                if (loaded)
                {
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Console.WriteLine("AdMob: showing " + GetType().Name);
            Engine.Schedule(() =>
            {
                OnAdOpening?.Invoke(this, EventArgs.Empty);
                Shown();
            });
        }

        /// <summary>Closes the ad on the next frame; a video first plays.</summary>
        internal virtual void Shown()
        {
            Engine.Schedule(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        internal void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }
    }

    /// <summary>One object shared by the whole app.</summary>
    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd shared;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get { return shared ?? (shared = new RewardBasedVideoAd()); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LoadAd(request);
        }

        internal override void Shown()
        {
            bool reward = MobileAds.rewarded;
            Engine.Schedule(() =>
            {
                OnAdStarted?.Invoke(this, EventArgs.Empty);
                Engine.Schedule(() =>
                {
                    if (reward)
                    {
                        OnAdRewarded?.Invoke(this, new Reward());
                    }
                    Engine.Schedule(Close);
                });
            });
        }
    }
}
