/*
 * Swing control for a ragdoll. Each swing-button event alternately attaches or releases a
 * DistanceJoint2D on the wall. Attaching locks the holding hand's hinge, frees that shoulder, and
 * raycasts from tf1 in one of three directions chosen by horizontal input to anchor the joint on
 * the Wall layer. Releasing resets the hinge limits and moves the joint to the other hand if that
 * arm's hinges are still enabled. The counter i tracks presses, and a missed raycast lowers it so
 * the next press attaches again.
 */
using UnityEngine;
using DevLib.Observer;
using UnityEngine.SocialPlatforms;

public class Raycastttt : MonoBehaviour
{
    public Transform tf1;
    public Transform tf2;
    public Transform tf3;
    public Transform tf4;
    public Vector3 direction;
    public Vector3 direction1;
    public Vector3 direction2;
    public Vector3 direction3;
    public GameObject wall;
    public Vector3 target;
    public bool ban;
    public bool change;
    public int i;
    public Rigidbody2D connect1, connect2;
    public DistanceJoint2D walldis;
    HingeJoint2D leftHinge, handLeftHinge, rightHinge, handRightHinge;
    public static Raycastttt instance;

    void Awake()
    {
        // Awake wires the joint to connect1 before Start runs, so the first attach uses that hand.
        walldis = wall.GetComponent<DistanceJoint2D>();
        walldis.connectedBody = connect1;
    }
    void Start()
    {
        instance = this;
        change = true;
        leftHinge = connect1.transform.parent.parent.GetComponent<HingeJoint2D>();
        rightHinge = connect2.transform.parent.parent.GetComponent<HingeJoint2D>();
        handLeftHinge = connect1.transform.parent.GetComponent<HingeJoint2D>();
        handRightHinge = connect2.transform.parent.GetComponent<HingeJoint2D>();
        // The three directions are offsets taken once at Start from tf1 to tf2, tf3 and tf4; later
        // movement of those transforms does not change them.
        direction1 = tf2.position - tf1.position;
        direction2 = tf3.position - tf1.position;
        direction3 = tf4.position - tf1.position;       
        i = 0;
        this.RegisterListener(EventID.BtSwingEnter, ButtonSwingEnter);
        this.RegisterListener(EventID.BtSwingExit, ButtonSwingExit);
    }

    public void BanRaycast()
    {
        float h = ProInput.pHorizontal;
        // The keyboard axis wins only beyond 0.2, otherwise ProInput.pHorizontal is used. A value
        // above 0.1 picks direction3, below -0.1 picks direction2, and anything else picks
        // direction1.
        if (Mathf.Abs(Input.GetAxis("Horizontal")) > 0.2f)
        {
            h = Input.GetAxis("Horizontal");
        }

        if (h > 0.1f)
        {
            direction = direction3;
        }
        else if (h < -0.1f)
        {
            direction = direction2;
        }
        else
        {
            direction = direction1;
        }

        // Casts up to 1000 units on the Wall layer only; a zero hit point counts as a miss.
        RaycastHit2D hit = Physics2D.Raycast(tf1.position, direction.normalized, 1000, 1 << LayerMask.NameToLayer("Wall"));
        if (hit.point != Vector2.zero)
        {
            target = hit.point;
            // The anchor is stored in the wall's local space so it moves with the wall.
            walldis.anchor = wall.transform.InverseTransformPoint(target);
            ban = true;
            change = true;
        }
        else
        {
            walldis.enabled = false;
            change = false;
            // Undoes this press's count, so the next press is even again and tries to attach.
            i--;
        }
    }
    public  void ButtonSwingEnter(Component c, object b)
    {
        GamePlayControl.instance.lineRevial = false;
        // Odd counts release and even counts attach: from 0, the first press releases and the
        // second attaches. Attaching also requires GamePlayControl.instance.i to be below 8.
        i++;
       if (i%2 == 0 && GamePlayControl.instance.i < 8)
        {
            SoundManager.instance.PlayBanDay();
            walldis.enabled = true;
            // The hand holding the wall gets its hand hinge locked at 0 and its shoulder hinge
            // unlimited, while the other arm keeps limits of -30 to 0.
            if (walldis.connectedBody == connect1)
            {
                leftHinge.useLimits = false;
                rightHinge.useLimits = true;
                JointAngleLimits2D leftLimits = handLeftHinge.limits;
                leftLimits.min = 0;
                leftLimits.max = 0;
                handLeftHinge.limits = leftLimits;
                JointAngleLimits2D rightLimits = handRightHinge.limits;
                rightLimits.min = -30;
                rightLimits.max = 0;
                handRightHinge.limits = rightLimits;
            }
            else
            {
                rightHinge.useLimits = false;
                leftHinge.useLimits = true;
                JointAngleLimits2D leftLimits = handLeftHinge.limits;
                leftLimits.min = -30;
                leftLimits.max = 0;
                handLeftHinge.limits = leftLimits;
                JointAngleLimits2D rightLimits = handRightHinge.limits;
                rightLimits.min = 0;
                rightLimits.max = 0;
                handRightHinge.limits = rightLimits;
            }
            // BanRaycast runs after the joint is enabled, and on a miss it disables the joint
            // again.
            BanRaycast();
            SoundManager.instance.PlayKeoday();
        }
        else
        {
            ban = false;
            leftHinge.useLimits = true;
            rightHinge.useLimits = true;
            JointAngleLimits2D leftLimits = handLeftHinge.limits;
            leftLimits.min = -30;
            leftLimits.max = 0;
            handLeftHinge.limits = leftLimits;
            JointAngleLimits2D rightLimits = handRightHinge.limits;
            rightLimits.min = -30;
            rightLimits.max = 0;
            handRightHinge.limits = rightLimits;
            // change is false after a missed raycast, so the hand swap is skipped in that case.
            if (change)
            {
                if (walldis.connectedBody == connect1) 
                {
                    if (rightHinge.enabled && handRightHinge.enabled)
                    {
                        walldis.connectedBody = connect2;                        
                    }
                }
                else
                {
                    if (leftHinge.enabled && handLeftHinge.enabled)
                    {
                        walldis.connectedBody = connect1;
                    } 
                }
            }
            walldis.enabled = false;
        }
    }
    public  void ButtonSwingExit(Component c, object b)
    {

    }
}
