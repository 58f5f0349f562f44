using UnityEngine;

/// <summary>
/// Sends the game's analytics events to Firebase. Kept across scene loads like Manager.
/// </summary>
public class FBManagerEvent : MonoBehaviour
{
    public static FBManagerEvent Instance;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void PostPlayEndless()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("play_endless");
    }
}
