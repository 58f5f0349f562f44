using UnityEngine;

public class MagnetCoin : MonoBehaviour
{

    GameObject GO;
    GameObject GO1;
    GameObject GO2;
    /// <summary>
    /// Holds up to three coins, filled in order. Further coins are ignored while all slots are
    /// full.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "coin")
        {
            if (GO == null)
            {
                GO = collision.gameObject;
            }
            else if (GO1 == null)
            {
                GO1 = collision.gameObject;
            }
            else if (GO2 == null)
            {
                GO2 = collision.gameObject;
            }
        }
    }
    private void Update()
    {
        if (GO != null)
        {
            // Closes 7 × deltaTime of the gap per frame, about 12% at 60 fps. A destroyed coin
            // reads as null, which frees its slot.
            GO.transform.position = Vector3.Lerp(GO.transform.position, transform.position, 7.0F * Time.deltaTime);
        }
        if (GO1 != null)
        {
            GO1.transform.position = Vector3.Lerp(GO1.transform.position, transform.position, 7.0F * Time.deltaTime);
        }
        if (GO2 != null)
        {
            GO2.transform.position = Vector3.Lerp(GO2.transform.position, transform.position, 7.0F * Time.deltaTime);
        }
    }
}
