/*
 * Positions and plays particle effects for other code, which calls the static instance with a
 * world position. Each method moves one serialized ParticleSystem there and plays it. The first
 * instance registered survives scene loads, and any later copy destroys its own object, so the
 * effects used are always those of the first copy.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    [SerializeField] private ParticleSystem AddBloodEffect;
    [SerializeField] private ParticleSystem Blood;
    [SerializeField] private ParticleSystem coinEffect;
    [SerializeField] private ParticleSystem FinishEffect;
    [SerializeField] private ParticleSystem StarEffect;

    public static EffectManager instance;

    // Start is called before the first frame update
    void Start()
    {
        // Assigned in Start rather than Awake, so instance stays null until this Start has run.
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

    public void PlayBlood(Vector3 pos)
    {
        // Blood is reactivated here because StopBlood deactivates its object; the other effects
        // are only stopped, never deactivated.
        Blood.gameObject.SetActive(true);
        Blood.transform.position = pos;
        Blood.Play();
    }

    public void StopBlood()
    {
        Blood.Stop();
        Blood.gameObject.SetActive(false);
    }
    public void PlayEffectCoin(Vector3 pos)
    {
        // Reuses the single system, so a new call moves it to the new position.
        coinEffect.transform.position = pos;
        coinEffect.Play();
    }
    public void PlayEffectStar(Vector3 pos)
    {
        StarEffect.transform.position = pos;
        StarEffect.Play();
    }

    public void PlayEffectFinish(Vector3 pos)
    {
        FinishEffect.transform.position = pos;
        FinishEffect.Play();
    }
    public void PlayEffectAddBlood(Vector3 pos)
    {
        AddBloodEffect.transform.position = pos;
        AddBloodEffect.Play();
    }
    public void StopALlEffect()
    {
        // Clears Blood, coin, star and finish particles at once, children included, without
        // deactivating Blood's object.
        Blood.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        coinEffect.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        StarEffect.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        FinishEffect.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
    }
}
