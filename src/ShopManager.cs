/*
 * Runs a shop screen in which coins, consumables (magnet, armor, health) and three heroes are
 * bought, and rewards are claimed by in-app spend tier. All persistent state lives in PlayerPrefs:
 * TotalCoin, the MagnetNum/ArmorNum/HealthNum counts, the Hero1–Hero3 ownership flags, HeroType
 * for the equipped hero, TrialHero, and the collect1–collect5 flags. Start rebuilds the UI from
 * those keys. Update then polls the coin and item counts every frame, so purchase methods only
 * write PlayerPrefs and the labels catch up on the next frame. Button handlers toggle panels,
 * spend coins, equip heroes or start ad-based trials, and the gift coroutines grant rewards after
 * an opening animation.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Object carrying a Spine SkeletonAnimation; it is shown, plays its "open" animation, and is
    /// hidden again by the ShowConfirmGift coroutines after 1.6 seconds.
    /// </summary>
    public GameObject GiftSpine;
    public Text txtSpend;
    public Image Line;
    /// <summary>
    /// Light, Collected and gift are indexed 0–4 in step with the five spend tiers and the
    /// collect1–collect5 keys in ViewCollect, so each list needs at least five entries.
    /// </summary>
    public List<GameObject> Light;
    public List<GameObject> Collected;
    public List<GameObject> gift;

    /// <summary>
    /// Each hero has an Active button (equip) and an UnActive button (unequip); the Active* and
    /// UnActive* methods show exactly one of the pair for an owned hero.
    /// </summary>
    public GameObject btnActiveDemon;
    public GameObject btnUnActiveDemon;
    public GameObject btnActiveBatman;
    public GameObject btnUnActiveBatman;
    public GameObject btnActiveSpiderman;
    public GameObject btnUnActiveSpiderman;

    /// <summary>
    /// Buy and Try buttons are hidden once the matching hero is owned, whether it was bought or
    /// granted by the fifth gift.
    /// </summary>
    public GameObject btnBuyDemon;
    public GameObject btnTryDemon;
    public GameObject btnBuyBatman;
    public GameObject btnTryBatman;
    public GameObject btnBuySpider;
    public GameObject btnTrySpider;

    public GameObject PrizeDemon;
    public GameObject PrizeBatman;
    public GameObject PrizeSpider;

    public GameObject imgActiveDemon;
    public GameObject imgActiveBatman;
    public GameObject imgActiveSpider;


    /// <summary>
    /// Status images switch between the owned and active sprites to show whether an owned hero is
    /// merely owned or currently equipped.
    /// </summary>
    public Image StatusDemon;
    public Image StatusBatMan;
    public Image StatusSpider;
    public Sprite active;
    public Sprite owned;
    //Shop=========================
    public GameObject btnLeft;
    public GameObject btnRight;
    public ScrollRect ScrollCoin;
    /// <summary>
    /// Hold with left or right records which scroll arrow is being pressed; Update scrolls
    /// ScrollCoin while Hold is true, and OnMouseup clears all three.
    /// </summary>
    private bool Hold;
    private bool left;
    private bool right;

    public Text txtMagnet;
    public Text txtArmor;
    public Text txtHealth;

    /// <summary>
    /// In each pair, the sprite ending in 1 is assigned to the selected tab and the one ending in 2
    /// to the other tabs, as the ShowPanel methods and Start do.
    /// </summary>
    public Sprite ImgbtnCoin1;
    public Sprite ImgbtnCoin2;
    public Sprite ImgbtnItem1;
    public Sprite ImgbtnItem2;
    public Sprite ImgbtnHero1;
    public Sprite ImgbtnHero2;

    public Image btnCoin;
    public Image btnItem;
    public Image btnHero;
    public Text txtAmount;

    /// <summary>
    /// Confirmation icons: indices 1–4 are used by the magnet, armor, health and packet purchases,
    /// and index 5 by every gift, so the list needs at least six entries.
    /// </summary>
    public List<Sprite> icon;
    public Image Icon;

    public GameObject PanelConfirm;
    public GameObject PanelNotEnough;

    public GameObject PanelCoin;
    public GameObject PanelHero;
    public GameObject PanelItem;

    public Text txtTotalCoin;
    /// <summary>
    /// Static reference assigned in Start, not Awake, so another script that reads it before this
    /// Start has run sees the previous value or null.
    /// </summary>
    public static ShopManager instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        Hold = false;
        left = false;
        right = false;

        // Starts with the coin tab drawn as selected; SetNativeSize is needed because the selected
        // and unselected sprites can differ in size.
        btnCoin.sprite = ImgbtnCoin1;
        btnHero.sprite = ImgbtnHero2;
        btnItem.sprite = ImgbtnItem2;
        btnCoin.SetNativeSize();
        btnHero.SetNativeSize();
        btnItem.SetNativeSize();

        // Ownership is applied before HeroType, so that the Active* calls below, which only touch
        // heroes whose flag is 1, find the owned heroes already in their owned state.
        if (PlayerPrefs.GetInt("Hero1") == 1)
        {
            PrizeDemon.SetActive(false);
            StatusDemon.gameObject.SetActive(true);
            StatusDemon.sprite = owned;
            btnBuyDemon.SetActive(false);
            btnTryDemon.SetActive(false);
            btnActiveDemon.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Hero2") == 1)
        {
            PrizeBatman.SetActive(false);
            StatusBatMan.gameObject.SetActive(true);
            StatusBatMan.sprite = owned;
            btnBuyBatman.SetActive(false);
            btnTryBatman.SetActive(false);
            btnActiveBatman.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Hero3") == 1)
        {
            PrizeSpider.SetActive(false);
            StatusSpider.gameObject.SetActive(true);
            StatusSpider.sprite = owned;
            btnBuySpider.SetActive(false);
            btnTrySpider.SetActive(false);
            btnActiveSpiderman.SetActive(true);
        }


        // HeroType 0, or a missing key (GetInt returns 0), leaves no hero equipped; 1–3 equip the
        // matching hero through its Active method, which also writes HeroType back and saves.
        if (PlayerPrefs.GetInt("HeroType") == 1)
        {
            StatusDemon.gameObject.SetActive(true);
            ActiveDemon();
        }
        if (PlayerPrefs.GetInt("HeroType") == 2)
        {
            StatusBatMan.gameObject.SetActive(true);
            ActiveBatMan();
        }
        if (PlayerPrefs.GetInt("HeroType") == 3)
        {
            StatusSpider.gameObject.SetActive(true);

            ActiveSpiderMan();
        }
        // Runs once here; the ClickCollect handlers call it again after they set a collect flag.
        ViewCollect();
    }

    // Update is called once per frame
    void Update()
    {

        // Re-reading TotalCoin and the item counts every frame lets every purchase and reward
        // appear without an explicit refresh call.
        txtTotalCoin.text = string.Empty + PlayerPrefs.GetInt("TotalCoin", 0);
        UpdateAmount();
        if (PanelCoin.activeInHierarchy)
        {
            // Arrows hide near the ends of the scroll range: below 0.1 the left arrow is hidden,
            // above 0.9 the right one, and each is shown otherwise.
            if (ScrollCoin.horizontalNormalizedPosition < 0.1f)
            {
                btnLeft.SetActive(false);
            }
            if (ScrollCoin.horizontalNormalizedPosition >= 0.1f)
            {
                btnLeft.SetActive(true);
            }
            if (ScrollCoin.horizontalNormalizedPosition > 0.9f)
            {
                btnRight.SetActive(false);
            }
            if (ScrollCoin.horizontalNormalizedPosition <= 0.9f)
            {
                btnRight.SetActive(true);
            }

            // While an arrow is held the position moves 0.03 per frame, so holding right from 0.5
            // for 10 frames reaches 0.8. The speed depends on frame rate because deltaTime is not
            // used.
            if (Hold == true && left == true && ScrollCoin.horizontalNormalizedPosition > 0)
            {
                ScrollCoin.horizontalNormalizedPosition -= 0.03f;
            }
            if (Hold == true && right == true && ScrollCoin.horizontalNormalizedPosition < 1)
            {
                ScrollCoin.horizontalNormalizedPosition += 0.03f;
            }
        }
    }
    /// <summary>
    /// Meant for pointer-down on the left arrow; setting right to false makes sure only one
    /// direction is active even if pointer-up was missed.
    /// </summary>
    public void OnMouseDownLeft()
    {
        Hold = true;
        left = true;
        right = false;
    }
    public void OnMouseDownRight()
    {
        Hold = true;
        right = true;
        left = false;
    }
    /// <summary>
    /// Pointer-up for either arrow; it clears all three flags so scrolling stops at once.
    /// </summary>
    public void OnMouseup()
    {
        Hold = false;
        left = false;
        right = false;
    }

    /// <summary>
    /// Selects the coin tab: it updates the three tab sprites, resizes them, and shows only
    /// PanelCoin, which is also the only panel Update's scroll logic runs for.
    /// </summary>
    public void ShowPanelCoin()
    {
        SoundManager.instance.PlayClick();
        btnCoin.sprite = ImgbtnCoin1;
        btnHero.sprite = ImgbtnHero2;
        btnItem.sprite = ImgbtnItem2;
        btnCoin.SetNativeSize();
        btnHero.SetNativeSize();
        btnItem.SetNativeSize();
        PanelCoin.SetActive(true);
        PanelHero.SetActive(false);
        PanelItem.SetActive(false);
    }
    public void ShowPanelHero()
    {
        SoundManager.instance.PlayClick();
        btnCoin.sprite = ImgbtnCoin2;
        btnHero.sprite = ImgbtnHero1;
        btnItem.sprite = ImgbtnItem2;
        btnCoin.SetNativeSize();
        btnHero.SetNativeSize();
        btnItem.SetNativeSize();
        PanelCoin.SetActive(false);
        PanelHero.SetActive(true);
        PanelItem.SetActive(false);
    }
    public void ShowPanelItem()
    {
        SoundManager.instance.PlayClick();
        btnCoin.sprite = ImgbtnCoin2;
        btnHero.sprite = ImgbtnHero2;
        btnItem.sprite = ImgbtnItem1;
        btnCoin.SetNativeSize();
        btnHero.SetNativeSize();
        btnItem.SetNativeSize();
        PanelCoin.SetActive(false);
        PanelHero.SetActive(false);
        PanelItem.SetActive(true);

    }
    /// <summary>
    /// Costs 900 coins for 3 magnets. With TotalCoin 1000 the check passes, MagnetNum rises by 3
    /// and TotalCoin drops to 100. With 899 only the not-enough panel opens and nothing is written.
    /// </summary>
    public void BuyMagnet()
    {
        SoundManager.instance.PlayClick();
        if (PlayerPrefs.GetInt("TotalCoin") < 900)
        {
            PanelNotEnough.SetActive(true);
        }
        else
        {
            int num = PlayerPrefs.GetInt("MagnetNum");
            num += 3;
            PlayerPrefs.SetInt("MagnetNum", num);

            int num2 = PlayerPrefs.GetInt("TotalCoin");
            num2 -= 900;
            PlayerPrefs.SetInt("TotalCoin", num2);

            // Save flushes both changed keys together before the confirmation is shown.
            PlayerPrefs.Save();

            PanelConfirm.SetActive(true);
            Icon.sprite = icon[1];
            txtAmount.text = string.Empty + 3;
        }

    }
    /// <summary>
    /// Same 900-coin, 3-unit pattern as BuyMagnet, applied to ArmorNum and shown with icon 2.
    /// </summary>
    public void BuyArmor()
    {
        SoundManager.instance.PlayClick();
        if (PlayerPrefs.GetInt("TotalCoin") < 900)
        {
            PanelNotEnough.SetActive(true);
        }
        else
        {
            int num = PlayerPrefs.GetInt("ArmorNum");
            num += 3;
            PlayerPrefs.SetInt("ArmorNum", num);

            int num2 = PlayerPrefs.GetInt("TotalCoin");
            num2 -= 900;
            PlayerPrefs.SetInt("TotalCoin", num2);

            PlayerPrefs.Save();
            PanelConfirm.SetActive(true);
            Icon.sprite = icon[2];
            txtAmount.text = string.Empty + 3;
        }
    }
    /// <summary>
    /// Same 900-coin, 3-unit pattern as BuyMagnet, applied to HealthNum and shown with icon 3.
    /// </summary>
    public void BuyHealth()
    {
        SoundManager.instance.PlayClick();
        if (PlayerPrefs.GetInt("TotalCoin") < 900)
        {
            PanelNotEnough.SetActive(true);
        }
        else
        {
            int num = PlayerPrefs.GetInt("HealthNum");
            num += 3;
            PlayerPrefs.SetInt("HealthNum", num);

            int num2 = PlayerPrefs.GetInt("TotalCoin");
            num2 -= 900;
            PlayerPrefs.SetInt("TotalCoin", num2);

            PlayerPrefs.Save();
            PanelConfirm.SetActive(true);
            Icon.sprite = icon[3];
            txtAmount.text = string.Empty + 3;
        }
    }
    /// <summary>
    /// Bundle costing 840 coins that adds one unit to each of the three consumable counts. The
    /// confirmation therefore shows an amount of 1 with icon 4.
    /// </summary>
    public void BuyPacket()
    {
        SoundManager.instance.PlayClick();
        if (PlayerPrefs.GetInt("TotalCoin") < 840)
        {
            PanelNotEnough.SetActive(true);
        }
        else
        {
            int num = PlayerPrefs.GetInt("MagnetNum");
            num += 1;
            PlayerPrefs.SetInt("MagnetNum", num);

            int num3 = PlayerPrefs.GetInt("ArmorNum");
            num3 += 1;
            PlayerPrefs.SetInt("ArmorNum", num3);

            int num4 = PlayerPrefs.GetInt("HealthNum");
            num4 += 1;
            PlayerPrefs.SetInt("HealthNum", num4);

            int num2 = PlayerPrefs.GetInt("TotalCoin");
            num2 -= 840;
            PlayerPrefs.SetInt("TotalCoin", num2);

            PlayerPrefs.Save();

            PanelConfirm.SetActive(true);
            Icon.sprite = icon[4];
            txtAmount.text = string.Empty + 1;
        }
    }
    /// <summary>
    /// Called from Update every frame, so the "x" labels always match the stored counts.
    /// </summary>
    public void UpdateAmount()
    {
        txtMagnet.text = "x" + PlayerPrefs.GetInt("MagnetNum");
        txtArmor.text = "x" + PlayerPrefs.GetInt("ArmorNum");
        txtHealth.text = "x" + PlayerPrefs.GetInt("HealthNum");
    }
    public void OKConfirm()
    {
        SoundManager.instance.PlayClick();
        PanelConfirm.SetActive(false);
    }
    public void NoBuyMoreCoin()
    {
        SoundManager.instance.PlayClick();
        PanelNotEnough.SetActive(false);
    }
    /// <summary>
    /// Reloads the current scene by its build index through Manager; nothing else in this script
    /// opens a coin store.
    /// </summary>
    public void GoBuyMoreCoin()
    {
        SoundManager.instance.PlayClick();
        Manager.Instance.LoadLevels(SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Loads build index 1 through Manager.
    /// </summary>
    public void BackClick()
    {
        Manager.Instance.LoadLevels(1);
    }

    /// <summary>
    /// Demon costs 1000 coins. On success it writes the remaining coins and Hero1 = 1 and saves,
    /// then applies the same owned-state UI that Start uses for Hero1. On failure it only opens the
    /// not-enough panel.
    /// </summary>
    public void BuyDemon()
    {
        int num = PlayerPrefs.GetInt("TotalCoin");
        if (num >= 1000)
        {
            num -= 1000;
            PlayerPrefs.SetInt("TotalCoin", num);
            PlayerPrefs.SetInt("Hero1", 1);
            PlayerPrefs.Save();
            PrizeDemon.SetActive(false);
            StatusDemon.gameObject.SetActive(true);
            StatusDemon.sprite = owned;
            btnBuyDemon.SetActive(false);
            btnTryDemon.SetActive(false);
            btnActiveDemon.SetActive(true);
        }
        else
        {
            PanelNotEnough.SetActive(true);
        }

    }
    /// <summary>
    /// Spider costs 3000 coins and follows the same steps as BuyDemon, with Hero3 and the Spider
    /// objects.
    /// </summary>
    public void BuySpiderMan()
    {
        int num = PlayerPrefs.GetInt("TotalCoin");
        if (num >= 3000)
        {
            num -= 3000;
            PlayerPrefs.SetInt("TotalCoin", num);
            PlayerPrefs.SetInt("Hero3", 1);
            PlayerPrefs.Save();
            PrizeSpider.SetActive(false);
            StatusSpider.gameObject.SetActive(true);
            StatusSpider.sprite = owned;
            btnBuySpider.SetActive(false);
            btnTrySpider.SetActive(false);
            btnActiveSpiderman.SetActive(true);
        }
        else
        {
            PanelNotEnough.SetActive(true);
        }
    }
    /// <summary>
    /// Sets Hero2 and applies the owned-state UI directly; no TotalCoin check or deduction takes
    /// place here.
    /// </summary>
    public void BuyBatMan()
    {
        PlayerPrefs.SetInt("Hero2", 1);
        PlayerPrefs.Save();
        PrizeBatman.SetActive(false);
        StatusBatMan.gameObject.SetActive(true);
        StatusBatMan.sprite = owned;
        btnBuyBatman.SetActive(false);
        btnTryBatman.SetActive(false);
        btnActiveBatman.SetActive(true);

    }

    /// <summary>
    /// Equips hero 1 by storing HeroType 1. Because only one HeroType is stored, any other owned
    /// hero is put back to its unequipped state (Active button shown, UnActive hidden, status
    /// sprite owned). Heroes that are not owned are skipped, so their buy and try buttons stay as
    /// they are.
    /// </summary>
    public void ActiveDemon()
    {
        PlayerPrefs.SetInt("HeroType", 1);
        PlayerPrefs.Save();
        btnActiveDemon.SetActive(false);
        btnUnActiveDemon.SetActive(true);

        imgActiveDemon.SetActive(true);
        StatusDemon.sprite = active;

        if (PlayerPrefs.GetInt("Hero2") == 1)
        {
            btnActiveBatman.SetActive(true);
            btnUnActiveBatman.SetActive(false);

            imgActiveBatman.SetActive(false);
            StatusBatMan.sprite = owned;
        }
        if (PlayerPrefs.GetInt("Hero3") == 1)
        {
            btnActiveSpiderman.SetActive(true);
            btnUnActiveSpiderman.SetActive(false);

            imgActiveSpider.SetActive(false);
            StatusSpider.sprite = owned;
        }
    }
    /// <summary>
    /// Mirror of ActiveDemon for HeroType 2; it resets heroes 1 and 3 only when their ownership
    /// flags are 1.
    /// </summary>
    public void ActiveBatMan()
    {
        PlayerPrefs.SetInt("HeroType", 2);
        PlayerPrefs.Save();
        btnActiveBatman.SetActive(false);
        btnUnActiveBatman.SetActive(true);

        imgActiveBatman.SetActive(true);
        StatusBatMan.sprite = active;

        if (PlayerPrefs.GetInt("Hero1") == 1)
        {
            btnActiveDemon.SetActive(true);
            btnUnActiveDemon.SetActive(false);

            imgActiveDemon.SetActive(false);
            StatusDemon.sprite = owned;
        }
        if (PlayerPrefs.GetInt("Hero3") == 1)
        {
            btnActiveSpiderman.SetActive(true);
            btnUnActiveSpiderman.SetActive(false);

            imgActiveSpider.SetActive(false);
            StatusSpider.sprite = owned;
        }
    }
    /// <summary>
    /// Mirror of ActiveDemon for HeroType 3; it resets heroes 1 and 2 only when their ownership
    /// flags are 1.
    /// </summary>
    public void ActiveSpiderMan()
    {
        PlayerPrefs.SetInt("HeroType", 3);
        PlayerPrefs.Save();

        btnActiveSpiderman.SetActive(false);
        btnUnActiveSpiderman.SetActive(true);
        imgActiveSpider.SetActive(true);
        StatusSpider.sprite = active;

        if (PlayerPrefs.GetInt("Hero1") == 1)
        {

            btnActiveDemon.SetActive(true);
            btnUnActiveDemon.SetActive(false);

            imgActiveDemon.SetActive(false);
            StatusDemon.sprite = owned;
        }
        if (PlayerPrefs.GetInt("Hero2") == 1)
        {
            btnActiveBatman.SetActive(true);
            btnUnActiveBatman.SetActive(false);

            imgActiveBatman.SetActive(false);
            StatusBatMan.sprite = owned;
        }
    }
    /// <summary>
    /// Unequips by writing HeroType 0, so no hero is equipped afterwards, and restores this hero's
    /// owned-state buttons and sprite. The other heroes are not touched because none of them was
    /// equipped.
    /// </summary>
    public void UnActiveDemon()
    {
        PlayerPrefs.SetInt("HeroType", 0);
        PlayerPrefs.Save();
        btnActiveDemon.SetActive(true);
        btnUnActiveDemon.SetActive(false);
        imgActiveDemon.SetActive(false);
        StatusDemon.sprite = owned;
    }
    /// <summary>
    /// Same as UnActiveDemon for the BatMan objects; it also stores HeroType 0.
    /// </summary>
    public void UnActiveBatMan()
    {
        PlayerPrefs.SetInt("HeroType", 0);
        PlayerPrefs.Save();
        btnActiveBatman.SetActive(true);
        btnUnActiveBatman.SetActive(false);
        imgActiveBatman.SetActive(false);
        StatusBatMan.sprite = owned;
    }
    /// <summary>
    /// Same as UnActiveDemon for the Spider objects; it also stores HeroType 0.
    /// </summary>
    public void UnActiveSpider()
    {
        PlayerPrefs.SetInt("HeroType", 0);
        PlayerPrefs.Save();

        btnActiveSpiderman.SetActive(true);
        btnUnActiveSpiderman.SetActive(false);
        imgActiveSpider.SetActive(false);
        StatusSpider.sprite = owned;
    }

    /// <summary>
    /// Tries the first ad provider, then the second. TrialHero is stored as 1 only when one of them
    /// reports ready; if neither does, nothing is shown or saved. LoadTryHero later reads this
    /// value.
    /// </summary>
    public void TryDemon()
    {
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
            PlayerPrefs.SetInt("TrialHero", 1);
            PlayerPrefs.Save();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
            PlayerPrefs.SetInt("TrialHero", 1);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Same flow as TryDemon, storing TrialHero 2.
    /// </summary>
    public void TryBatMan()
    {
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
            PlayerPrefs.SetInt("TrialHero", 2);
            PlayerPrefs.Save();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
            PlayerPrefs.SetInt("TrialHero", 2);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Same flow as TryDemon, storing TrialHero 3.
    /// </summary>
    public void TrySpider()
    {
        if (AdsManager.instance.IsVideoUnityAdsReady())
        {
            AdsManager.instance.ShowRewardedAd();
            PlayerPrefs.SetInt("TrialHero", 3);
            PlayerPrefs.Save();
        }
        else if (AdsManager.instance.IsVideoAdmobReady())
        {
            AdsManager.instance.ShowRewardBasedVideo();
            PlayerPrefs.SetInt("TrialHero", 3);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Keeps the equipped hero in HeroTypeNow, sets GameMode to 1, then overwrites HeroType with
    /// the trial hero and loads build index 6. If TrialHero is not 1–3, HeroTypeNow and GameMode
    /// are still written but no scene is loaded and HeroType is unchanged.
    /// </summary>
    public void LoadTryHero()
    {
        int temp = PlayerPrefs.GetInt("HeroType");
        PlayerPrefs.SetInt("HeroTypeNow", temp);
        PlayerPrefs.SetInt("GameMode", 1);
        // The checks are separate ifs, but TrialHero holds a single value, so at most one branch
        // runs.
        if (PlayerPrefs.GetInt("TrialHero") == 1)
        {

            PlayerPrefs.SetInt("HeroType", 1);
            Manager.Instance.LoadLevels(6);
        }
        if (PlayerPrefs.GetInt("TrialHero") == 2)
        {
            PlayerPrefs.SetInt("HeroType", 2);
            Manager.Instance.LoadLevels(6);
        }
        if (PlayerPrefs.GetInt("TrialHero") == 3)
        {
            PlayerPrefs.SetInt("HeroType", 3);
            Manager.Instance.LoadLevels(6);
        }
    }
    /// <summary>
    /// Shows reward tiers from the stored spend total. The tiers are cumulative: each threshold
    /// reached shows its gift, plus either the collected mark or a highlight, and overwrites the
    /// progress fill. With totalInApp 7, tiers 1, 3 and 5 pass, gifts 0–2 appear, and the fill ends
    /// at 0.5. Below 1 only the spend label changes. Objects are only activated here, never hidden,
    /// so calling it again only adds state.
    /// </summary>
    public void ViewCollect()
    {
        txtSpend.text = "Spend: " + PlayerPrefs.GetFloat("totalInApp") + "$";
        if (PlayerPrefs.GetFloat("totalInApp") >= 1)
        {
            Line.fillAmount = 0.05f;
            gift[0].SetActive(true);
            // A tier whose collect flag is 1 shows its Collected mark and hides its Light;
            // otherwise the Light stays on to show that a reward is waiting.
            if (PlayerPrefs.GetInt("collect1") == 1)
            {
                Collected[0].SetActive(true);
                Light[0].SetActive(false);
            }
            else
            {
                Light[0].SetActive(true);
            }

        }
        if (PlayerPrefs.GetFloat("totalInApp") >= 3)
        {
            Line.fillAmount = 0.25f;
            gift[1].SetActive(true);
            if (PlayerPrefs.GetInt("collect2") == 1)
            {
                Collected[1].SetActive(true);
                Light[1].SetActive(false);
            }
            else
            {
                Light[1].SetActive(true);
            }
        }
        if (PlayerPrefs.GetFloat("totalInApp") >= 5)
        {
            Line.fillAmount = 0.5f;
            gift[2].SetActive(true);
            if (PlayerPrefs.GetInt("collect3") == 1)
            {
                Collected[2].SetActive(true);
                Light[2].SetActive(false);
            }
            else
            {
                Light[2].SetActive(true);
            }
        }
        if (PlayerPrefs.GetFloat("totalInApp") >= 10)
        {
            Line.fillAmount = 0.75f;
            gift[3].SetActive(true);
            if (PlayerPrefs.GetInt("collect4") == 1)
            {
                Collected[3].SetActive(true);
                Light[3].SetActive(false);
            }
            else
            {
                Light[3].SetActive(true);
            }
        }
        if (PlayerPrefs.GetFloat("totalInApp") >= 25)
        {
            Line.fillAmount = 1;
            gift[4].SetActive(true);
            if (PlayerPrefs.GetInt("collect5") == 1)
            {
                Collected[4].SetActive(true);
                Light[4].SetActive(false);
            }
            else
            {
                Light[4].SetActive(true);
            }
        }
        
    }
    /// <summary>
    /// The collect flag is saved and ViewCollect rerun before the animation, so the tier shows as
    /// collected at once. The 50-coin reward itself is only added when ShowConfirmGift1 finishes
    /// waiting.
    /// </summary>
    public void ClickCollect1()
    {
        SoundManager.instance.PlayClick();
        PlayerPrefs.SetInt("collect1", 1);
        PlayerPrefs.Save();
        ViewCollect();
        GiftSpine.SetActive(true);
        // Clearing the tracks first makes the one-shot "open" animation start from its beginning
        // even if the object was used before.
        GiftSpine.GetComponent<SkeletonAnimation>().state.ClearTracks();
        GiftSpine.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "open", false);
        StartCoroutine(ShowConfirmGift1());
    }
    /// <summary>
    /// Waits 1.6 seconds, then hides the gift animation, opens the confirmation with icon 5, and
    /// adds 50 coins. The coroutine belongs to this MonoBehaviour, so the grant depends on the
    /// object staying active for that time.
    /// </summary>
    IEnumerator ShowConfirmGift1()
    {
        yield return new WaitForSeconds(1.6f);
        GiftSpine.SetActive(false);
        PanelConfirm.SetActive(true);
        Icon.sprite = icon[5];
        txtAmount.text = "50 Coins";
        int num = PlayerPrefs.GetInt("TotalCoin");
        num += 50;
        PlayerPrefs.SetInt("TotalCoin", num);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Tier 2 follows the same sequence as tier 1; its reward is 5 health units.
    /// </summary>
    public void ClickCollect2()
    {
        SoundManager.instance.PlayClick();
        PlayerPrefs.SetInt("collect2", 1);
        PlayerPrefs.Save();
        ViewCollect();
        GiftSpine.SetActive(true);
        GiftSpine.GetComponent<SkeletonAnimation>().state.ClearTracks();
        GiftSpine.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "open", false);
        StartCoroutine(ShowConfirmGift2());
    }
    /// <summary>
    /// Adds 5 to HealthNum after the 1.6-second wait; the label text calls them Bloods.
    /// </summary>
    IEnumerator ShowConfirmGift2()
    {
        yield return new WaitForSeconds(1.6f);
        GiftSpine.SetActive(false);
        PanelConfirm.SetActive(true);
        Icon.sprite = icon[5];
        txtAmount.text = "5 Bloods";
        int num = PlayerPrefs.GetInt("HealthNum");
        num += 5;
        PlayerPrefs.SetInt("HealthNum", num);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Tier 3 follows the same sequence but sets the animation through AnimationState without
    /// clearing tracks first.
    /// </summary>
    public void ClickCollect3()
    {
        SoundManager.instance.PlayClick();
        PlayerPrefs.SetInt("collect3", 1);
        PlayerPrefs.Save();
        ViewCollect();
        GiftSpine.SetActive(true);
        GiftSpine.GetComponent<SkeletonAnimation>().AnimationState.SetAnimation(0, "open", false);
        StartCoroutine(ShowConfirmGift3());
    }
    /// <summary>
    /// Adds 10 to MagnetNum after the 1.6-second wait.
    /// </summary>
    IEnumerator ShowConfirmGift3()
    {
        yield return new WaitForSeconds(1.6f);
        GiftSpine.SetActive(false);
        PanelConfirm.SetActive(true);
        Icon.sprite = icon[5];
        txtAmount.text = "10 Magnets";
        int num = PlayerPrefs.GetInt("MagnetNum");
        num += 10;
        PlayerPrefs.SetInt("MagnetNum", num);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Tier 4 follows the same sequence as tier 1; its reward is 15 armor.
    /// </summary>
    public void ClickCollect4()
    {
        SoundManager.instance.PlayClick();
        PlayerPrefs.SetInt("collect4", 1);
        PlayerPrefs.Save();
        ViewCollect();
        GiftSpine.SetActive(true);
        GiftSpine.GetComponent<SkeletonAnimation>().state.ClearTracks();
        GiftSpine.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "open", false);
        StartCoroutine(ShowConfirmGift4());
    }
    /// <summary>
    /// Adds 15 to ArmorNum after the 1.6-second wait.
    /// </summary>
    IEnumerator ShowConfirmGift4()
    {
        yield return new WaitForSeconds(1.6f);
        GiftSpine.SetActive(false);
        PanelConfirm.SetActive(true);
        Icon.sprite = icon[5];
        txtAmount.text = "15 Armors";
        int num = PlayerPrefs.GetInt("ArmorNum");
        num += 15;
        PlayerPrefs.SetInt("ArmorNum", num);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Top tier; what it grants is decided in ShowConfirmGift5 after the wait, not here.
    /// </summary>
    public void ClickCollect5()
    {
        SoundManager.instance.PlayClick();
        PlayerPrefs.SetInt("collect5", 1);
        PlayerPrefs.Save();
        ViewCollect();
        GiftSpine.SetActive(true);
        GiftSpine.GetComponent<SkeletonAnimation>().state.ClearTracks();
        GiftSpine.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "open", false);
        StartCoroutine(ShowConfirmGift5());
    }
    /// <summary>
    /// Grants the first hero not yet owned, in the order Hero2, Hero1, Hero3, and applies that
    /// hero's owned-state UI the same way the Buy methods do. When all three are owned it instead
    /// adds 1000 coins and 5 of each consumable.
    /// </summary>
    IEnumerator ShowConfirmGift5()
    {
        yield return new WaitForSeconds(1.6f);
        GiftSpine.SetActive(false);
        PanelConfirm.SetActive(true);
        Icon.sprite = icon[5];
        // The check is < 1 rather than == 0, so any stored value below 1 counts as not owned.
        if (PlayerPrefs.GetInt("Hero2") < 1)
        {
            txtAmount.text = "BatMan";
            PlayerPrefs.SetInt("Hero2", 1);
            PlayerPrefs.Save();
            PrizeBatman.SetActive(false);
            StatusBatMan.gameObject.SetActive(true);
            StatusBatMan.sprite = owned;
            btnBuyBatman.SetActive(false);
            btnTryBatman.SetActive(false);
            btnActiveBatman.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Hero1") < 1)
        {
            txtAmount.text = "Demon";
            PlayerPrefs.SetInt("Hero1", 1);
            PlayerPrefs.Save();
            PrizeDemon.SetActive(false);
            StatusDemon.gameObject.SetActive(true);
            StatusDemon.sprite = owned;
            btnBuyDemon.SetActive(false);
            btnTryDemon.SetActive(false);
            btnActiveDemon.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Hero3") < 1)
        {
            txtAmount.text = "SpiderMan";
            PlayerPrefs.SetInt("Hero3", 1);
            PlayerPrefs.Save();
            PrizeSpider.SetActive(false);
            StatusSpider.gameObject.SetActive(true);
            StatusSpider.sprite = owned;
            btnBuySpider.SetActive(false);
            btnTrySpider.SetActive(false);
            btnActiveSpiderman.SetActive(true);
        }
        else
        {
            // Fallback bundle. All four keys are written before a single Save, so the coins and
            // the three counts are flushed together.
            txtAmount.text = "1000 Coins + 5 Magnets + 5 Bloods + 5 Armors";
            int num = PlayerPrefs.GetInt("TotalCoin");
            num += 1000;
            PlayerPrefs.SetInt("TotalCoin", num);
            int num2 = PlayerPrefs.GetInt("MagnetNum");
            num2 += 5;
            PlayerPrefs.SetInt("MagnetNum", num2);
            int num3 = PlayerPrefs.GetInt("ArmorNum");
            num3 += 5;
            PlayerPrefs.SetInt("ArmorNum", num3);
            int num4 = PlayerPrefs.GetInt("HealthNum");
            num4 += 5;
            PlayerPrefs.SetInt("HealthNum", num4);
            PlayerPrefs.Save();
        }


    }
}
