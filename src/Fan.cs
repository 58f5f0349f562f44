/*
 * Plays a repeating fan sound while the fan is visible and the game has not ended, and keeps
 * fanHit true while a layer-9 body touches it. Start needs an object tagged wall in the scene,
 * because it reads that object's DistanceJoint2D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fan : MonoBehaviour
{
    public bool fanHit;
    public GameObject wall;
    DistanceJoint2D walldis;
    /// <summary>
    /// Reassigned in each Awake, so with several fans it points to the last one that woke.
    /// </summary>
    public static Fan instance;

    public void Awake()
    {
        instance = this;
    }
    void Start()
    {
        wall = GameObject.FindGameObjectWithTag("wall");
        walldis = wall.GetComponent<DistanceJoint2D>();
        StartCoroutine(Sound());

    }
    /// <summary>
    /// Each pass plays the sound if the fan's renderer is visible to any camera, waits, then starts
    /// a fresh coroutine. The wait is random: 0.7–0.85 s in mode 1 and 0.6–0.75 s in modes 2 and 3.
    /// </summary>
    IEnumerator Sound()
    {
        if (GetComponent<Renderer>().isVisible && !GamePlayControl.instance.end)
        {
            SoundManager.instance.PlayQuat();
        }

        if(PlayerPrefs.GetInt("GameMode") == 1)
        {
            yield return new WaitForSeconds(Random.Range(0.7f, 0.85f));
        }
        if(PlayerPrefs.GetInt("GameMode") == 2 || PlayerPrefs.GetInt("GameMode") == 3)
        {
            yield return new WaitForSeconds(Random.Range(0.6f, 0.75f));
        }
        StartCoroutine(Sound());

    }
    /// <summary>
    /// Only layer 9 counts; contacts on other layers leave fanHit unchanged.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 9)
        {
            fanHit = true;
        }
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
        // fanHit is a single flag rather than a count, so the first layer-9 exit clears it.
        if (collision.gameObject.layer == 9)
        {
            fanHit = false;
        }
    }
}
