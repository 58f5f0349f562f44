/*
 * Plays the Box clip on this object's AudioSource when a collision's relative speed exceeds 3,
 * unless SoundManager is muted.
 */
using UnityEngine;

public class BoxSound : MonoBehaviour
{
    public AudioSource audioSrc;
    public AudioClip Box;

    // Start is called before the first frame update
    public void Start()
    {
     
    }

    public void BoxCollisionSound()
    {
        if (!SoundManager.instance.mute)
        {
            audioSrc.clip = Box;
            audioSrc.Play();
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Gentle contacts, at 3 or below, stay silent.
        if (collision.relativeVelocity.magnitude > 3)
        {
            BoxCollisionSound();
        }

    }
}
