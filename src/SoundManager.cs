/*
 * Plays the game's sound effects through a shared list of AudioSource components, held by one
 * persistent instance reached through the static field. Each pooled effect method scans the
 * sources from index 1 upward. It takes the first source that is not playing, sets its volume and
 * clip, starts it and stops scanning, so as many effects can overlap as there are sources past the
 * first. Source 0 is kept for the hurt voice, and each hurt call replaces whatever that source is
 * playing. When mute is set, or every pooled source is busy, the request is dropped rather than
 * queued.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Index 0 is used only by PlayManHurt and StopAllSound, and every other play method draws from
    /// index 1 up. A list of one source leaves those methods silent, and an unmuted PlayManHurt
    /// call throws on an empty list.
    /// </summary>
    public List<AudioSource> audioSrc;
    public AudioClip click;
    public AudioClip win;
    public AudioClip lost;
    public AudioClip eatCoin;
    public AudioClip eatStar;
    public AudioClip picUp;
    public AudioClip SpinWheel;
    public AudioClip MagnetUse;
    public AudioClip ArmorUse;
    public AudioClip HealthUse;
    public AudioClip wall;
    public AudioClip ground;
    public AudioClip fan;
    public AudioClip saw;
    public AudioClip box;
    public AudioClip keoday;
    public AudioClip fishUp;
    public AudioClip fishDown;
    public AudioClip chamdat;
    public AudioClip truot;
    public AudioClip vacham;
    public AudioClip sawSound;
    public AudioClip fanSound;
    public AudioClip laze;
    public AudioClip flame;
    public AudioClip trap;
    public AudioClip ball;
    public AudioClip endless;
    /// <summary>
    /// PlayBanDay picks an index from 0 to 3 in this list, so it needs at least four clips.
    /// </summary>
    public List<AudioClip> banDay;
    /// <summary>
    /// PlayManHurt picks an index from 0 to 6, so at least seven clips are needed.
    /// </summary>
    public List<AudioClip> manHurt;

    /// <summary>
    /// Checked only when a play method is called. Setting it does not stop sounds already running;
    /// StopAllSound does that.
    /// </summary>
    public bool mute;

    /// <summary>
    /// Set by the first manager to run Start; later copies destroy themselves.
    /// </summary>
    public static SoundManager instance;

    void Start()
    {
        // The first manager survives scene loads. A copy placed in a later scene finds instance
        // already set and removes its own object, so the first one's clips and sources stay in
        // use.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Every pooled method below follows this shape; only the clip, the volume and, for a few, a
    /// start delay differ.
    /// </summary>
    public void PlayClick()
    {
        // Starting at 1 skips the source kept for the hurt voice. With four sources where 1 is
        // playing and 2 is idle, the click goes to 2, and the break leaves 3 free for the next
        // call.
        for (int i = 1; i < audioSrc.Count; i++)
        {
            // Mute is tested for each source, so when it is set no source passes and the loop ends
            // without playing.
            if (!audioSrc[i].isPlaying && !mute)
            {
                // Volume is set on every call because sources are shared. A source last used by
                // PlayTruot would otherwise keep its 0.2 level.
                audioSrc[i].volume = 1;
                audioSrc[i].clip = click;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayEatCoin()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = eatCoin;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayEatStar()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = eatStar;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayWin()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = win;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayLost()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = lost;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayBanDay()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                // Random.Range with int bounds excludes the maximum, so the index is 0, 1, 2 or 3
                // and clips past the fourth are never chosen.
                audioSrc[i].clip = banDay[Random.Range(0,4)];
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayManHurt()
    {
        // Unlike the pooled methods this ignores isPlaying. A new hurt clip cuts off the one
        // already playing on source 0, so hurts never stack.
        if (!mute)
        {
            // Index is 0 to 6. Volume is not set here, so source 0 plays at whatever level it
            // already has; the pooled loops never touch that source.
            audioSrc[0].clip = manHurt[Random.Range(0,7)];
            audioSrc[0].Play();
        }
    }
    public void PlayUnlock()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = picUp;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlaySpin()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                // Half volume for the wheel sound started by the spin coroutine. It takes a pooled
                // source like the others, so when all are busy the wheel turns silently.
                audioSrc[i].volume = 0.5f;
                audioSrc[i].clip = SpinWheel;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayMagnetUse()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = MagnetUse;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayArmor()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = ArmorUse;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayHealth()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = HealthUse;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayWallCollision()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = wall;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayGroundCollision()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = ground;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayFanCollision()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = fan;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlaySawCollision()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = saw;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayBoxCollision()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = box;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayKeoday()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                // Clip is set before volume here, which changes nothing since playback starts only
                // after both.
                audioSrc[i].clip = keoday;
                audioSrc[i].volume = 0.2f;
                // The delay counts from this call, so the effect is heard 0.15 seconds after the
                // event that triggered it.
                audioSrc[i].PlayDelayed(0.15f);
                break;
            }
        }
    }
    public void PlayFishUp()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = fishUp;
                // Both fish effects wait 0.3 seconds after the call before sounding.
                audioSrc[i].PlayDelayed(0.3f);
                break;
            }
        }
    }
    public void PlayFishDown()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = fishDown;
                audioSrc[i].PlayDelayed(0.3f);
                break;
            }
        }
    }
    public void PlayChamDat()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = chamdat;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayTruot()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                // Volume levels across the methods: 0.2 here and in PlayKeoday, 0.3 in PlayQuat,
                // 0.4 in PlayCua and PlayBall, 0.5 in PlaySpin, and 1 everywhere else.
                audioSrc[i].volume = 0.2f;
                audioSrc[i].clip = truot;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayVaCham()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = vacham;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayCua()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 0.4f;
                // Uses sawSound, not the saw clip of PlaySawCollision; likewise PlayQuat uses
                // fanSound rather than fan.
                audioSrc[i].clip = sawSound;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayQuat()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 0.3f;
                audioSrc[i].clip = fanSound;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayLaze()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = laze;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayFlame()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = flame;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayTrap()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = trap;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayBall()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 0.4f;
                audioSrc[i].clip = ball;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void PlayEndlessPopup()
    {
        for (int i = 1; i < audioSrc.Count; i++)
        {
            if (!audioSrc[i].isPlaying && !mute)
            {
                audioSrc[i].volume = 1;
                audioSrc[i].clip = endless;
                audioSrc[i].Play();
                break;
            }
        }
    }
    public void StopAllSound()
    {
        // Starts at 0, so unlike the play methods it also silences the hurt voice on source 0.
        // Mute is left unchanged, so later calls play again.
        for (int i = 0; i < audioSrc.Count; i++)
        {
            audioSrc[i].Stop();
        }
    }
}
