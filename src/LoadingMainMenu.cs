/*
 * Starts an asynchronous load of build index 1 when the object starts, and copies the load
 * progress into the slider every frame until the load is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingMainMenu : MonoBehaviour
{
    public Slider loadingBar;

	AsyncOperation async;

	private void Start()
	{
		StartCoroutine(LoadLevelWithBar(1));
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
