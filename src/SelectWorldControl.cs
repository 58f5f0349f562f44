using UnityEngine;

/// <summary>
/// The adventure screen. Worlds 2 and 3 can be tried after a rewarded video: the flag marks which
/// world the video was for, and AdsManager loads the trial once the video is finished.
/// </summary>
public class SelectWorldControl : MonoBehaviour
{
    public static SelectWorldControl instance;
    public bool trialW2;
    public bool trialW3;

    void Start()
    {
        instance = this;
        trialW2 = false;
        trialW3 = false;
    }

    public void TryW2()
    {
        trialW2 = ShowVideo();
    }
    public void TryW3()
    {
        trialW3 = ShowVideo();
    }

    /// <summary>
    /// Unity Ads when ready, else AdMob; false when neither has a video.
    /// </summary>
    bool ShowVideo()
    {
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
            return true;
        }
        if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
            return true;
        }
        return false;
    }

    /// <summary>
    /// World 2 level 1 is build index 37 (level + 36, as in MainMenuControl.ContinueClick).
    /// </summary>
    public void LoadTrialW2()
    {
        PlayerPrefs.SetInt("TrialW2", 1);
        PlayerPrefs.SetInt("GameMode", 1);
        PlayerPrefs.Save();
        Manager.Instance.LoadLevels(37);
    }
    /// <summary>
    /// World 3 level 1 is build index 70 (level + 69).
    /// </summary>
    public void LoadTrialW3()
    {
        PlayerPrefs.SetInt("TrialW3", 1);
        PlayerPrefs.SetInt("GameMode", 1);
        PlayerPrefs.Save();
        Manager.Instance.LoadLevels(70);
    }
}
