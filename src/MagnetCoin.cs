/*
 * Catches up to three objects tagged "coin" that enter this trigger and pulls each one toward this
 * object every frame.
 */
using UnityEngine;

public class MagnetCoin : MonoBehaviour
{

    GameObject coin1;
    GameObject coin2;
    GameObject coin3;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "coin")
        {
            // Each coin goes into the first empty slot, and a coin that arrives while all three
            // slots are full is ignored.
            if (coin1 == null)
            {
                coin1 = collision.gameObject;
            }
            else if (coin2 == null)
            {
                coin2 = collision.gameObject;
            }
            else if (coin3 == null)
            {
                coin3 = collision.gameObject;
            }
        }
    }
    private void Update()
    {
        if (coin1 != null)
        {
            // Each frame the coin covers 7 × deltaTime of the remaining gap, about 11.7% at 60
            // fps, so it slows as it gets closer; Lerp clamps t at 1, so a long frame snaps the
            // coin onto this object.
            coin1.transform.position = Vector3.Lerp(coin1.transform.position, transform.position, 7.0F * Time.deltaTime);
        }
        if (coin2 != null)
        {
            coin2.transform.position = Vector3.Lerp(coin2.transform.position, transform.position, 7.0F * Time.deltaTime);
        }
        if (coin3 != null)
        {
            coin3.transform.position = Vector3.Lerp(coin3.transform.position, transform.position, 7.0F * Time.deltaTime);
        }
    }
}
