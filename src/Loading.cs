/*
 * Loads the scene named in Constant.CurrentScene asynchronously while filling a progress image
 * each frame, and hides the big banner ad when disabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{

    public Image LoadingFiller;
    public float time = 0.2f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LevelCoroutine(Constant.CurrentScene));
		Resources.UnloadUnusedAssets ();
    }

    IEnumerator LevelCoroutine(string levelName)
    {
		AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
        async.allowSceneActivation = true;
        while (!async.isDone)
        {
            // The fill grows by time per second regardless of real progress, so at 0.2 it fills in
            // about five seconds.
            LoadingFiller.fillAmount += Time.deltaTime * time;
            if (LoadingFiller.fillAmount >= 1)
            {
                LoadingFiller.gameObject.SetActive(false);
            }
            yield return null;
        }
    }

	void OnDisable()
	{
		AdsUtility.hideBigBanner ();
	}
}
