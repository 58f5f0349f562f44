/*
 * Runs the paid and free spins of a prize wheel. Spin, the Space key in Update and FreeSpin each
 * draw a slot from a fixed 1-100 table and compute a target angle of full turns plus that slot's
 * offset. They then start SpinTheWheel, which eases the z rotation along a randomly chosen
 * AnimationCurve and pays out by the prize entry at that slot. The paid paths take 200 coins
 * first, while the free path stamps the time SpinManager uses for its cooldown. The spinning flag,
 * set inside the coroutine, keeps a second spin from starting until the first has paid out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinWheel : MonoBehaviour
{
    /// <summary>
    /// Indices used by the payout are 0 coins, 1 magnet, 2 armor and 3 health, so at least four
    /// sprites are needed.
    /// </summary>
    public List<Sprite> SpriteObject;
    public Image Object;
    public Text txtAmount;
    public Text txtType;
    private bool spinning;
    private float anglePerItem;
    /// <summary>
    /// Number of full turns before stopping, and also half the spin duration in seconds.
    /// </summary>
    public int randomTime;
    /// <summary>
    /// Slot drawn by the last spin, always 1 to 10, so prize needs at least 11 entries. The
    /// coroutine reads it after the wheel stops; the spinning check keeps it from changing
    /// meanwhile.
    /// </summary>
    public int itemNumber;

    /// <summary>
    /// Maps a slot to a reward code, which need not equal the slot, so the odds of each reward
    /// depend on where the Inspector puts its code. A code outside 1 to 10 pays nothing and shows
    /// no panel.
    /// </summary>
    public List<int> prize;
    /// <summary>
    /// One is picked per spin. Its value at each moment is the fraction of the total rotation done;
    /// the last frame snaps to the full angle whatever the curve ends on.
    /// </summary>
    public List<AnimationCurve> animationCurves;

    /// <summary>
    /// Overwritten by each Start.
    /// </summary>
    public static SpinWheel instance;

    void Start()
    {
        instance = this;

        spinning = false;
        // Index 0 of prize is never drawn, so 11 entries make 10 slots of 36 degrees. Integer
        // division happens before the float assignment: 7 slots give 51 rather than 51.43. A list
        // of one entry throws here.
        anglePerItem = 360 / (prize.Count - 1);
        // The coroutine advances by Time.deltaTime, which is scaled, so at a time scale of 0 the
        // wheel would never finish.
        Time.timeScale = 1;
    }

    private void Update()
    {
        // Same draw and cost as Spin, but the result panel is not hidden.
        if (Input.GetKeyDown(KeyCode.Space) && !spinning && CheckCoin() == true)
        {
            if (SoundManager.instance != null)
            {
                SoundManager.instance.PlayClick();
            }

            // Coins are taken before the draw and are not returned, whatever the prize.
            int newTotalCoin = PlayerPrefs.GetInt("TotalCoin");
            newTotalCoin -= 200;
            PlayerPrefs.SetInt("TotalCoin", newTotalCoin);
            PlayerPrefs.Save();

            randomTime = Random.Range(4, 5);

            int randomprize = Random.Range(1, 101);
            if (randomprize == 100)
            {
                itemNumber = 10;
            }
            if (randomprize == 1)
            {
                itemNumber = 9;
            }
            if (randomprize > 1 && randomprize <= 6)
            {
                itemNumber = 5;
            }
            if (randomprize > 6 && randomprize <= 11)
            {
                itemNumber = 6;
            }
            if (randomprize > 11 && randomprize <= 16)
            {
                itemNumber = 8;
            }
            if (randomprize > 16 && randomprize <= 23)
            {
                itemNumber = 7;
            }
            if (randomprize > 23 && randomprize <= 36)
            {
                itemNumber = 3;
            }
            if (randomprize > 36 && randomprize <= 54)
            {
                itemNumber = 4;
            }
            if (randomprize > 54 && randomprize <= 74)
            {
                itemNumber = 1;
            }
            if (randomprize > 74 && randomprize <= 99)
            {
                itemNumber = 2;
            }
            var maxAngle = 360 * randomTime + (itemNumber * anglePerItem) - Random.Range(0f, 20f);
            StartCoroutine(SpinTheWheel(2 * randomTime, maxAngle));
        }
    }

    /// <summary>
    /// True at exactly 200, so a paid spin can bring the total to 0 but not below it through these
    /// paths.
    /// </summary>
    public bool CheckCoin()
    {
        if (PlayerPrefs.GetInt("TotalCoin") >= 200)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void Spin()
    {
        // The click sounds even when the spin is refused for lack of coins or a spin in progress.
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayClick();
        }

        if (!spinning && CheckCoin() == true)
        {
            // Hides the previous result before the new spin starts.
            SpinManager.instance.PanelEffect.SetActive(false);
            int newTotalCoin = PlayerPrefs.GetInt("TotalCoin");
            newTotalCoin -= 200;
            PlayerPrefs.SetInt("TotalCoin", newTotalCoin);
            PlayerPrefs.Save();

            // Int Random.Range excludes its maximum, so this is always 4: four full turns over
            // eight seconds.
            randomTime = Random.Range(4, 5);

            // Draw is 1 to 100, and each value meets exactly one branch. Slots 10 and 9 come from
            // 100 and 1 at 1% each; slots 5, 6 and 8 from 2-6, 7-11 and 12-16 at 5% each. Slot 7
            // takes 17-23 at 7%, slot 3 takes 24-36 at 13%, slot 4 takes 37-54 at 18%, slot 1
            // takes 55-74 at 20%, and slot 2 takes 75-99 at 25%.
            int randomprize = Random.Range(1, 101);
            if (randomprize == 100)
            {
                itemNumber = 10;
            }
            if (randomprize == 1)
            {
                itemNumber = 9;
            }
            if (randomprize > 1 && randomprize <= 6)
            {
                itemNumber = 5;
            }
            if (randomprize > 6 && randomprize <= 11)
            {
                itemNumber = 6;
            }
            if (randomprize > 11 && randomprize <= 16)
            {
                itemNumber = 8;
            }
            if (randomprize > 16 && randomprize <= 23)
            {
                itemNumber = 7;
            }
            if (randomprize > 23 && randomprize <= 36)
            {
                itemNumber = 3;
            }
            if (randomprize > 36 && randomprize <= 54)
            {
                itemNumber = 4;
            }
            if (randomprize > 54 && randomprize <= 74)
            {
                itemNumber = 1;
            }
            if (randomprize > 74 && randomprize <= 99)
            {
                itemNumber = 2;
            }
            // Absolute stop angle. With 11 prize entries, slot 3 and 10 subtracted: 1440 + 108 -
            // 10 = 1538, which rests at 98 degrees once four turns are taken off. The random 0-20
            // subtraction moves the stop back from the slot's base angle.
            var maxAngle = 360 * randomTime + (itemNumber * anglePerItem) - Random.Range(0f, 20f);
            // Duration is 2 * randomTime, so 8 seconds.
            StartCoroutine(SpinTheWheel(2 * randomTime, maxAngle));
        }
    }

    public void FreeSpin()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlayClick();
        }

        // The cooldown is stamped only when the spin starts, so a press while the wheel turns
        // leaves the free spin to be had. No coins are checked or taken.
        if (!spinning)
        {
            // Written in the current culture's default format; SpinManager reads it back with
            // DateTime.Parse to count down 300 seconds.
            string currentTime = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("SpinStartTime", currentTime);
            PlayerPrefs.Save();

            // Same turns, draw and target angle as Spin.
            randomTime = Random.Range(4, 5);

            int randomprize = Random.Range(1, 101);
            if (randomprize == 100)
            {
                itemNumber = 10;
            }
            if (randomprize == 1)
            {
                itemNumber = 9;
            }
            if (randomprize > 1 && randomprize <= 6)
            {
                itemNumber = 5;
            }
            if (randomprize > 6 && randomprize <= 11)
            {
                itemNumber = 6;
            }
            if (randomprize > 11 && randomprize <= 16)
            {
                itemNumber = 8;
            }
            if (randomprize > 16 && randomprize <= 23)
            {
                itemNumber = 7;
            }
            if (randomprize > 23 && randomprize <= 36)
            {
                itemNumber = 3;
            }
            if (randomprize > 36 && randomprize <= 54)
            {
                itemNumber = 4;
            }
            if (randomprize > 54 && randomprize <= 74)
            {
                itemNumber = 1;
            }
            if (randomprize > 74 && randomprize <= 99)
            {
                itemNumber = 2;
            }
            var maxAngle = 360 * randomTime + (itemNumber * anglePerItem) - Random.Range(0f, 20f);
            StartCoroutine(SpinTheWheel(2 * randomTime, maxAngle));
        }
    }

    /// <summary>
    /// StartCoroutine runs this up to its first yield at once, so spinning is already true when the
    /// calling method returns and a second press is refused.
    /// </summary>
    private IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        spinning = true;

        if (SoundManager.instance != null)
        {
            SoundManager.instance.PlaySpin();
        }

        float timer = 0.0f;
        // eulerAngles.z reads back in the 0-360 range, so after a spin it is the previous stop
        // angle modulo 360.
        float startAngle = transform.eulerAngles.z;
        // Turning the target into a delta from the current angle makes the absolute stop equal the
        // computed target, so the landing slot does not depend on where the last spin stopped.
        // Example: start 98 and target 1538 give a 1440-degree sweep.
        maxAngle = maxAngle - startAngle;

        // Int range excludes Count, so every curve can be picked; an empty list makes the indexing
        // below throw.
        var animationCurveNumber = Random.Range(0, animationCurves.Count);

        Debug.Log("Animation Curve No. : " + animationCurveNumber);

        while (timer < time)
        {
            //to calculate rotation
            float angle = maxAngle * animationCurves[animationCurveNumber].Evaluate(timer / time);
            transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            // Time is added after sampling, so the first frame shows the start pose and the last
            // sample falls just short of the curve's end.
            timer += Time.deltaTime;
            yield return 0;
        }

        // Snaps to the exact target, so the stop angle depends neither on frame timing nor on the
        // curve's value at 1.
        transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
        // Cleared before the payout, which still finishes in this same frame because nothing below
        // yields.
        spinning = false;

        Debug.Log("Prize: " + prize[itemNumber]);

        // Each code adds to its PlayerPrefs key and saves at once, and SpinManager.Update shows
        // the new count next frame. Codes: 1 armor +10, 2 magnet +1, 3 coins +60, 4 armor +1, 5
        // health +1, 6 coins +500, 7 health +2, 9 armor +2, 10 coins +3000.
        if (prize[itemNumber] == 1)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[2];
            txtType.text = "Armor";
            txtAmount.text = string.Empty + 10;

            var armorTotal = PlayerPrefs.GetInt("ArmorNum") + 10;
            PlayerPrefs.SetInt("ArmorNum", armorTotal);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 2)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[1];
            txtType.text = "Magnet";
            txtAmount.text = string.Empty + 1;

            var magnetTotal = PlayerPrefs.GetInt("MagnetNum") + 1;
            PlayerPrefs.SetInt("MagnetNum", magnetTotal);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 3)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[0];
            txtType.text = "Coins";
            txtAmount.text = string.Empty + 60;

            int newTotalCoin = PlayerPrefs.GetInt("TotalCoin") + 60;
            PlayerPrefs.SetInt("TotalCoin", newTotalCoin);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 4)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[2];
            txtType.text = "Armor";
            txtAmount.text = string.Empty + 1;

            var armorTotal = PlayerPrefs.GetInt("ArmorNum") + 1;
            PlayerPrefs.SetInt("ArmorNum", armorTotal);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 5)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[3];
            txtType.text = "Health";
            txtAmount.text = string.Empty + 1;

            var healthTotal = PlayerPrefs.GetInt("HealthNum") + 1;
            PlayerPrefs.SetInt("HealthNum", healthTotal);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 6)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[0];
            txtType.text = "Coins";
            txtAmount.text = string.Empty + 500;

            int newTotalCoin = PlayerPrefs.GetInt("TotalCoin") + 500;
            PlayerPrefs.SetInt("TotalCoin", newTotalCoin);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 7)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[3];
            txtType.text = "Health";
            txtAmount.text = string.Empty + 2;

            var healthTotal = PlayerPrefs.GetInt("HealthNum") + 2;
            PlayerPrefs.SetInt("HealthNum", healthTotal);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 8)
        {
            // Code 8 rewrites the coin total with its own value and leaves the result panel
            // hidden.
            int newTotalCoin = PlayerPrefs.GetInt("TotalCoin");
            PlayerPrefs.SetInt("TotalCoin", newTotalCoin);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 9)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[2];
            txtType.text = "Armor";
            txtAmount.text = string.Empty + 2;

            var armorTotal = PlayerPrefs.GetInt("ArmorNum") + 2;
            PlayerPrefs.SetInt("ArmorNum", armorTotal);
            PlayerPrefs.Save();
        }
        if (prize[itemNumber] == 10)
        {
            SpinManager.instance.PanelEffect.SetActive(true);
            Object.sprite = SpriteObject[0];
            txtType.text = "Coins";
            txtAmount.text = string.Empty + 3000;

            int newTotalCoin = PlayerPrefs.GetInt("TotalCoin") + 3000;
            PlayerPrefs.SetInt("TotalCoin", newTotalCoin);
            PlayerPrefs.Save();
        }
    }

    public void BackToSpin()
    {
        // Closes the result panel. The wheel stays at its stop angle, which the next spin starts
        // from.
        SpinManager.instance.PanelEffect.SetActive(false);
    }
}
