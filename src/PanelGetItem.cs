/*
 * Runs the item panel. At Start it picks one of magnet, armor or health at random to offer through
 * a rewarded video, and shows buy buttons for the other two. The watch handlers set a public Get
 * flag and play whichever rewarded ad is ready, trying Unity Ads before AdMob. The buy handlers
 * spend 300 coins from PlayerPrefs on one more item and hide the matching overlay in
 * GamePlayControl. Closing the panel restores the time scale and starts the world's background
 * music, then destroys the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelGetItem : MonoBehaviour {
    public GameObject ThisPanel;
    public bool GetMagnet;
    public bool GetArmor;
    public bool GetHealth;
    public GameObject txt1;
    public GameObject txt2;
    public GameObject txt3;
    public GameObject btnMagnet1;
    public GameObject btnMagnet2;
    public GameObject btnAmror1;
    public GameObject btnAmror2;
    public GameObject btnHealth1;
    public GameObject btnHealth2;
    /// <summary>
    /// Set in Start, so it points to the most recently started panel.
    /// </summary>
    public static PanelGetItem instance;
    public void Start()
    {
        instance = this;
        GetMagnet = false;
        GetArmor = false;
        GetHealth = false;
        // With int bounds Random.Range excludes the upper bound, so indexToShow is 1, 2 or 3.
        var indexToShow = Random.Range(1,4);
        // The 1 buttons are video offers and the 2 buttons are purchase offers; exactly one item
        // gets its video button and the other two get their buy buttons.
        if (indexToShow == 1)
        {
            btnMagnet1.SetActive(true);
            btnMagnet2.SetActive(false);
            btnAmror1.SetActive(false);
            btnAmror2.SetActive(true);
            btnHealth1.SetActive(false);
            btnHealth2.SetActive(true);
        }
        if(indexToShow == 2)
        {
            btnAmror1.SetActive(true);
            btnAmror2.SetActive(false);
            btnMagnet1.SetActive(false);
            btnMagnet2.SetActive(true);
            btnHealth1.SetActive(false);
            btnHealth2.SetActive(true);
        }
        if(indexToShow == 3)
        {
            btnHealth1.SetActive(true);
            btnHealth2.SetActive(false);
            btnMagnet1.SetActive(false);
            btnMagnet2.SetActive(true);
            btnAmror1.SetActive(false);
            btnAmror2.SetActive(true);
        }
    }
    public void WatchToGetMagnetClick()
    {
        SoundManager.instance.PlayClick();
        
        // The flag is set before the ads are checked, so it stays true even when neither ad
        // network is ready.
        GetMagnet = true;
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
        }
    }
    public void WatchToGetArmorClick()
    {
        SoundManager.instance.PlayClick();
        GetArmor = true;
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
        }
    }
    public void WatchToGetHealthClick()
    {
        SoundManager.instance.PlayClick();
        GetHealth = true;
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
        }
    }
    public void BuyMagnet()
    {
        SoundManager.instance.PlayClick();
        int coin = PlayerPrefs.GetInt("TotalCoin");
        // A purchase needs at least 300 coins, and with fewer nothing changes; 450 coins becomes
        // 150 and MagnetNum goes up by one.
        if (coin >= 300)
        {
            int magnetNum = PlayerPrefs.GetInt("MagnetNum");
            PlayerPrefs.SetInt("MagnetNum", magnetNum + 1);
            PlayerPrefs.SetInt("TotalCoin", coin - 300);
            PlayerPrefs.Save();
            txt1.SetActive(true);
            btnMagnet2.SetActive(false);
            // Also deactivates the magnet overlay held by GamePlayControl, so
            // GamePlayControl.instance must exist when a purchase is made.
            GamePlayControl.instance.hideMagnet.SetActive(false);
        }
        else
        {
            
        }
    }
    public void BuyArmor()
    {
        SoundManager.instance.PlayClick();
        int coin = PlayerPrefs.GetInt("TotalCoin");
        if (coin >= 300)
        {
            int ArmorNum = PlayerPrefs.GetInt("ArmorNum");
            PlayerPrefs.SetInt("ArmorNum", ArmorNum + 1);
            PlayerPrefs.SetInt("TotalCoin", coin - 300);
            PlayerPrefs.Save();
            txt2.SetActive(true);
            btnAmror2.SetActive(false);
            GamePlayControl.instance.hideArmor.SetActive(false);
        }
        else
        {
            
        }
    }
    public void BuyHealth()
    {
        SoundManager.instance.PlayClick();
        int coin = PlayerPrefs.GetInt("TotalCoin");
        if (coin >= 300)
        {
            int HealthNum = PlayerPrefs.GetInt("HealthNum");
            PlayerPrefs.SetInt("HealthNum", HealthNum + 1);
            PlayerPrefs.SetInt("TotalCoin", coin - 300);
            PlayerPrefs.Save();
            txt3.SetActive(true);
            btnHealth2.SetActive(false);
            GamePlayControl.instance.hideHealth.SetActive(false);
        }
        else
        {
            
        }        
    }
    public void BtnCloseClick()
    {
        // Restores normal time before the music starts and the panel is removed.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("EndlessMode") > 0)
            BGMusic.instance.PlayBGMusicEndless();
        else
        {
            string currScene = SceneManager.GetActiveScene().name.Trim();
            // The world number is the second character of the scene name, so a scene named "W2L5"
            // plays world 2 music; if that character is not a digit, Convert.ToInt32 throws.
            var world = System.Convert.ToInt32(currScene.Substring(1, 1));
            if (world == 1)
                BGMusic.instance.PlayBGMusic();

            if (world == 2)
                BGMusic.instance.PlayBGMusicW2();

            if (world == 3)
                BGMusic.instance.PlayBGMusicW3();
        }
        Destroy(ThisPanel);        
    }
}
