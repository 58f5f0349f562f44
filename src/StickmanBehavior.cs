using System.Collections.Generic;
using DevLib.Observer;
using UnityEngine;

/// <summary>
/// The stickman: his joints, the hero skin that the shop made current, and the push of the left
/// and right buttons.
/// </summary>
public class StickmanBehavior : MonoBehaviour
{
    public static StickmanBehavior instance;
    public HingeJoint2D leftFoot;
    public HingeJoint2D rightFoot;
    public HingeJoint2D leftFemoral;
    public HingeJoint2D rightFemoral;
    public HingeJoint2D body2;
    public HingeJoint2D rightHand;
    public HingeJoint2D hand1;
    public HingeJoint2D leftHand;
    /// <summary>
    /// Indexed by HeroType: 0 the plain stickman, 1 Demon, 2 Batman, 3 Spider.
    /// </summary>
    public List<GameObject> skins;
    /// <summary>
    /// Pushes the body each frame while the left or right button is held.
    /// </summary>
    public float force;
    bool left;
    bool right;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        int hero = PlayerPrefs.GetInt("HeroType");
        for (int k = 0; k < skins.Count; k++)
        {
            skins[k].SetActive(k == hero);
        }
        this.RegisterListener(EventID.BTLeftEnter, (c, o) => left = true);
        this.RegisterListener(EventID.BtLeftExit, (c, o) => left = false);
        this.RegisterListener(EventID.BTRightEnter, (c, o) => right = true);
        this.RegisterListener(EventID.BtRightExit, (c, o) => right = false);
    }
    void Update()
    {
        if (left)
        {
            body2.GetComponent<Rigidbody2D>().AddForce(Vector2.left * force);
        }
        if (right)
        {
            body2.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force);
        }
    }
}
