/*
 * Drives the main menu scene. On Start it grants first-run inventory in PlayerPrefs and resets
 * per-session flags. It then shows the last level and the coin total, and applies the saved sound,
 * music and particle settings to the managers and to overlay objects that mark each option as off.
 * The button handlers flip those same settings, save each change at once, and pass scene changes
 * to Manager.Instance.LoadLevels or SceneManager. For the "Sound", "Music" and "Particle" keys, 1
 * means off and 2 means on, and an unset key (0) is read as on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuControl : MonoBehaviour {
    public Text txtLV;
    public GameObject PanelComingSoon;
    public GameObject PanelExit;
    public GameObject PanelSetting;
    public GameObject SoundHide;
    public GameObject MusicHide;
    public GameObject ParticleHide;
    public ParticleSystem Blood;
    public Text txtTotalCoin;
    void Start () {
		// The "FisrtPlay" flag reads 0 only until this block first runs, so the grant of 100 coins
		// and one of each item happens once while the prefs persist.
		if (PlayerPrefs.GetInt ("FisrtPlay", 0) == 0) {
            PlayerPrefs.SetInt("TotalCoin", 100);
            PlayerPrefs.SetInt("MagnetNum", 1);
            PlayerPrefs.SetInt("ArmorNum", 1);
            PlayerPrefs.SetInt("HealthNum", 1);
            PlayerPrefs.SetInt ("FisrtPlay", 1);
			PlayerPrefs.Save ();

		}
        // These two keys are reset on every menu visit, so the next level shows the item panel and
        // does not start in endless mode; EndLessClick sets endless mode back to 1.
        PlayerPrefs.SetInt("IsShowPanelGetItem", 1);
        PlayerPrefs.SetInt("EndlessMode", 0);
        PlayerPrefs.Save();
        SoundManager.instance.StopAllSound();       
        // A LevelPlaying of 0 means no level has been started, so the label is cleared; level 4 of
        // world 2 shows "Level 4 - World 2".
        if (PlayerPrefs.GetInt ("LevelPlaying") != 0) {
			txtLV.text = "Level " + PlayerPrefs.GetInt("LevelPlaying") + " - " + "World " + PlayerPrefs.GetInt("WorldPlaying");

		} else {
			txtLV.text = string.Empty;
		}
		// Restores normal time in case the menu was reached from a scene with a changed time
		// scale.
		Time.timeScale = 1.0f;
        // The ad counter is reset only in the first 20 real seconds after the app starts, so later
        // visits to the menu keep its count.
        if (Time.realtimeSinceStartup < 20)
        {
            PlayerPrefs.SetInt("adsTime", 0);
            PlayerPrefs.Save();
        }
		TotalStar ();
		txtTotalCoin.text = string.Empty + PlayerPrefs.GetInt ("TotalCoin", 0);
		// Only the value 1 mutes; 0 and 2 both leave sound on. SoundHide being active is the
		// visible off state, which SoundClick later reads back.
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
            SoundManager.instance.mute = true;
            SoundHide.SetActive(true);
		}
		else
		{
			SoundManager.instance.mute = false;
			SoundHide.SetActive (false);
		}
		if (PlayerPrefs.GetInt("Music")==1)
		{
			BGMusic.instance.audioSrc.volume = 0.0f;
			MusicHide.SetActive (true);
		}
		else
		{
			BGMusic.instance.audioSrc.volume = 1.0f;
			MusicHide.SetActive (false);
		}
		// Hiding particles keeps them emitting but sets the start alpha to 0, so new blood
		// particles are invisible.
		if (PlayerPrefs.GetInt("Particle")==1)
		{
			Blood.startColor = new Color (255, 0, 0, 0);
			ParticleHide.SetActive (true);
		}
		else
		{
			Blood.startColor = new Color(255, 0, 0, 255);
			ParticleHide.SetActive (false);
		}
		// Only a failed dependency check has an effect here, and that effect is to log the status.
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			var dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available)
			{
				
			}
			else 
			{
				Debug.LogError(System.String.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
			}
		});
	}
	/// <summary>
	/// Sums the stars for levels 1 to 30 in each of worlds 1 to 4 (keys such as "StarW2L7"),
	/// counting missing keys as 0. The total is stored under "TotalStar"; with 3 stars on every
	/// level it is 4 × 30 × 3 = 360.
	/// </summary>
	public void TotalStar()
	{
		int star = 0;
		for (int i = 0; i < 30; i++) {
			star += PlayerPrefs.GetInt ("StarW1L" + (i+1)) + PlayerPrefs.GetInt ("StarW2L" + (i + 1)) + PlayerPrefs.GetInt ("StarW3L" + (i + 1)) + PlayerPrefs.GetInt ("StarW4L" + (i + 1));
		}
		PlayerPrefs.SetInt ("TotalStar", star);
		PlayerPrefs.Save ();
	}
	public void LoadAdventure ()
	{
        SoundManager.instance.PlayClick();
		Manager.Instance.LoadLevels (2);
	}
	public void ShowPanelSetting ()
	{
        SoundManager.instance.PlayClick();
        // The interstitial is requested when the panel opens so it may be loaded by the time
        // CloseSetting checks it.
        AdsManager.instance.RequestInterstitial ();
		PanelSetting.SetActive (true);
	}
	public void CloseSetting ()
	{
        SoundManager.instance.PlayClick();
        // The ad is skipped when it is not loaded or when "ReMoveAds" is 1; the panel closes
        // either way.
        if (AdsManager.instance.IsFullBannerReady ()&& PlayerPrefs.GetInt("ReMoveAds") != 1) {
			AdsManager.instance.ShowInterstitial ();
		}
		PanelSetting.SetActive (false);
    }
    public void SoundClick()
    {
        SoundManager.instance.PlayClick();
        // The overlay's active state is treated as the current setting, so it must stay in step
        // with the "Sound" pref written here; MusicClick and ParticleClick follow the same
        // pattern.
        if (SoundHide.activeInHierarchy)
        {
            SoundManager.instance.mute = false;
            PlayerPrefs.SetInt("Sound", 2);
            PlayerPrefs.Save();
            SoundHide.SetActive(false);
        }
        else
        {
            SoundManager.instance.mute = true;
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
            SoundHide.SetActive(true);
        }
    }
	public void MusicClick()
	{
        SoundManager.instance.PlayClick();
        if (MusicHide.activeInHierarchy)
		{
            BGMusic.instance.audioSrc.volume = 1.0f;
			PlayerPrefs.SetInt ("Music", 2);
			PlayerPrefs.Save ();
            MusicHide.SetActive(false);
		}
		else
		{

            BGMusic.instance.audioSrc.volume = 0.0f;
            PlayerPrefs.SetInt ("Music", 1);
			PlayerPrefs.Save ();
            MusicHide.SetActive(true);
		}
	}
	public void ParticleClick()
	{
        SoundManager.instance.PlayClick();
        if (ParticleHide.activeInHierarchy)
		{
			Blood.startColor = new Color(255, 0, 0, 255);
			PlayerPrefs.SetInt ("Particle", 2);
			PlayerPrefs.Save ();
            ParticleHide.SetActive(false);
		}
		else
		{
			Blood.startColor = new Color(255, 0, 0, 0);
			PlayerPrefs.SetInt ("Particle", 1);
			PlayerPrefs.Save ();
            ParticleHide.SetActive(true);
		}
	}
	public void ShopClick ()
	{
        SoundManager.instance.PlayClick();
        Manager.Instance.LoadLevels (4);
	}
    public void ShowSpin()
    {
        SoundManager.instance.PlayClick();
        Manager.Instance.LoadLevels(5);
    }
    public void btnExitClick()
    {
        SoundManager.instance.PlayClick();
        PanelExit.SetActive(true);
    }
     public void ExitGame ()
	{
        SoundManager.instance.PlayClick();
        Application.Quit ();
	}
	public void NotExit()
	{
        SoundManager.instance.PlayClick();
        PanelExit.SetActive(false);
    }
	/// <summary>
	/// Resumes the saved level without a click sound, and loads nothing unless both a level and a
	/// mode were saved.
	/// </summary>
	public void ContinueClick()
	{
        var lvPlaying = PlayerPrefs.GetInt("LevelPlaying");
        var mode = PlayerPrefs.GetInt("GameModePlaying");
        PlayerPrefs.SetInt("IsShowPanelGetItem", 1);
        PlayerPrefs.Save();
        if (lvPlaying > 0 && mode>0)
        {            
            PlayerPrefs.SetInt("GameMode", mode);
            PlayerPrefs.Save();
            // Each world adds its own offset to get a build index: level 3 loads index 8 in world
            // 1, 39 in world 2 and 72 in world 3. Any other world value loads nothing.
            if (PlayerPrefs.GetInt("WorldPlaying") == 1)
            {
                Manager.Instance.LoadLevels(lvPlaying + 5);                
            }
            if (PlayerPrefs.GetInt("WorldPlaying") == 2)
            {
                Manager.Instance.LoadLevels(lvPlaying + 36);                
            }
            if (PlayerPrefs.GetInt("WorldPlaying") == 3)
            {
                Manager.Instance.LoadLevels(lvPlaying + 69);                
            }
        }
	}
   public void EndLessClick()
   {
        SoundManager.instance.PlayClick();
        PlayerPrefs.SetInt("EndlessMode", 1);
      PlayerPrefs.SetInt("GameMode", 1);
       PlayerPrefs.Save();
       FBManagerEvent.Instance.PostPlayEndless();
       // Loads build index 69 directly, not through Manager.
       SceneManager.LoadScene(69);
   }
   /// <summary>
   /// When started as a coroutine, this hides the coming-soon panel after one second.
   /// </summary>
   IEnumerator CloseCMS ()
   {
       yield return new WaitForSeconds (1.0f);
       PanelComingSoon.SetActive (false);
   }
   public void CloseComingSoon ()
   {
       PanelComingSoon.SetActive (false);
   }
	public void RateStar()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
	}
}
