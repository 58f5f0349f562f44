using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Changes screens. Made in the loading scene and kept across scene loads; later copies are
/// destroyed.
/// </summary>
public class Manager : MonoBehaviour
{
    public static Manager Instance;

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

    public void LoadLevels(int level)
    {
        SceneManager.LoadScene(level);
    }
}
