using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While touching layer 9, the ball has a larger collider and the assigned material; both are
/// restored 0.3 s after it leaves the last layer-9 part, unless it touches one again by then.
/// </summary>
public class Ball : MonoBehaviour
{
    public GameObject truc;
    public PhysicsMaterial2D ball;
    GameObject obj;
    bool cham = true;
    int touching;
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 9)
        {
            touching++;
            if (cham)
            {
                SoundManager.instance.PlayBall();
                obj = this.gameObject;

                cham = false;
                truc.GetComponent<Animator>().SetBool("cham", true);
                // Lerp clamps t to 1, so this sets the radius to 1, and Exit sets it back to 0.61.
                this.GetComponent<CircleCollider2D>().radius = Mathf.Lerp(0.61f, 1f, 1.5f);

                this.GetComponent<Rigidbody2D>().sharedMaterial = ball;
                cham = true;
            }
        }
    }
    IEnumerator Exit()
    {
        yield return new WaitForSeconds(0.3f);
        if (touching > 0)
        {
            yield break;
        }
        truc.GetComponent<Animator>().SetBool("cham", false);
        this.gameObject.GetComponent<CircleCollider2D>().radius = Mathf.Lerp(1f, 0.61f, 1.5f);
        this.gameObject.GetComponent<Rigidbody2D>().sharedMaterial = null;
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 9)
        {
            // obj is only set on a layer-9 enter, so an exit that comes before any enter starts
            // nothing.
            if(this.gameObject == obj)
            {
                touching--;
                StartCoroutine(Exit());

            }
           
        }
    }
}
