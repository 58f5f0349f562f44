/*
 * Turns the physics contacts and trigger overlaps of the object carrying this component into
 * sounds, health loss, score changes and the end of a level. Collision-enter events play impact
 * sounds by relative speed. Unless armor is set, they also subtract from GamePlayControl's shared
 * health, using speed thresholds chosen by the GameMode preference. Trigger-enter events react to
 * tagged or layered objects (flame, fish layers 14 and 18, shark, trap, coin, star, finish), and
 * several of them release the rope by disabling the wall DistanceJoint2D and resetting flags on
 * Raycastttt and LineRender. Short coroutines restore time scale, gravity or tags after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollisionStickman : MonoBehaviour
{
    /// <summary>
    /// Copied into health in Start; the damage code below subtracts from
    /// GamePlayControl.instance.health, not from this field.
    /// </summary>
    public float fullHealth;
    public float health;
    public GameObject stickMan;
    StickmanBehavior smb;
    HingeJoint2D thisHingJoint;
    public int score;
    /// <summary>
    /// Reassigned in every Start, so with several objects carrying this component it points to
    /// whichever ran Start last.
    /// </summary>
    public static CollisionStickman instance;
    public GameObject body1;
    /// <summary>
    /// When this component sits on the object referenced here, OnTriggerEnter2D ignores every
    /// trigger it receives.
    /// </summary>
    public GameObject MagnetCoin;
    /// <summary>
    /// While true, OnCollisionEnter2D skips all damage and layer 14/18 releases, and flame triggers
    /// do no damage; impact sounds still play.
    /// </summary>
    public bool armor;
    /// <summary>
    /// Set only by the shark trigger and cleared only in Start; once true, Update acts on it every
    /// frame.
    /// </summary>
    public bool shark;
    private void Start()
    {
        shark = false;
        armor = false;
        instance = this;
        health = fullHealth;
        smb = stickMan.GetComponent<StickmanBehavior>();
        thisHingJoint = gameObject.GetComponent<HingeJoint2D>();
    }
    private void Update()
    {
        // Runs each frame while shark is set, so Shark.Ngam is called repeatedly and the
        // ProCamera2D is disabled again every frame.
        if (shark)
        {
            Shark.instance.Ngam();
            GamePlayControl.instance.cam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
        }

    }
    /// <summary>
    /// WaitForSeconds counts scaled time, so at a time scale of 0.3 the 0.4 second wait lasts about
    /// 1.33 real seconds.
    /// </summary>
    IEnumerator Invoke()
    {
        yield return new WaitForSeconds(.4f);
        Time.timeScale = 1;
    }
    #region HitDetection

    /// <summary>
    /// Checked on every physics step of a contact with layer 8 or 12, and only for the object named
    /// Head: sideways speed above 1.6 units per second plays the slide sound.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.gameObject.layer == 8 || collision.gameObject.layer == 12)
        {
            if (Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.x) > 1.6f && gameObject.name == "Head")
            {
                SoundManager.instance.PlayTruot();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Runs on every collision enter, whatever was hit, before any filtering.
        GamePlayControl.instance.ShowBar(GamePlayControl.instance.i);
        if(collision.gameObject.tag == "box")
        {
            // These sound checks run before the enabled and armor gates, so armored or disabled
            // parts still make impact noise.
            if (collision.relativeVelocity.magnitude > 4f)
            {
                SoundManager.instance.PlayBoxCollision();
            }
        }
        if (collision.gameObject.layer == 8 || collision.gameObject.layer == 12)
        {
            if (collision.relativeVelocity.magnitude > 6f)
            {
                SoundManager.instance.PlayChamDat();
            }
        }
        if(collision.gameObject.tag == "fan")
        {
            if(collision.relativeVelocity.magnitude > 4f)
            {
                if (gameObject.name == "Body1")
                {
                    SoundManager.instance.PlayVaCham();
                }
                if (gameObject.GetComponent<HingeJoint2D>() != null && gameObject.GetComponent<HingeJoint2D>().enabled == true)
                {
                    SoundManager.instance.PlayVaCham();
                }
            }
        }
        // Unity still sends collision messages to disabled MonoBehaviours, so this flag check is
        // what keeps a disabled component from dealing damage.
        if (gameObject.GetComponent<CollisionStickman>().enabled)
        {
            if (!armor)
            {
                if (collision.gameObject.layer == 14)
                {
                    // A layer-14 body becomes heavy (mass 200) and loses all constraints so it can
                    // fall, and the rope is released as below.
                    collision.gameObject.GetComponent<Rigidbody2D>().mass = 200;

                    collision.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                    GamePlayControl.instance.walldis.enabled = false;
                    Raycastttt.instance.ban = false;
                    // An even i is decremented to odd and both change flags are cleared; an odd i
                    // is left alone. Example: i = 4 becomes 3, while i = 3 stays 3.
                    if (Raycastttt.instance.i % 2 == 0)
                    {
                        Raycastttt.instance.i -= 1;
                        Raycastttt.instance.change = false;
                        LineRender.instance.change = false;
                    }
                }
                // Same release as layer 14 but without changing the mass.
                if (collision.gameObject.layer == 18)
                {
                    collision.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                    GamePlayControl.instance.walldis.enabled = false;
                    Raycastttt.instance.ban = false;
                    if (Raycastttt.instance.i % 2 == 0)
                    {
                        Raycastttt.instance.i -= 1;
                        Raycastttt.instance.change = false;
                        LineRender.instance.change = false;
                    }
                }
                // Mode 1 uses wall and ground thresholds of 9 and 12, against 8 and 11 in modes 2
                // and 3; the fan, layer-14 and trap thresholds match. A ground hit at speed 11.5
                // costs 10 health in mode 2 and nothing in mode 1.
                if (PlayerPrefs.GetInt("GameMode") == 1)
                {
                    if (collision.gameObject.layer == 8)
                    {
                        if (collision.relativeVelocity.magnitude > 9f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayWallCollision();
                        }
                    }
                    if (collision.gameObject.tag == "ground")
                    {
                        if (collision.relativeVelocity.magnitude > 12f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayGroundCollision();
                        }
                    }
                    if (collision.gameObject.tag == "fan")
                    {
                        if (collision.relativeVelocity.magnitude > 13f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayFanCollision();
                        }

                    }
                    if (collision.gameObject.layer == 14)
                    {
                        if (collision.relativeVelocity.magnitude > 11f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayFanCollision();
                        }

                    }
                    // Contact with a cua-tagged object costs health at any speed: 1 here, and 2 in
                    // modes 2 and 3.
                    if (collision.gameObject.tag == "cua")
                    {
                        GamePlayControl.instance.health--;
                        SoundManager.instance.PlaySawCollision();
                    }
                    if (collision.gameObject.tag == "trap")
                    {
                        if (collision.relativeVelocity.magnitude > 7f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayFanCollision();
                        }

                    }
                }
                // Any GameMode other than 1, 2 or 3 (including a missing key, read as 0) applies
                // no collision damage at all.
                if (PlayerPrefs.GetInt("GameMode") == 2 || PlayerPrefs.GetInt("GameMode") == 3)
                {
                    if (collision.gameObject.layer == 8)
                    {
                        if (collision.relativeVelocity.magnitude > 8f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayWallCollision();
                        }
                    }
                    if (collision.gameObject.tag == "ground")
                    {
                        if (collision.relativeVelocity.magnitude > 11f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayGroundCollision();
                        }
                    }
                    if (collision.gameObject.tag == "fan")
                    {
                        if (collision.relativeVelocity.magnitude > 13f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayFanCollision();
                        }

                    }
                    if (collision.gameObject.layer == 14)
                    {
                        if (collision.relativeVelocity.magnitude > 11f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayFanCollision();
                        }

                    }
                    if (collision.gameObject.tag == "cua")
                    {
                        GamePlayControl.instance.health -= 2;
                        SoundManager.instance.PlaySawCollision();
                    }
                    if (collision.gameObject.tag == "trap")
                    {
                        if (collision.relativeVelocity.magnitude > 7f)
                        {
                            GamePlayControl.instance.health -= 10;
                            SoundManager.instance.PlayFanCollision();
                        }

                    }
                }
            }
        }
           
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Turning off auto-configuration keeps the wall joint's current distance fixed rather than
        // letting the joint recompute it.
        if (collision.gameObject.tag == "fan" || collision.gameObject.layer == 14)
        {
            GamePlayControl.instance.walldis.autoConfigureDistance = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving a flame parks the flame's Hit object at y = 6.67, keeping its x and z; unlike
        // entering, this ignores armor.
        if (collision.gameObject.tag == ("Flame") && GetComponent<CollisionStickman>().enabled)
        {
            Vector3 hitPosition = Flame.instance.Hit.transform.position;
            hitPosition.y = 6.67f;
            Flame.instance.Hit.transform.position = hitPosition;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Every trigger reaction below is skipped for the MagnetCoin object.
        if(gameObject != MagnetCoin)
        {
            if (collision.gameObject.tag == ("Flame") && GetComponent<CollisionStickman>().enabled)
            {
                if (!armor)
                {
                    // Puts the Hit object 0.2 above this object and costs 1 health per entry, not
                    // per frame spent inside.
                    Vector3 hitPosition = Flame.instance.Hit.transform.position;
                    hitPosition.y = gameObject.transform.position.y + 0.2f;
                    Flame.instance.Hit.transform.position = hitPosition;
                    GamePlayControl.instance.health--;
                }
            }
            // Leaving the camera area releases the rope with the same parity rule on Raycastttt.i
            // as the collision handler.
            if (collision.gameObject.tag == ("outCamera") && GetComponent<CollisionStickman>().enabled)
            {
                GamePlayControl.instance.walldis.enabled = false;
                Raycastttt.instance.ban = false;
                if (Raycastttt.instance.i % 2 == 0)
                {
                    Raycastttt.instance.i--;
                    Raycastttt.instance.change = false;
                    LineRender.instance.change = false;
                }
            }
            // Fish on layer 14 stop colliding and rise under negative gravity (-1.8); Fish
            // restores normal gravity after 0.9 scaled seconds so they fall back. Layer 18 uses
            // -1.6, rising a little slower. Armor does not block either.
            if (collision.gameObject.layer == 14 && GetComponent<CollisionStickman>().enabled)
            {
                collision.GetComponent<BoxCollider2D>().enabled = false;
                collision.GetComponent<Rigidbody2D>().gravityScale = -1.8f;
                SoundManager.instance.PlayFishUp();
                StartCoroutine(Fish(collision.gameObject));
            }
            if (collision.gameObject.layer == 18 && GetComponent<CollisionStickman>().enabled)
            {
                collision.GetComponent<BoxCollider2D>().enabled = false;
                collision.GetComponent<Rigidbody2D>().gravityScale = -1.6f;
                SoundManager.instance.PlayFishUp();
                StartCoroutine(Fish(collision.gameObject));
            }
            if (collision.gameObject.tag == "shark" && GetComponent<CollisionStickman>().enabled)
            {
                // Looks up the object by name; GameObject.Find returns null when no active object
                // called Finish exists, and the tag assignment then throws.
                GameObject.Find("Finish").tag = "Untagged";
                GamePlayControl.instance.DisableControl();
                GamePlayControl.instance.walldis.enabled = false;
                collision.transform.parent.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                shark = true;
                Shark.instance.mouth.transform.localRotation = Quaternion.Euler(0f, 0f, 7f);
                EffectManager.instance.PlayBlood(collision.transform.position);
                SoundManager.instance.PlayFanCollision();
                // Slows time to 0.3; SharkContinue waits 0.5 scaled seconds, about 1.67 real
                // seconds, before restoring 1. The shark flag keeps Update driving Shark.Ngam.
                Time.timeScale = .3f;
                StartCoroutine(SharkContinue());
            }
            if (collision.gameObject.tag == "trap" && GetComponent<CollisionStickman>().enabled)
            {
                SoundManager.instance.PlayTrap();
                // The trap drops under gravity 1.2 but keeps its trap tag for 2 seconds via
                // UntagTrap, so trap collision damage can still apply while it falls.
                collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.2f;
                StartCoroutine(UntagTrap(collision.gameObject));
            }
            if (collision.gameObject.tag == "finish")
            {
                // Finishing requires GamePlayControl.i below 8 and an enabled component.
                if (GamePlayControl.instance.i < 8 && GetComponent<CollisionStickman>().enabled)
                {
                    // The tag is cleared first so that a second body part entering the same
                    // trigger cannot score the finish again.
                    collision.gameObject.tag = "Untagged";

                    GamePlayControl.instance.walldis.enabled = false;
                    Raycastttt.instance.ban = false;
                    // Starts from the saved Score and adds a base of 1000.
                    score = PlayerPrefs.GetInt("Score");
                    score += 1000;
                    GamePlayControl.instance.status = true;
                    // The bonus falls by 100 per step of i: i = 0 gives 800 and i = 7 gives 100;
                    // any other value adds nothing.
                    switch (GamePlayControl.instance.i)
                    {
                        case 0:
                            score += 800;
                            break;
                        case 1:
                            score += 700;
                            break;
                        case 2:
                            score += 600;
                            break;
                        case 3:
                            score += 500;
                            break;
                        case 4:
                            score += 400;
                            break;
                        case 5:
                            score += 300;
                            break;
                        case 6:
                            score += 200;
                            break;
                        case 7:
                            score += 100;
                            break;
                        default:
                            break;
                    }

                    // t is GamePlayControl.t times 100/60, rounded, so the bands at 50, 70 and 100
                    // match raw values of 30, 42 and 60. Example: raw 40 gives 66.67, rounded to
                    // 67, which earns 400. Anything above 100 earns nothing.
                    float t = Mathf.Round((GamePlayControl.instance.t * 100f) / 60f);
                    if (t <= 50)
                    {
                        score += 600;
                    }
                    if (50 < t && t <= 70)
                    {
                        score += 400;
                    }
                    if (70 < t && t <= 100)
                    {
                        score += 200;
                    }

                    // BestScore is updated from the computed total even when the trial check below
                    // keeps Score from being saved.
                    int scoreBest = PlayerPrefs.GetInt("BestScore", 0);
                    if (score > scoreBest)
                    {
                        PlayerPrefs.SetInt("BestScore", score);
                    }

                    // Score is saved only when TrialW2, TrialW3 and TrialHero are all below 1;
                    // GetInt reads missing keys as 0.
                    if (PlayerPrefs.GetInt("TrialW2") < 1 && PlayerPrefs.GetInt("TrialW3") < 1 && PlayerPrefs.GetInt("TrialHero") < 1 )
                    {
                        PlayerPrefs.SetInt("Score", score);
                        PlayerPrefs.Save();
                    }
                    GamePlayControl.instance.DisableControl();
                    Time.timeScale = .3f;
                    // The win flag passed to End is simply whether at least one star was
                    // collected.
                    if (GamePlayControl.instance.starNum > 0)
                    {
                        StartCoroutine(End(true));
                    }
                    else
                    {
                        StartCoroutine(End(false));
                    }
                }
            }
            if (collision.gameObject.tag == "coin" && GetComponent<CollisionStickman>().enabled)
            {
                SoundManager.instance.PlayEatCoin();
                // Each coin adds 3 to coinNum. The tag is cleared right away because Destroy takes
                // effect at the end of the frame, and other parts overlapping the coin in the
                // meantime must not collect it again.
                GamePlayControl.instance.coinNum += 3;
                collision.gameObject.tag = "Untagged";
                // In endless mode a coin adds 200 to ScoreEndless; otherwise it adds 100 to Score.
                // Stars below always add 200 to Score.
                if (PlayerPrefs.GetInt("EndlessMode") > 0)
                {
                    score = PlayerPrefs.GetInt("ScoreEndless");
                    score += 200;
                    PlayerPrefs.SetInt("ScoreEndless", score);
                    PlayerPrefs.Save();
                }
                else
                {
                    score = PlayerPrefs.GetInt("Score");
                    score += 100;
                    PlayerPrefs.SetInt("Score", score);
                    PlayerPrefs.Save();
                }
                EffectManager.instance.PlayEffectCoin(collision.transform.position);
                Destroy(collision.gameObject);
            }
            if (collision.gameObject.tag == "star" && GetComponent<CollisionStickman>().enabled)
            {
                SoundManager.instance.PlayEatStar();
                collision.gameObject.tag = "Untagged";
                GamePlayControl.instance.starNum++;
                score = PlayerPrefs.GetInt("Score");
                score += 200;
                PlayerPrefs.SetInt("Score", score);
                PlayerPrefs.Save();
                EffectManager.instance.PlayEffectStar(collision.transform.position);
                Destroy(collision.gameObject);
            }
        }
    }
    /// <summary>
    /// Measured in scaled time, so at 0.3 this wait lasts about 1.67 real seconds.
    /// </summary>
    IEnumerator SharkContinue()
    {
        yield return new WaitForSeconds(.5f);
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Runs 2 seconds after the trap is triggered, ending the window in which trap contact still
    /// deals damage.
    /// </summary>
    IEnumerator UntagTrap(GameObject GO)
    {
        yield return new WaitForSeconds(2f);
        GO.tag = "Untagged";
    }
    /// <summary>
    /// Restores normal gravity 0.9 scaled seconds after the fish was launched upward.
    /// </summary>
    IEnumerator Fish(GameObject GO)
    {
        yield return new WaitForSeconds(0.9f);
        GO.GetComponent<Rigidbody2D>().gravityScale = 1f;
    }
    /// <summary>
    /// Both waits use scaled time, so at the 0.3 set on finishing the panel appears about 1.67 real
    /// seconds later and the camera stops about 3.33 seconds later.
    /// </summary>
    IEnumerator End(bool win)
    {
        yield return new WaitForSeconds(.5f);
        GamePlayControl.instance.ShowPanelEndGame(win);
        yield return new WaitForSeconds(1f);
        GamePlayControl.instance.cam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
    }
    #endregion
}
