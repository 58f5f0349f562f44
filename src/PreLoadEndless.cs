/*
 * Loading screen. On Start it loads build index 68 asynchronously and copies the operation's
 * progress into the slider each frame until the load is done; ClickAsync runs the same loop for
 * any other index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreLoadEndless : MonoBehaviour
{
    public Slider loadingBar;
    AsyncOperation async;
    void Start()
    {
        StartCoroutine(LoadLevelWithBar(68));
    }
    public void ClickAsync(int level)
    {
        StartCoroutine(LoadLevelWithBar(level));
    }

    IEnumerator LoadLevelWithBar(int level)
    {
        async = SceneManager.LoadSceneAsync(level);
        while (!async.isDone)
        {
            loadingBar.value = async.progress;
            yield return null;
        }
    }
}
