/*
 * Moves the saw up and down at 2 units per second between its start y and a point 3 units below.
 * moveUp starts true, but the position equals the start y, so the first frame switches it to
 * moving down. Each else branch reverses direction once a bound is reached, which can leave the
 * saw up to one step past that bound.
 */
using UnityEngine;
public class Saw21W3 : MonoBehaviour
{
    Vector3 startPosition;
    Vector3 endPosition;
    public bool moveUp;
    public bool moveDown;

    void Start()
    {
        moveUp = true;
        moveDown = false;
        this.startPosition = this.endPosition = this.transform.position;
        this.endPosition.y -= 3f;
    }

    void Update()
    {
        if (this.gameObject.transform.position.y < this.startPosition.y && moveUp == true)
        {
            this.transform.Translate(Vector3.up * 2 * Time.deltaTime);
        }
        else
        {
            moveUp = false;
            moveDown = true;
        }
        if (this.gameObject.transform.position.y > this.endPosition.y && moveDown == true)
        {
            this.transform.Translate(Vector3.down * 2 * Time.deltaTime);
        }
        else
        {
            moveUp = true;
            moveDown = false;
        }

    }
}
