/*
 * Moves the saw back and forth at 2 units per second between its start x and a point 3 units to
 * the left. moveRight starts true, but the saw already sits at the start x, so the first frame
 * switches it to moving left. Each else branch sets the direction for the next frame once a bound
 * is reached.
 */
using UnityEngine;

public class Saw11W3 : MonoBehaviour
{
    Vector3 startPosition;
    Vector3 endPosition;
    public bool moveLeft;
    public bool moveRight;
    void Start()
    {
        moveLeft = false;
        moveRight = true;
        this.startPosition = this.endPosition = this.transform.position;
        this.endPosition.x -= 3f;
    }

    void Update()
    {
        if (this.gameObject.transform.position.x > this.endPosition.x && moveLeft == true)
        {
            this.transform.Translate(Vector3.left * 2 * Time.deltaTime);
        }
        else
        {
            moveLeft = false;
            moveRight = true;
        }
        // The frame that crosses a bound can carry the saw up to one step (2 × deltaTime) past it
        // before it turns back.
        if (this.gameObject.transform.position.x < this.startPosition.x && moveRight == true)
        {
            this.transform.Translate(Vector3.right * 2 * Time.deltaTime);
        }
        else
        {
            moveLeft = true;
            moveRight = false;
        }

    }
}
