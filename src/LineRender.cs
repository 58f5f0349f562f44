/*
 * Draws a two-point line that grows frame by frame from one of two connector transforms toward a
 * target. At first it grows from conect1 toward the wall's anchor, and this opening phase ends
 * once Raycastttt.instance.i is nonzero. After that, while Raycastttt.instance.ban is true, the
 * line grows from origin toward Raycastttt.instance.target. When ban is false, a pending change
 * moves origin to the other connector once the matching pair of hinge joints is enabled. Start
 * looks up the connectors, hands and their hinges by object name, so those objects must exist.
 */
using UnityEngine;

public class LineRender : MonoBehaviour
{
    public LineRenderer line;
    /// <summary>
    /// Fraction of the line's length that is drawn; each growing frame adds 0.1 / lineDrawSpeed,
    /// and Mathf.Lerp clamps it at 1, so with lineDrawSpeed 1 the line reaches full length after
    /// ten frames.
    /// </summary>
    private float counter;
    public float dist;

    public Transform origin;
    public Transform conect1;
    public Transform conect2;

    public float lineDrawSpeed;
    /// <summary>
    /// Set during a cast when Raycastttt.instance.change is true, and cleared only when origin
    /// actually switches connectors.
    /// </summary>
    public bool change;

    private GameObject Hand1;
    private GameObject Hand2;
    private GameObject LeftHand;
    private GameObject RightHand;
    public bool start;

    public static LineRender instance;

    Vector3 pointA;
	Vector3 pointB;

    public void Start()
    {
        instance = this;
        conect1 = GameObject.Find("cn1").transform;
        conect2 = GameObject.Find("cn2").transform;
        
        
        // The opening phase draws from conect1, so origin starts on the other connector.
        origin = conect2;
        start = true;

        Hand1 = GameObject.Find("Hand1");
        Hand2 = GameObject.Find("Hand2");
        LeftHand = GameObject.Find("LeftHand");
        RightHand = GameObject.Find("RightHand");


        leftHinge = Hand2.GetComponent<HingeJoint2D>();
        rightHinge = Hand1.GetComponent<HingeJoint2D>();
        handLeftHinge = LeftHand.GetComponent<HingeJoint2D>();
        handRightHinge = RightHand.GetComponent<HingeJoint2D>();
    }

    public void Update()
    {
        // No code here sets start back to true, so once i is nonzero the opening phase is over.
        if(Raycastttt.instance.i != 0)
        {
            start = false;
        }

        if (start)
        {
            line.SetPosition(0, conect1.position);
            pointB = GamePlayControl.instance.wall.transform.TransformPoint(GamePlayControl.instance.walldis.anchor);
            pointA= conect1.position;
            dist = Vector3.Distance(pointA, pointB);
            counter = counter + .1f / lineDrawSpeed;
            var x = Mathf.Lerp(0, dist, counter);

            // The point at distance x from pointA toward pointB; if the two points coincide,
            // Normalize gives a zero vector and the end stays at pointA.
            Vector3 pointAlongLine = x * Vector3.Normalize(pointB - pointA) + pointA;
            line.SetPosition(1, pointAlongLine);
            
        }
            // This runs before the two blocks below, and they re-enable the line in the same frame
            // if lineRevial or ban is true.
            if(GamePlayControl.instance.walldis.enabled == false)
            {
                DisableLine();
            }

        if (GamePlayControl.instance.lineRevial == true)
        {
            line.enabled = true;
            line.SetPosition(0, origin.position);
            // This draws the full length at once, without using counter.
            line.SetPosition(1, GamePlayControl.instance.wall.transform.TransformPoint(GamePlayControl.instance.walldis.anchor));
        }


        if (Raycastttt.instance.ban == true)
        {
            line.enabled = true;
            line.SetPosition(0, origin.position);
            pointB = Raycastttt.instance.target;
            dist = Vector3.Distance(origin.position, pointB);
            counter = counter + .1f / lineDrawSpeed;
            var x = Mathf.Lerp(0, dist, counter);
            pointA = origin.position;
            Vector3 pointAlongLine = x * Vector3.Normalize(pointB - pointA) + pointA;
            line.SetPosition(1, pointAlongLine);
            if (Raycastttt.instance.change == true)
            {
                change = true;
            }
        }
        else if (Raycastttt.instance.ban == false && !start)
        {
            if (change)
            {
                // If the hinges checked for this side are not both enabled, change stays set and
                // the swap is tried again on the next idle frame.
                if (origin == conect1)
                {
                    if (rightHinge.enabled == true && handRightHinge.enabled == true)
                    {
                        origin = conect2;
                        change = false;
                    }
                }
                else if (leftHinge.enabled == true && handLeftHinge.enabled == true)
                {
                    origin = conect1;
                    change = false;
                }
            }
            // This reset runs on every idle frame after the opening phase, so the next cast grows
            // from zero.
            counter = 0;
        }
    }
    public void DisableLine()
    {
        line.enabled = false;
    }

    HingeJoint2D leftHinge;
    HingeJoint2D handLeftHinge;
    HingeJoint2D rightHinge;
    HingeJoint2D handRightHinge;
}
