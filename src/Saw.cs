/*
 * Plays the saw sound if its renderer is visible and the game has not ended, then restarts its own
 * coroutine after a random 5 to 6.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class Saw : MonoBehaviour 
{
	void Start ()
	{
        StartCoroutine(Sound());
      
       
	}
    IEnumerator Sound()
    {
        
        if(GetComponent<Renderer>().isVisible && !GamePlayControl.instance.end)
        {
            SoundManager.instance.PlayCua();
        }
        yield return new WaitForSeconds(Random.Range(5f, 6.5f));
        StartCoroutine(Sound());
    }
}
