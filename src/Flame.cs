using System.Collections;
using UnityEngine;

public class Flame : MonoBehaviour
{
    public static Flame instance;
    /// <summary>
    /// The burn marker: CollisionStickman puts it over the part inside the flame and parks it at
    /// y 6.67 when the part leaves.
    /// </summary>
    public GameObject Hit;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        StartCoroutine(Sound());
    }
    /// <summary>
    /// Every 5 to 6.5 seconds the flame sounds, if it is visible and the game has not ended.
    /// </summary>
    IEnumerator Sound()
    {
        if (GetComponent<Renderer>().isVisible && !GamePlayControl.instance.end)
        {
            SoundManager.instance.PlayFlame();
        }
        yield return new WaitForSeconds(Random.Range(5f, 6.5f));
        StartCoroutine(Sound());
    }
}
