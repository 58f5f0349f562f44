/*
 * Laser hazard. On a repeating 2-second cycle, ban is true for 0.8 s and false for 1.2 s. While
 * ban is true, Update casts a vertical line each frame and takes health from any unarmored
 * stickman it hits. A sound plays 0.33 s into each false phase if the parent renderer is visible.
 */
using UnityEngine;
using System.Collections;

public class RayLaze : MonoBehaviour {

    public Vector3 target;
    public bool ban;
    public static RayLaze instance;

	void Start () {
        instance = this;
        ban = true;
        StartCoroutine(Ban());
	}
	public IEnumerator Ban()
    {
        yield return new WaitForSeconds(0.8f);
        ban = false;
        if (transform.parent.GetComponent<Renderer>().isVisible)
        {
            StartCoroutine(Sound());
        }
        yield return new WaitForSeconds(1.2f);
        ban = true;

        StartCoroutine(Ban());
    }
	IEnumerator Sound()
    {
        yield return new WaitForSeconds(0.33f);
        SoundManager.instance.PlayLaze();
    }

	void Update () 
    {
        if (ban)
        {
            Ray();            
        }
    }

    public void Ray()
    {
        // Casts from the object's position straight to y = 6 against layers 8 and 9; a miss
        // returns a zero point, which the check below treats as no hit.
        RaycastHit2D hit = Physics2D.Linecast(new Vector2(transform.position.x, transform.position.y), new Vector2(transform.position.x, 6), 1 << 8 | 1 << 9);
        if (hit.point != Vector2.zero)
        {
            target = hit.point;
            CollisionStickman p = hit.collider.GetComponent<CollisionStickman>();
            if (p != null && p.enabled == true && !p.armor)
            {
                // Health drops by one every frame the hit continues, so total damage depends on
                // frame rate and phase length.
                GamePlayControl.instance.health --;                
            }
            Debug.DrawLine(transform.position, target);
        }
    }
}
