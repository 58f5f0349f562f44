using System.Collections;
using DevLib.Observer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The level's controller, one per level scene: health and its bar, the item panel, items, the
/// revival offer, pause, and the end of the run with its panels, coins, stars and trial end.
/// </summary>
public class GamePlayControl : MonoBehaviour
{
    public static GamePlayControl instance;
    public GameObject hideMagnet;
    public GameObject hideArmor;
    public GameObject hideHealth;
    public GameObject btnX2Coin;
    public GameObject cam;
    public GameObject wall;
    public DistanceJoint2D walldis;
    /// <summary>
    /// Full health is 8 bars of 10; i counts the bars lost, and 8 means no health left.
    /// </summary>
    public float health;
    public float t;
    public int i;
    public int starNum;
    public int coinNum;
    public bool setRevival;
    public bool revival;
    public bool X2;
    public bool status;
    public bool end;
    public bool lineRevial;

    public GameObject PanelRevival;
    public GameObject PanelWin;
    public GameObject PanelLose;
    public GameObject PanelPause;
    public GameObject btnSwing;
    public GameObject btnLeft;
    public GameObject btnRight;
    public Image bar;
    public PanelGetItem panelGetItem;

    bool trial;
    bool endless;
    int world;
    int level;

    void Start()
    {
        instance = this;
        wall = GameObject.FindGameObjectWithTag("wall");
        walldis = wall.GetComponent<DistanceJoint2D>();
        Time.timeScale = 1;
        health = 80;
        i = 0;
        revival = true;
        trial = PlayerPrefs.GetInt("TrialW2") > 0 || PlayerPrefs.GetInt("TrialW3") > 0 || PlayerPrefs.GetInt("TrialHero") > 0;
        endless = PlayerPrefs.GetInt("EndlessMode") > 0;
        if (endless)
        {
            PlayerPrefs.SetInt("ScoreEndless", 0);
        }
        else
        {
            // Scenes are named "W{world}L{level}", e.g. "W2L5".
            string currScene = SceneManager.GetActiveScene().name;
            int l = currScene.IndexOf('L');
            world = System.Convert.ToInt32(currScene.Substring(1, l - 1));
            level = System.Convert.ToInt32(currScene.Substring(l + 1));
            if (!trial)
            {
                PlayerPrefs.SetInt("LevelPlaying", level);
                PlayerPrefs.SetInt("WorldPlaying", world);
                PlayerPrefs.SetInt("GameModePlaying", PlayerPrefs.GetInt("GameMode"));
            }
        }
        // The menu sets IsShowPanelGetItem back to 1, so a restart goes straight to play.
        if (PlayerPrefs.GetInt("IsShowPanelGetItem") == 1)
        {
            PlayerPrefs.SetInt("IsShowPanelGetItem", 0);
            panelGetItem.gameObject.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            panelGetItem.BtnCloseClick();
        }
        PlayerPrefs.Save();
        ShowBar(i);
        this.RegisterListener(EventID.BtRestartExit, (c, o) => Replay());
    }

    void Update()
    {
        if (!end && !status)
        {
            t += Time.deltaTime;
        }
        int lost = Mathf.Clamp((int)((80 - health) / 10), 0, 8);
        if (lost != i)
        {
            if (lost > i)
            {
                SoundManager.instance.PlayManHurt();
            }
            i = lost;
            ShowBar(i);
        }
        // One revival is offered; the panel stays open until it is taken or declined, and only then
        // is the revival spent (Revival, NoRevival), so a fall meanwhile waits for the answer.
        if (health <= 0 && !end && !status && !PanelRevival.activeSelf)
        {
            if (revival)
            {
                PanelRevival.SetActive(true);
                DisableControl();
            }
            else
            {
                StartCoroutine(Died());
            }
        }
        hideMagnet.SetActive(PlayerPrefs.GetInt("MagnetNum") < 1);
        hideArmor.SetActive(PlayerPrefs.GetInt("ArmorNum") < 1);
        hideHealth.SetActive(PlayerPrefs.GetInt("HealthNum") < 1);
    }

    public void ShowBar(int i)
    {
        bar.fillAmount = (8 - i) / 8f;
    }

    public void DisableControl()
    {
        btnSwing.SetActive(false);
        btnLeft.SetActive(false);
        btnRight.SetActive(false);
    }

    public IEnumerator Died()
    {
        end = true;
        DisableControl();
        BGMusic.instance.StopBGMusic();
        yield return new WaitForSeconds(1f);
        ShowPanelEndGame(false);
    }

    /// <summary>
    /// win: a star was taken. Coins and stars are kept only on a win outside a trial, and the trial
    /// ends here.
    /// </summary>
    public void ShowPanelEndGame(bool win)
    {
        end = true;
        DisableControl();
        BGMusic.instance.StopBGMusic();
        if (win)
        {
            PanelWin.SetActive(true);
            SoundManager.instance.PlayWin();
            EffectManager.instance.PlayEffectFinish(StickmanBehavior.instance.body2.transform.position);
            if (!trial)
            {
                PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") + coinNum);
                string key = "StarW" + world + "L" + level;
                if (!endless && starNum > PlayerPrefs.GetInt(key))
                {
                    PlayerPrefs.SetInt(key, starNum);
                }
            }
        }
        else
        {
            PanelLose.SetActive(true);
            SoundManager.instance.PlayLost();
        }
        if (endless && PlayerPrefs.GetInt("ScoreEndless") > PlayerPrefs.GetInt("BestScoreEndless"))
        {
            PlayerPrefs.SetInt("BestScoreEndless", PlayerPrefs.GetInt("ScoreEndless"));
        }
        EndTrial();
    }

    void EndTrial()
    {
        PlayerPrefs.SetInt("TrialW2", 0);
        PlayerPrefs.SetInt("TrialW3", 0);
        if (PlayerPrefs.GetInt("TrialHero") > 0)
        {
            PlayerPrefs.SetInt("HeroType", PlayerPrefs.GetInt("HeroTypeNow"));
            PlayerPrefs.SetInt("TrialHero", 0);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unity Ads when ready, else AdMob; the flag that the caller set says what the video is for.
    /// </summary>
    void ShowVideo()
    {
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
        }
    }

    public void WatchRevival()
    {
        SoundManager.instance.PlayClick();
        setRevival = true;
        ShowVideo();
    }

    /// <summary>
    /// Acts only while a revival is pending: AdsManager calls it after every failed load and every
    /// declined video.
    /// </summary>
    public void NoRevival()
    {
        if (PanelRevival.activeSelf)
        {
            revival = false;
            PanelRevival.SetActive(false);
            StartCoroutine(Died());
        }
    }

    /// <summary>
    /// Puts back what Bound switched off when the stickman fell out, with full health and the rope.
    /// </summary>
    public void Revival()
    {
        revival = false;
        PanelRevival.SetActive(false);
        health = 80;
        i = 0;
        ShowBar(i);
        StickmanBehavior smb = StickmanBehavior.instance;
        HingeJoint2D[] parts = { smb.leftFoot, smb.rightFoot, smb.leftFemoral, smb.rightFemoral, smb.body2, smb.rightHand, smb.hand1, smb.leftHand };
        foreach (HingeJoint2D part in parts)
        {
            part.enabled = true;
            part.GetComponent<CollisionStickman>().enabled = true;
            part.gameObject.layer = 9;
        }
        btnSwing.SetActive(true);
        btnLeft.SetActive(true);
        btnRight.SetActive(true);
        walldis.enabled = true;
        lineRevial = true;
    }

    public void WatchX2Coin()
    {
        SoundManager.instance.PlayClick();
        X2 = true;
        ShowVideo();
    }

    public void X2Coin()
    {
        if (!trial)
        {
            PlayerPrefs.SetInt("TotalCoin", PlayerPrefs.GetInt("TotalCoin") + coinNum);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Takes one of an item while its count is above 0.
    /// </summary>
    bool UseItem(string key)
    {
        int num = PlayerPrefs.GetInt(key);
        if (num > 0)
        {
            PlayerPrefs.SetInt(key, num - 1);
            PlayerPrefs.Save();
        }
        return num > 0;
    }
    public void UseMagnet()
    {
        if (UseItem("MagnetNum"))
        {
            SoundManager.instance.PlayMagnetUse();
            CollisionStickman.instance.MagnetCoin.SetActive(true);
        }
    }
    public void UseArmor()
    {
        if (UseItem("ArmorNum"))
        {
            SoundManager.instance.PlayArmor();
            foreach (CollisionStickman part in FindObjectsOfType<CollisionStickman>())
            {
                part.armor = true;
            }
        }
    }
    public void UseHealth()
    {
        if (UseItem("HealthNum"))
        {
            SoundManager.instance.PlayHealth();
            health = 80;
            EffectManager.instance.PlayEffectAddBlood(StickmanBehavior.instance.body2.transform.position);
        }
    }

    public void Pause()
    {
        SoundManager.instance.PlayClick();
        Time.timeScale = 0;
        PanelPause.SetActive(true);
        BGMusic.instance.PauseBGMusic();
    }
    public void Resume()
    {
        SoundManager.instance.PlayClick();
        Time.timeScale = 1;
        PanelPause.SetActive(false);
        BGMusic.instance.UnPauseBGMusic();
    }
    public void Home()
    {
        SoundManager.instance.PlayClick();
        EndTrial();
        Manager.Instance.LoadLevels(1);
    }
    public void Replay()
    {
        Manager.Instance.LoadLevels(SceneManager.GetActiveScene().buildIndex);
    }
}
