/*
 * Drives the spin screen. Every frame it reads the free-spin start stamp that SpinWheel.FreeSpin
 * writes to PlayerPrefs, shows the time left of a 300-second cooldown, and locks the free-spin
 * button until that runs out. The same frame refreshes the coin, magnet, armor and health counts
 * straight from PlayerPrefs, so rewards written by the wheel appear with no call between the two
 * scripts. The other buttons load scenes through Manager or start a rewarded ad through
 * AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinManager : MonoBehaviour
{
    public bool FreeSpin;
    public GameObject disableFreeSpin;
    public GameObject btnFreeSpin;
    public Text txtTime;
    public Text txtTotalCoin;
    public Text txtTotalMagnet;
    public Text txtTotalArmor;
    public Text txtTotalHealth;

    public GameObject PanelEffect;

    /// <summary>
    /// Overwritten by each Start. SpinWheel reaches PanelEffect through it.
    /// </summary>
    public static SpinManager instance;

    void Start()
    {
        instance = this;

        FreeSpin = false;
    }

    void Update()
    {
        // GetString returns an empty string for a key never set, so before the first free spin the
        // button is open.
        if (PlayerPrefs.GetString("SpinStartTime") != string.Empty)
        {
            System.TimeSpan dateDif = (System.DateTime.Now) - (System.DateTime.Parse(PlayerPrefs.GetString("SpinStartTime")));
            if (dateDif.TotalSeconds < 300)
            {
                // Example: 70 seconds after the stamp, 230 remain, giving 3 minutes and 230 - 180
                // = 50 seconds, shown as 03:50. The int casts drop the fractions.
                int minutes = (int)((300 - dateDif.TotalSeconds) / 60);
                int seconds = (int)((300 - dateDif.TotalSeconds) - (minutes * 60));
                txtTime.text = string.Format("{0:00}", minutes) + ":" + string.Format("{0:00}", seconds);
                btnFreeSpin.GetComponent<Button>().enabled = false;
                disableFreeSpin.SetActive(true);
            }
            else
            {
                disableFreeSpin.SetActive(false);
                btnFreeSpin.GetComponent<Button>().enabled = true;
                txtTime.text = "00:00";
            }
        }
        else
        {
            disableFreeSpin.SetActive(false);
            btnFreeSpin.GetComponent<Button>().enabled = true;
            txtTime.text = "00:00";
        }

        txtTotalCoin.text = string.Empty + PlayerPrefs.GetInt("TotalCoin", 0);
        txtTotalMagnet.text = "x" + PlayerPrefs.GetInt("MagnetNum");
        txtTotalArmor.text = "x" + PlayerPrefs.GetInt("ArmorNum");
        txtTotalHealth.text = "x" + PlayerPrefs.GetInt("HealthNum");
    }
    public void Back()
    {
        Manager.Instance.LoadLevels(1);
    }
    public void WatchVideoSpin()
    {
        // Unity Ads is tried first and AdMob only when it is not ready. If neither is ready
        // nothing happens and FreeSpin keeps its value.
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
            FreeSpin = true;
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
            FreeSpin = true;
        }
    }
    public void GoShop()
    {
        SoundManager.instance.PlayClick();
        Manager.Instance.LoadLevels(4);
    }
}
