/*
 * Reacts when a layer-9 object enters this trigger during play. If GamePlayControl.revival is set,
 * it zeroes health and takes the stickman's body parts out of play; otherwise it ends the run.
 * Either way, the first two Bound objects found are marked through their bound flags, and player
 * control is disabled. Layer 14 and 18 bodies that are falling play a sound.
 */
using UnityEngine;

public class Bound : MonoBehaviour
{
    /// <summary>
    /// died blocks this bound from ending the run a second time; bound is set on both bounds by a
    /// layer-9 hit.
    /// </summary>
    public bool died, bound;

    /// <summary>
    /// The last Bound to run Start.
    /// </summary>
    public static Bound instance;

    // Start is called before the first frame update
    public void Start()
    {
        instance = this;
        died = false;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 9 && !died && !GamePlayControl.instance.status)
        {
            // Expects at least two Bound objects; the first two found get bound set, whichever one
            // was hit.
            Bound[] bounds = FindObjectsOfType<Bound>();

            bounds[0].bound = true;
            bounds[1].bound = true;

            // With revival set, health drops to 0, but died stays false and Died is not started
            // here.
            if (GamePlayControl.instance.revival)
            {
                GamePlayControl.instance.health = 0;
                GamePlayControl.instance.i = 8;

                StickmanBehavior.instance.leftFoot.enabled = false;
                StickmanBehavior.instance.rightFoot.enabled = false;
                StickmanBehavior.instance.leftFemoral.enabled = false;
                StickmanBehavior.instance.rightFemoral.enabled = false;
                StickmanBehavior.instance.body2.enabled = false;
                StickmanBehavior.instance.rightHand.enabled = false;
                StickmanBehavior.instance.hand1.enabled = false;
                StickmanBehavior.instance.leftHand.enabled = false;

                StickmanBehavior.instance.leftFoot.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.rightFoot.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.leftFemoral.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.rightFemoral.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.body2.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.rightHand.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.hand1.GetComponent<CollisionStickman>().enabled = false;
                StickmanBehavior.instance.leftHand.GetComponent<CollisionStickman>().enabled = false;

                // Moving the parts to layer 0 means this trigger's layer-9 test no longer matches
                // them.
                StickmanBehavior.instance.leftFoot.gameObject.layer = 0;
                StickmanBehavior.instance.rightFoot.gameObject.layer = 0;
                StickmanBehavior.instance.leftFemoral.gameObject.layer = 0;
                StickmanBehavior.instance.rightFemoral.gameObject.layer = 0;
                StickmanBehavior.instance.body2.gameObject.layer = 0;
                StickmanBehavior.instance.rightHand.gameObject.layer = 0;
                StickmanBehavior.instance.hand1.gameObject.layer = 0;
                StickmanBehavior.instance.leftHand.gameObject.layer = 0;

                GamePlayControl.instance.DisableControl();
                GamePlayControl.instance.walldis.enabled = false;
                Raycastttt.instance.ban = false;
            }
            else
            {
                died = true;
                // The Died coroutine runs on this bound, so it stops if this object is disabled or
                // destroyed.
                StartCoroutine(GamePlayControl.instance.Died());
                GamePlayControl.instance.DisableControl();
                GamePlayControl.instance.walldis.enabled = false;
                Raycastttt.instance.ban = false;
            }
        }
        if (collision.gameObject.layer == 14 || collision.gameObject.layer == 18) 
        {
            if (collision.gameObject.GetComponent<Rigidbody2D>().gravityScale > 0)
            {
                // Only the object named bound1 plays the sound, so it comes from one bound only.
                if (this.gameObject.name == "bound1")
                {
                    SoundManager.instance.PlayFishDown();
                }
            }
        }
    }
}
