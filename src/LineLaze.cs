/*
 * Draws a flickering beam from this object to the target held by the RayLaze on Ray. A repeating
 * coroutine switches the beam on and off.
 */
using UnityEngine;
using System.Collections;

public class LineLaze : MonoBehaviour {

  
    public LineRenderer laze;
    public GameObject Ray;
    /// <summary>
    /// Holds whichever instance ran Start most recently.
    /// </summary>
    public static LineLaze instance;
    public bool ban;
    // Use this for initialization
    public void Start()
    {
        instance = this;
        ban = true;
        StartCoroutine(Wait());
    }
   

    // Update is called once per frame
    private void Update()
    {
        if(ban==true)
        {
            laze.SetPosition(0, transform.position);
            laze.SetPosition(1, Ray.GetComponent<RayLaze>().target);
            laze.widthMultiplier = Random.Range(0.13f, 0.16f);
        }
        else if(ban==false)
        {
            // When the beam is off, both ends collapse to the world origin and the renderer stays
            // enabled.
            laze.SetPosition(0, Vector3.zero);
            laze.SetPosition(1, Vector3.zero);
        }
    }

   /// <summary>
   /// Starting from on, the beam turns off after 0.8 s and back on after another 1.2 s, then the
   /// cycle repeats.
   /// </summary>
   public IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.8f);
        ban = false;
        yield return new WaitForSeconds(1.2f);
        ban = true;
        StartCoroutine(Wait());
    }

    public void DisableLaze()
    {
        // Only hides the renderer; the Wait cycle keeps toggling ban.
        laze.enabled = false;
    }
 }
