/*
 * Loads a scene asynchronously while a loading screen shows a progress slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;

    public void LoadLevel(string sceneName)
    {
        StartCoroutine(LoadAsynchronously(sceneName));
    }

    IEnumerator LoadAsynchronously (string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);

        loadingScreen.SetActive(true);

        while (!operation.isDone)
        {

            // Async loading reports progress only up to 0.9 before the scene activates, so
            // dividing by 0.9 scales it to the 0–1 range; 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress/.9f);

            slider.value = progress;
            yield return null;
        }
    }

}
