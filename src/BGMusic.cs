/*
 * Plays background music from one AudioSource that is kept across scene loads. Each play method
 * picks a clip by mode and starts it after a short delay.
 */
using UnityEngine;


public class BGMusic : MonoBehaviour
{
    public AudioSource audioSrc;
    /// <summary>
    /// The first BGMusic to run Start; later copies destroy their own GameObject.
    /// </summary>
    public static BGMusic instance;
    public AudioClip clip1;
    public AudioClip clip2;
    public AudioClip clip3;
    public AudioClip clip4;
    public AudioClip clip5;
    public AudioClip clip6;

    // Start is called before the first frame update
    void Start()
    {
        if (instance == null)
        {

            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    void Update()
    {
    }

    public void PlayBGMusic()
    {
        // The integer Range excludes its upper bound, so track is 1, 2 or 3 and clip1 to clip3
        // each have a one-in-three chance.
        int track = Random.Range(1, 4);
        if (track == 1)
        {
            audioSrc.clip = clip1;
        }
        if (track == 2)
        {
            audioSrc.clip = clip2;
        }
        if (track == 3)
        {
            audioSrc.clip = clip3;
        }
        // Starts the chosen clip 1.7 s after this call; the world 2, world 3 and endless variants
        // use fixed clips instead of a random one.
        audioSrc.PlayDelayed(1.7f);
    }
    public void PlayBGMusicW2()
    {
        audioSrc.clip = clip4;
        audioSrc.PlayDelayed(1.7f);
    }
    public void PlayBGMusicW3()
    {
        audioSrc.clip = clip6;
        audioSrc.PlayDelayed(1.7f);
    }
    public void PlayBGMusicEndless()
    {
        audioSrc.clip = clip5;       
        // Endless mode starts sooner, 1.5 s after the call.
        audioSrc.PlayDelayed(1.5f);

    }

    public void StopBGMusic()
    {
        audioSrc.Stop();
    }
    /// <summary>
    /// Pause keeps the playback position for UnPauseBGMusic, while Stop rewinds to the start.
    /// </summary>
    public void PauseBGMusic()
    {
        audioSrc.Pause();
    }
    public void UnPauseBGMusic()
    {
        audioSrc.UnPause();
    }
}
